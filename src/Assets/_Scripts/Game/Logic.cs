namespace Assets._Scripts.Game
{
    /// <summary>
    /// Who controls a player.
    /// </summary>
    public enum Logic
    {
        Player,
        Computer
    }
}
