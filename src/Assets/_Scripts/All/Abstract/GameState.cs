/*
 * Whether the menu or a match runs; MenuController switches to Game.
 */
namespace Assets._Scripts.All.Abstract
{
    public enum GameState
    {
        Menu,
        Game
    }
}
