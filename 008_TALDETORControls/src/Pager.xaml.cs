/*
 * A paging bar that holds the current page, page count and page size in fields and mirrors them
 * into the page box and the page counter text. The size ComboBox, the four navigation buttons and
 * Enter in the page box all go through the PageIndex or PageSize setters. Those setters raise
 * PageIndexChanged with both values, but only when a value really changes. PageCount only updates
 * the display and bounds navigation, so the host sets it once it knows the total.
 */
using System; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Input; 

namespace TALDETOR.Controls
{
    /// <summary>

    /// Pager.xaml 的交互逻辑

    /// </summary>

    public partial class Pager : UserControl
    {
        #region 构造函数、属性、事件声明
        /// <summary>
        /// The list is bound but nothing is selected, so the starting size of 10 comes from the
        /// field default, not from a selection change.
        /// </summary>
        public Pager()
        {
            InitializeComponent();
            cbItems.ItemsSource = pageSizeItems;
        }

        public event PageIndexChangedHandler PageIndexChanged;

        public int[] PageSizeItems
        {
            get { return pageSizeItems; }
            set
            {
                if (value != null)
                {
                    pageSizeItems = value;
                    cbItems.ItemsSource = value;
                    // Selecting index 0 fires SelectionChanged, which sets PageSize to the new
                    // list's first entry and raises the event if that differs from the current
                    // size.
                    cbItems.SelectedIndex = 0;
                }
            }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                // Assigning the current page again is ignored and raises no event. For example,
                // pressing the first-page button while on page 1 does nothing.
                if (value != pageIndex)
                {
                    //绑定页面数字及总页数

                    this.txtPageIndex.Text = value.ToString();
                    this.runCurrent.Text = value.ToString();
                    pageIndex = value;
                    if (PageIndexChanged != null)  //发布页面改变事件

                    {
                        PageIndexChanged(new PageParameters() { PageIndex = pageIndex, PageSize = pageSize });
                    }
                }
            }
        }

        public int PageCount
        {
            get { return pageCount; }
            set
            {

                pageCount = value;
                this.runTotal.Text = pageCount.ToString();
            }
        }

        public int PageSize
        {
            get { return pageSize; }
            set
            {
                if (value != pageSize)
                {
                    pageSize = value;
                    // A new size restarts at page 1, and one event carries both values. For
                    // example, switching from 10 to 20 rows while on page 4 reports PageIndex 1,
                    // PageSize 20.
                    pageIndex = 1;

                    this.txtPageIndex.Text = "1";
                    this.runCurrent.Text = "1";
                    if (PageIndexChanged != null)
                    {
                        PageIndexChanged(new PageParameters() { PageIndex = pageIndex, PageSize = pageSize }); //发布页面大小改变事件

                    }
                }
            }
        }

        private int[] pageSizeItems = new int[] { 10, 20, 30, 40, 50 };
        private int pageIndex = 1;
        private int pageCount = 1;
        private int pageSize = 10;
        #endregion

        #region ComboBox每页行数改变
        private void cbItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbItems.SelectedIndex < 0)
                return;
            this.PageSize = pageSizeItems[cbItems.SelectedIndex];
        }
        #endregion

        #region 翻页按钮点击事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            var tag = btn.Tag.ToString();
            if (tag == "first")
            {
                this.PageIndex = 1;
            }
            else if (tag == "pre")
            {
                if (pageIndex <= 1)
                    return;
                this.PageIndex--;
            }
            else if (tag == "next")
            {
                // Next stops at pageCount, so this bound is only as correct as the PageCount the
                // host last set.
                if (pageIndex >= pageCount) return;
                this.PageIndex++;
            }
            else if (tag == "last")
            {
                this.PageIndex = pageCount;
            }
        }
        #endregion

        #region 页数输入框按回车响应函数

        private void txtPageIndex_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                int page = 0;
                if (!int.TryParse(txtPageIndex.Text.Trim(), out page))
                {
                    txtPageIndex.Text = pageIndex.ToString();
                    return;
                }
                else
                {
                    // Input is clamped and written back. With pageCount 5, typing 9 shows and
                    // selects 5, typing 0 selects 1, and text that is not a number restores the
                    // current page.
                    if (page < 1) { txtPageIndex.Text = "1"; page = 1; }
                    if (page >= pageCount) { txtPageIndex.Text = pageCount.ToString(); page = pageCount; }
                    this.PageIndex = page;
                }
            }
        }
        #endregion
    }
}
