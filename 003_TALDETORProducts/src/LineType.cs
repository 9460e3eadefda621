/*
 * Enumerates chart time periods, from one minute up to one month, ordered by increasing length.
 */
namespace TALDETOR.Products {
    /// <summary>
    /// 均线类型
    /// </summary>
    public enum LineType {
        T01MINUTE,
        T05MINUTE,
        T15MINUTE,
        T30MINUTE,
        T01HOUR,
        T04HOUR,
        T01DAILY,
        T01WEEKLY,
        T01MONTHLY
    }

}
