namespace Gameplay
{
    /// <summary>
    /// The band a shop item falls in for the recommender, by category and level. The bands are
    /// numbered by the table; None is the default.
    /// </summary>
    public enum CategoryBand
    {
        None
    }
}
