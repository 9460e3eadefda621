/*
 * Panel that lists closed orders from the server in grid1 and keeps one shared instance. GetSingle
 * builds that instance once, and the constructor loads the first data set. GetData empties
 * orderList and fills it again from the server response, so every refresh (button or menu) reuses
 * the same list object that the grid is bound to. Selection changes record selectedOrder, which
 * the context menu actions read. Closing removes the hosting tab and clears the static instance,
 * so the next GetSingle call builds a new panel and fetches again.
 */
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Orders;
using TALDETOR.Products;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TALDETOR.Orders
{
    /// <summary>
    /// HistoryOrder.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryOrder : UserControl
    {
        public event MouseButtonEventHandler SizingButtonClicked;
        public event MouseButtonEventHandler CloseButtonClicked;
        OrderInfo selectedOrder = null;
        /// <summary>
        /// Reused for every request and cleared at the start of each GetData call.
        /// </summary>
        NameValueCollection paras = new NameValueCollection();
        List<OrderInfo> orderList = new List<OrderInfo>();
        /// <summary>
        /// Shared instance returned by GetSingle; set back to null when the panel is closed.
        /// </summary>
        private static HistoryOrder page = null;
        
        private ContextMenu menu = null;
        
        
        private HistoryOrder()
        {
            InitializeComponent();
            // Keeps the grid's context menu so the selection handler can enable or disable its
            // first two items.
            this.menu = this.grid1.ContextMenu;
            // The grid stays bound to this one list instance, and GetData changes it in place.
            this.grid1.ItemsSource = orderList;
            GetData();
        }

        public static HistoryOrder GetSingle()
        {
            if (page == null)
            {
                page = new HistoryOrder();
            }
            return page;
        }

        public void GetData()
        {
            orderList.Clear();
            this.grid1.Items.Refresh();
            paras.Clear();
            paras.Add("RequestType", "orderinfo");
            paras.Add("orderType", "3");
            
            // The request sends RequestType "orderinfo" with orderType "3".
            string text = HttpHelper.DownloadString(paras);
            JsonResult jresult = JsonHelper.DeserializeResult(text);
            if (jresult != null && jresult.Success == "true")
            {
                // With no "content" array, the method returns early and the grid already shows the
                // emptied list.
                if(jresult.Content["content"]==null)
                {
                    return;
                }
                JToken orders = jresult.Content["content"];
                foreach (JToken item in orders)
                {
                    OrderInfo order = new OrderInfo();
                    // A field missing from the item gives null, and null + "" becomes "", so every
                    // property ends up as a string.
                    order.ProductID = item["ProductID"] + "";
                    order.OrderID = item["OrderID"] + "";
                    order.OrderNumber = item["OrderNum"] + "";
                    order.OpenTime = item["OpenTime"] + "";
                    order.ProductName = item["ProductName"] + "";
                    order.OrderCount = item["OrderCount"] + "";
                    // The text is lowercased before the comparison, so "True" and "true" both give
                    // the first label; any other value, including a missing one, gives the second.
                    order.Deal = (item["Deal"]+"").ToLower()=="true" ? "买" : "卖";
                    order.OpenPrice = item["OpenPrice"] + "";
                    order.UpdateTime = item["UpdateTime"] + "";
                    order.Deposit = item["Deposit"] + "";
                    order.NowPrice = item["NowPrice"] + "";
                    order.Interest = item["Interest"] + "";
                    order.Point = item["Point"] + "";
                    order.ProfitAndLoss = item["ProfitAndLoss"] + "";
                    order.NetProfit = item["NetProfit"] + "";
                    order.Profit = item["Profit"] + "";
                    order.Loss = item["Loss"] + "";
                    order.ProductCode = item["ProductCode"] + "";
                    orderList.Add(order);
                }
                // A List raises no change notifications, so the grid is told to re-read its items
                // after the list is cleared and again after it is refilled.
                this.grid1.Items.Refresh();
            }
          
        }
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ColumnSet c = new ColumnSet(this.grid1);
            c.ShowDialog();
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // No handler may be attached, so the event is raised only when it has subscribers.
            if (this.SizingButtonClicked != null)
                this.SizingButtonClicked(sender,e);
            
        }

        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // The panel is hosted as the content of a TabItem, and that tab is removed from the
            // shared order panel.
            Utils.UIElements.OrderPanel.Items.Remove(this.Parent as TabItem);
            HistoryOrder.page = null;
            if (this.CloseButtonClicked != null)
                this.CloseButtonClicked(sender, e);
        }

        private void TextBlock_MouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
        {
            this.GetData();
        }

        private void detail_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            if (textBlock == null) return;
            // A Tag that converts to 0 is treated as no order.
            int orderId = Converter.ToInt(textBlock.Tag, 0);
            if (orderId == 0) return;
            // The ID is compared as text, so Tag 1057 matches an OrderID of "1057"; if nothing
            // matches, the window receives null.
            ViewHistoryDetail win = new ViewHistoryDetail((from p in orderList
                                         where p.OrderID == orderId.ToString()
                                         select p).FirstOrDefault(), false)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            win.Show();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            string header = (sender as MenuItem).Header.ToString();
            // Menu actions are chosen by the exact header text, so the headers defined in XAML
            // must match these strings.
            if(header == "新开图表")
            { 
                // The product ID is parsed from the text stored in GetData.
                Products.StockPage.AddStock(selectedOrder.ProductName, Int32.Parse(selectedOrder.ProductID),selectedOrder.ProductCode);
            }
            else if( header == "刷新列表")
            {
                GetData();
            }
        }

        private void ContextMenu_Loaded(object sender, RoutedEventArgs e) {
            // If the menu opens with no row selected, its first two items are disabled; this
            // relies on those items being MenuItems.
            if (selectedOrder == null) {
                var menu = sender as ContextMenu;
                if (menu == null) return;
                (menu.Items[0] as MenuItem).IsEnabled = false;
                (menu.Items[1] as MenuItem).IsEnabled = false;
            }
        }

     



        private void grid1_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private object GetElementFromPoint(ItemsControl itemsControl, Point point)
        {
            // Starts at the element under the point and walks up the visual tree to the first
            // element that is an item container, then returns that container's data item.
            UIElement element = itemsControl.InputHitTest(point) as UIElement;
            while (element != null)
            {
                // Reaching the control itself means the point is not inside any item container.
                if (element == itemsControl)
                    return null;
                object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                if (!item.Equals(DependencyProperty.UnsetValue))
                    return item;

                element = (UIElement)VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both menu items are enabled only when IsSell reads "true" in any letter case; a null
            // IsSell counts as "".
            this.selectedOrder = this.grid1.SelectedItem as OrderInfo;
            if (this.selectedOrder != null)
            {
                (this.menu.Items[0] as MenuItem).IsEnabled = (this.selectedOrder.IsSell ?? "").ToLower() == "true";
                (this.menu.Items[1] as MenuItem).IsEnabled = (this.selectedOrder.IsSell ?? "").ToLower() == "true";
            }
            else
            {
                (this.menu.Items[0] as MenuItem).IsEnabled = false;
                (this.menu.Items[1] as MenuItem).IsEnabled = false;
            }
            
        }
    }
}
