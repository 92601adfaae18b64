/*
 * The loading bar's line: it rises by 5 % of the bar every tenth of a second.
 */
namespace PoseMaster
{
    public static class LineMaths
    {
        public static float CalculateLine_5Percent(float time) => time * 0.05f / 0.1f;
    }
}
