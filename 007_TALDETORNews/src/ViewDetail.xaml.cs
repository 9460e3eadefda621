/*
 * Modal window that shows one item's HTML body and steps through a list shared with the page that
 * opened it. GetDetail reads the item at selectedIndex and shows its cached Content if present.
 * Otherwise it downloads the body synchronously and stores it on the item, so later visits skip
 * the request. The type field picks which request and JSON field are used, and the previous/next
 * buttons move the index within bounds and call GetDetail again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;

namespace TALDETOR.News
{
    /// <summary>
    /// ViewDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ViewDetail : Window
    {
        private List<NewsInfo> newsList = null;
        private int selectedIndex = 0;
        private NameValueCollection paras = new NameValueCollection();
        private int type = 0;//0是舆情，1是通告
        /// <summary>
        /// Builds the window with no list; without one, GetDetail is never run.
        /// </summary>
        public ViewDetail()
        {
            InitializeComponent();
            webBrowser1.ScriptErrorsSuppressed = true; //设置允许出错
            webBrowser1.IsWebBrowserContextMenuEnabled = false; //禁用右键事件
            webBrowser1.WebBrowserShortcutsEnabled = false; //禁用ctrl+n等快捷键
            webBrowser1.AllowWebBrowserDrop = false; //禁用拖拽事件 
        }
        /// <summary>
        /// The first body is loaded during construction, before the caller shows the window.
        /// </summary>
        public ViewDetail(int selectedIndex, List<NewsInfo> newsList, int type = 0)
        {
            InitializeComponent();
            webBrowser1.ScriptErrorsSuppressed = true; //设置允许出错
            webBrowser1.IsWebBrowserContextMenuEnabled = false; //禁用右键事件
            webBrowser1.WebBrowserShortcutsEnabled = false; //禁用ctrl+n等快捷键
            webBrowser1.AllowWebBrowserDrop = false; //禁用拖拽事件 
            this.selectedIndex = selectedIndex;
            this.newsList = newsList;
            this.type = type;

            GetDetail();
        }
        private void GetDetail()
        {
            try
            {
                // Out-of-range indexes, including the -1 that "next" produces on an empty list,
                // return early and leave the current view unchanged.
                if (selectedIndex < 0 || selectedIndex > newsList.Count - 1 || newsList.Count<1)
                {
                    return;
                }
                // The reused parameter collection is emptied before each request so keys from the
                // previous item do not carry over.
                paras.Clear();
                NewsInfo news = newsList[selectedIndex];
                // A cached body is shown without the "• " prefix that a freshly fetched one gets.
                if (!string.IsNullOrEmpty(news.Content))
                {
                    this.txtTitle.Text = news.Title;
                    webBrowser1.DocumentText = news.Content;
                    return;
                }

                if (type == 0)
                {
                    paras.Add("id", news.ID);
                    paras.Add("RequestType", "getnewsinfobyid");
                    // Waits for the response; if the request fails or the reply is not successful,
                    // the previous item's title and page stay on screen.
                    string data = HttpHelper.DownloadString(paras);
                    JsonResult jr = JsonHelper.DeserializeResult(data);
                    if (jr != null)
                    {
                        if (jr.Success == "true")
                        {
                            news.Content = jr.Content["Info"] + "";
                            this.txtTitle.Text = "• " + news.Title;

                            webBrowser1.DocumentText = news.Content;
                        }
                    }
                }
                else
                {
                    // Announcements use a different id key, request type and JSON field
                    // ("MsgBody") from news.
                    paras.Add("aid", news.ID);
                    paras.Add("RequestType", "announce");
                    string data = HttpHelper.DownloadString(paras);
                    JsonResult jr = JsonHelper.DeserializeResult(data);
                    if (jr != null)
                    {
                        if (jr.Success == "true")
                        {
                            news.Content = jr.Content["MsgBody"] + "";
                            this.txtTitle.Text = "• " + news.Title;

                            webBrowser1.DocumentText = news.Content;
                        }
                    }
                }
            }
            catch { }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            string content = btn.Content.ToString();

            // Buttons are identified by their caption text.
            if (content == "上一条")
            {
                if (selectedIndex <= 0)
                {
                    selectedIndex = 0;
                }
                else
                {
                    selectedIndex--;
                }
            }
            else if (content == "下一条")
            {
                // Example: with 5 items at index 4, "next" keeps index 4 and GetDetail redisplays
                // the cached body; with 0 items the index becomes -1, which GetDetail ignores.
                if (selectedIndex >= newsList.Count - 1)
                {
                    selectedIndex = newsList.Count - 1;
                }
                else
                {
                    selectedIndex++;
                }
            }
            GetDetail();
        }
    }
}
