namespace Assets._Scripts.Game
{
    /// <summary>
    /// How a side passes the ball within a rally. The first two are rolled when a rally starts;
    /// Nan means none is chosen yet.
    /// </summary>
    public enum HoaxType
    {
        Infinity,
        Random,
        Nan
    }
}
