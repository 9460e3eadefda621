/*
 * The signature for Pager.PageIndexChanged, whose handler receives the new page and the page size
 * together.
 */
namespace TALDETOR.Controls
{
    public delegate void PageIndexChangedHandler(PageParameters pageParameters);
}
