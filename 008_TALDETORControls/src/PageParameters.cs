/*
 * The payload of Pager.PageIndexChanged, carrying the page number and the rows per page after a
 * change.
 */
namespace TALDETOR.Controls
{
    public class PageParameters
    {
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
