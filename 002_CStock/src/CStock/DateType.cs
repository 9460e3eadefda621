/*
 * Names the time granularities, coarsest first.
 */
namespace CStock
{
    public enum DateType
    {
        /// <summary>
        /// Values follow declaration order: Montyly is 0, Secondly is 4.
        /// </summary>
        Montyly,
        Daily,
        Hourly,
        Minutely,
        Secondly
    }
}
