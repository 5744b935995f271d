namespace Assets._Scripts.All.CrossSetings
{
    /// <summary>
    /// Choices made in the menu, read by the game scene after it reloads.
    /// </summary>
    public static class MenuSetings
    {
        /// <summary>
        /// One person against the computer dolphins; false when two people play.
        /// </summary>
        public static bool IsSingle = true;

        /// <summary>
        /// The third touch of a side always goes over to the other side.
        /// </summary>
        public static bool UnderFour;
    }

    public enum Scens
    {
        Game
    }
}
