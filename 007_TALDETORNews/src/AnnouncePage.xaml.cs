/*
 * Shows system announcements as a single, reusable tab page whose grid is filled by an
 * asynchronous server request. GetSingle creates the page once, and the constructor starts the
 * first fetch; the context menu's refresh refetches into the same list. The tracked selection lets
 * double-click, the context menu and the static ShowFirstDetail open a modal ViewDetail over the
 * shared list, which caches downloaded bodies on the list items. Closing removes the hosting tab
 * and resets the static instance, so the next GetSingle builds a new page and fetches again.
 */
using TALDETOR.DataModels;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TALDETOR.News
{
    /// <summary>
    /// AnnouncePage.xaml 的交互逻辑
    /// </summary>
    public partial class AnnouncePage : UserControl
    {
        /// <summary>
        /// Raised after the page's own handling so the host can react; the sizing button only
        /// raises its event and resizes nothing itself.
        /// </summary>
        public event MouseButtonEventHandler SizingButtonClicked;
        public event MouseButtonEventHandler CloseButtonClicked;
        /// <summary>
        /// The grid's ItemsSource is this same instance, and ViewDetail receives it by reference,
        /// so bodies it downloads stay on these items until a successful refresh clears the list.
        /// </summary>
        private List<NewsInfo> newsList = new List<NewsInfo>();
        /// <summary>
        /// Exposes the live list so the static ShowFirstDetail can reach it through the stored
        /// instance.
        /// </summary>
        public List<NewsInfo> NewsList
        {
            get { return newsList; }
        }
        private NewsInfo selectedNews = null;
        private NameValueCollection paras = new NameValueCollection();
        private AnnouncePage()
        {
            InitializeComponent();
            GetData();
        }
        /// <summary>
        /// Null until the first GetSingle and again after the close button, so a later GetSingle
        /// constructs a new page and starts a new fetch.
        /// </summary>
        private static AnnouncePage page = null;
        public static AnnouncePage GetSingle()
        {
            if (page == null)
            {
                page = new AnnouncePage();
            }
            return page;
        }
        public void GetData()
        {
            // The try only covers queuing the request; exceptions inside the callback are raised
            // later and are not caught here.
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("RequestType", "AnnounceList");
                HttpHelper.DownloadStringAsync(parameters, delegate(object sender, System.Net.DownloadStringCompletedEventArgs e)
                {
                    // A transport error, an unparsable reply, or a Success value other than the
                    // string "true" leaves the current rows on screen.
                    if (HttpHelper.ExceptionOccur(e))
                    {
                        return;
                    }
                    JsonResult response = JsonHelper.DeserializeResult(e.Result);
                    if (response != null)
                    {
                        if (response.Success == "true")
                        {
                            newsList.Clear();
                            JToken ja = response.Content;
                            if (ja != null)
                            {
                                foreach (JToken jo in ja)
                                {
                                    NewsInfo item = new NewsInfo();
                                    // Adding "" turns each token into its text and turns a missing
                                    // key (null) into an empty string instead of throwing.
                                    item.ID = jo["ID"] + "";
                                    item.Title = jo["Title"] + "";
                                    item.Date = jo["Date"] + "";
                                    newsList.Add(item);
                                }
                            }
                            // List<T> sends no change notifications, so the grid is pointed at
                            // the list again and told to refresh explicitly, also when it is empty.
                            this.grid1.ItemsSource = newsList;
                            this.grid1.Items.Refresh();
                        }
                    }
                });
            }
            catch { }
        }
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            string selectHeader = (sender as MenuItem).Header.ToString();
            if (selectHeader == "查看详情")
            {
                // selectedNews is the last value from SelectionChanged, and SelectedIndex is the
                // position ViewDetail starts browsing from, so both must show a selected row.
                if (selectedNews == null || grid1.SelectedIndex < 0)
                {
                    return;
                }
                ViewDetail vd = new ViewDetail(grid1.SelectedIndex, newsList, 1);
                vd.Owner = Application.Current.MainWindow;
                vd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                vd.ShowDialog();
            }
            else if (selectHeader == "刷新列表")
            {
                GetData();
            }
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (SizingButtonClicked != null)
            {
                SizingButtonClicked(sender, e);
            }
        }

        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // Parent must be the TabItem in the order panel that hosts this page; the tab is
            // removed before the instance is forgotten.
            Utils.UIElements.OrderPanel.Items.Remove(this.Parent as TabItem);
            page = null;
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(sender, e);
            }
        }

        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedNews = grid1.SelectedItem as NewsInfo;
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Controls.ColumnSet cs = new Controls.ColumnSet(grid1);
            cs.ShowDialog();
        }

        private void grid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (selectedNews == null || grid1.SelectedIndex < 0)
            {
                return;
            }
            ViewDetail vd = new ViewDetail(grid1.SelectedIndex, newsList, 1);
            vd.Title = "系统公告";
            vd.Owner = Application.Current.MainWindow;
            vd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            vd.ShowDialog();
        }
        /// <summary>
        /// Opens the first announcement modally; it does nothing if the page was never created, has
        /// been closed, or its fetch has not yet returned rows.
        /// </summary>
        public static void ShowFirstDetail()
        {
            if (page != null && page.NewsList.Count > 0)
            {
                ViewDetail vd = new ViewDetail(0, page.NewsList, 1);
                vd.Title = "系统公告";
                vd.Owner = Application.Current.MainWindow;
                vd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                vd.ShowDialog();
            }
        }
    }
}
