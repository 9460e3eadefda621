/*
 * Shows the news list as a single, reusable tab page; its grid is filled by an asynchronous
 * request for news with type id 1. GetSingle creates the page once, the constructor starts the
 * first fetch, and the context menu can refetch into the same list. Double-click or the view menu
 * item opens a modal ViewDetail on the selected row and passes the shared list, so the window can
 * browse neighbouring items and cache their bodies. Closing removes the hosting tab and drops the
 * static instance, so the next GetSingle starts over.
 */
using TALDETOR.DataModels;
using TALDETOR.Utils;
using Newtonsoft.Json;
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
    /// NewPage.xaml 的交互逻辑
    /// </summary>
    public partial class NewPage : UserControl
    {
        public event MouseButtonEventHandler SizingButtonClicked;
        public event MouseButtonEventHandler CloseButtonClicked;
        /// <summary>
        /// Shared by the grid and by every detail window opened from this page; bodies cached on
        /// its items last until a successful refresh clears the list.
        /// </summary>
        private List<NewsInfo> newsList = new List<NewsInfo>();
        private NewsInfo selectedNews = null;
        private NameValueCollection paras = new NameValueCollection();
        private NewPage()
        {
            InitializeComponent();
            GetData();
        }
        /// <summary>
        /// Cleared by the close button, so GetSingle then builds a fresh page and runs a new fetch.
        /// </summary>
        private static NewPage page = null;
        public static NewPage GetSingle()
        {
            if (page == null)
            {
                page = new NewPage();
            }
            return page;
        }
        /// <summary>
        /// Menu items are told apart by their header text, so a header changed in the XAML must be
        /// changed here too.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            string selectHeader = (sender as MenuItem).Header.ToString();
            if (selectHeader == "查看详情")
            {
                if (selectedNews == null || grid1.SelectedIndex < 0)
                {
                    return;
                }
                ViewDetail vd = new ViewDetail(grid1.SelectedIndex, newsList);
                vd.Owner = Application.Current.MainWindow;
                vd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                vd.ShowDialog();
            }
            else if (selectHeader == "刷新列表")
            {
                GetData();
            }
        }

        /// <summary>
        /// Returns as soon as the request is queued; the callback rebuilds the list when the reply
        /// arrives, and it changes nothing unless Success is the string "true".
        /// </summary>
        public void GetData()
        {
            try
            {
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("RequestType", "getnewsbytype");
                parameters.Add("typeid", "1");
                HttpHelper.DownloadStringAsync(parameters, delegate(object sender, System.Net.DownloadStringCompletedEventArgs e)
                {
                    if (HttpHelper.ExceptionOccur(e))
                    {
                        return;
                    }
                    JsonResult response = JsonHelper.DeserializeResult(e.Result);
                    if (response != null)
                    {
                        if (response.Success == "true")
                        {
                            // Cleared only once the reply reports success, so a failed refresh
                            // keeps the previous rows.
                            newsList.Clear();
                            JToken ja = response.Content;
                            if (ja != null)
                            {
                                foreach (JToken jo in ja)
                                {
                                    NewsInfo item = new NewsInfo();
                                    // Concatenating "" yields the token's text, or an empty string
                                    // when the key is absent.
                                    item.ID = jo["ID"] + "";
                                    item.Title = jo["Title"] + "";
                                    item.Date = jo["Date"] + "";
                                    newsList.Add(item);
                                }
                            }
                            // Reassigning the same list and calling Refresh is what makes the
                            // grid show the new rows, or none, because List<T> does not notify the
                            // grid of changes.
                            this.grid1.ItemsSource = newsList;
                            this.grid1.Items.Refresh();
                        }
                    }
                });
            }
            catch { }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Controls.ColumnSet cs = new Controls.ColumnSet(grid1);
            cs.ShowDialog();
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (SizingButtonClicked != null)
            {
                SizingButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Assumes the page sits directly in a TabItem of the order panel; removing that tab and
        /// nulling the instance must both happen, or GetSingle would return a page that is no
        /// longer shown.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            Utils.UIElements.OrderPanel.Items.Remove(this.Parent as TabItem);
            page = null;
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Kept in step with the grid so the open-detail paths can tell whether a row is selected.
        /// </summary>
        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedNews = grid1.SelectedItem as NewsInfo;
        }

        /// <summary>
        /// Uses the default type 0, so the detail window requests each body by news id.
        /// </summary>
        private void grid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (selectedNews == null || grid1.SelectedIndex < 0)
            {
                return;
            }
            ViewDetail vd = new ViewDetail(grid1.SelectedIndex, newsList);
            vd.Owner = Application.Current.MainWindow;
            vd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            vd.ShowDialog();
        }
    }
}
