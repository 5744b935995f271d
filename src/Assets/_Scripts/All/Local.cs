/*
 * Language codes; none is 0, the enum's default value.
 */
namespace Assets._Scripts.All
{
    public enum Local
    {
        none,
        ENG,
        RUS,
        FRA,
        PORT,
        ISP
    }
}
