namespace Assets._Scripts.Game
{
    /// <summary>
    /// Whether a player is selected.
    /// </summary>
    public enum PlayerState
    {
        NonActive,
        Active
    }
}
