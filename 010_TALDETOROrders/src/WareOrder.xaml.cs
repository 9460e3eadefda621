/*
 * Keeps a grid of the user's open positions in step with the server and handles the actions
 * offered on each row. GetSingle makes a single instance, whose constructor starts a
 * BackgroundWorker that calls GetData in a loop, pausing Config.SleepInterval between polls, until
 * the close button cancels it. GetData parses the reply on the worker thread, but every change to
 * dataList, the grid's ItemsSource, goes to the UI thread through Dispatcher.Invoke. Rows missing
 * from the reply are removed, matching rows are updated in place and new ones are appended. Row
 * clicks and the shared context menu open modal dialogs for an order, and their enabled state
 * follows IsSell.
 */
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Products;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
namespace TALDETOR.Orders
{
    /// <summary>
    /// wareOrder.xaml 的交互逻辑
    /// </summary>
    public partial class WareOrder
    {

        /// <summary>
        /// Holds the instance that GetSingle hands out; the close handler sets it back to null so
        /// the next GetSingle call builds a fresh control with a new worker.
        /// </summary>
        private static WareOrder page = null;
        public event MouseButtonEventHandler SizingButtonClicked;
        public event MouseButtonEventHandler CloseButtonClicked;
        /// <summary>
        /// Set by grid1_SelectionChanged and read by MenuItem_Click, so menu actions apply to the
        /// grid's current selection.
        /// </summary>
        OrderInfo selectedOrder = null;
        /// <summary>
        /// Shared request parameters, cleared and refilled on every GetData call.
        /// </summary>
        System.Collections.Specialized.NameValueCollection paras =
            new System.Collections.Specialized.NameValueCollection();
        private BackgroundWorker worker = null;
        OrderList dataList = new OrderList();
        private bool exists = false;
        /// <summary>
        /// OrderIDs from the latest successful reply; any row whose ID is not in it is dropped from
        /// the grid.
        /// </summary>
        private List<string> idList = new List<string>();
        /// <summary>
        /// Read once when the control is built, so AllowTrade reflects the user at that moment.
        /// </summary>
        private UserInfo user = UserInfoProvider.User;
        /// <summary>
        /// The single rowMenu resource that every DataGridRow uses, so enabling its items affects
        /// the menu on every row.
        /// </summary>
        private ContextMenu menu = null;
        private WareOrder()
        {
            InitializeComponent();
            this.menu = this.grid.FindResource("rowMenu") as ContextMenu;

            // Binding the grid to dataList means the dispatcher-side Add, Remove and property
            // updates in GetData are what the user sees.
            grid1.ItemsSource = dataList;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy)
                worker.RunWorkerAsync();

        }
        /// <summary>
        /// Runs on a worker thread. Cancellation is only checked at the top of each pass, so after
        /// CancelAsync the loop still finishes the current GetData and sleep before it stops.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if ((worker != null) && worker.CancellationPending)
                {
                    e.Cancel = true;
                    // Disposing and clearing the field here means a later close click finds worker
                    // null and skips CancelAsync.
                    worker.Dispose();
                    worker = null;
                    return;
                }

                GetData();
                System.Threading.Thread.Sleep(Config.SleepInterval);
            }
        }
        /// <summary>
        /// The constructor is private, so this is the only way to get the panel; the first call
        /// creates it and starts polling.
        /// </summary>
        public static WareOrder GetSingle()
        {
            if (page == null)
            {
                page = new WareOrder();
            }
            return page;
        }

        /// <summary>
        /// Requests RequestType "orderinfo" with orderType "1". If the reply fails to parse, is not
        /// successful, or has no "content", the method returns and the grid keeps its current rows.
        /// </summary>
        private void GetData()
        {
            idList.Clear();
            //设置参数
            paras.Clear();
            paras.Add("RequestType", "orderinfo");
            paras.Add("orderType", "1");
            //获取数据并解析
            var text = HttpHelper.DownloadString(paras);
            var result = JsonHelper.DeserializeResult(text);

            //数据解析成功
            if (result != null && result.Success == "true")
            {
                //获取数据
                JToken orders = result.Content["content"];
                if (orders == null) return;

                // string.Format with "{0}" turns each token into text, and a missing token into an
                // empty string, so IDs compare as plain strings.
                this.idList = orders.Select(p => string.Format("{0}", p["OrderID"])).ToList();

                // ToList copies the rows to remove before any removal, so dataList is not changed
                // while the Where query still enumerates it.
                foreach (var removed in dataList.Where(p=>!idList.Contains(p.OrderID)).ToList())
                {
                    this.Dispatcher.Invoke(new Action(() => { this.dataList.Remove(removed); }));
                }

                foreach (var item in orders)
                {
                    exists = false;
                    // Only the first row with a matching OrderID is updated, because of the break
                    // below.
                    foreach (var order in dataList)
                    {
                        if (string.Format("{0}", item["OrderID"]) == order.OrderID)
                        {
                            exists = true;

                            // An exception raised while updating one row is discarded, and the
                            // loop goes on to the next item from the server.
                            try
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        // oldClose holds the price shown before this refresh and
                                        // newClose the new one. For example, 10.5 then 10.2 gives
                                        // Blue with ▼, 10.2 then 10.5 gives Red with ▲, and equal
                                        // prices give Red with no arrow.
                                        this.oldClose = Converter.ToFloat(order.LastClose, 0f);
                                        this.newClose = Converter.ToFloat(string.Format("{0}", item["LastClose"]), 0f);
                                        if (this.oldClose > this.newClose)
                                        {
                                            order.ColorClose = "Blue";
                                            order.Arrow = "▼";
                                        }
                                        else if (this.oldClose == this.newClose)
                                        {
                                            order.ColorClose = "Red";
                                            order.Arrow = "";
                                        }
                                        else
                                        {
                                            order.ColorClose = "Red";
                                            order.Arrow = "▲";
                                        }
                                        // LastClose is overwritten only after the comparison,
                                        // which needs the old value.
                                        order.LastClose = string.Format("{0}", item["LastClose"]);

                                        order.ProductID = string.Format("{0}", item["ProductID"]);
                                        order.OrderNumber = string.Format("{0}", item["OrderNum"]);
                                        order.OpenTime = string.Format("{0}", item["OpenTime"]);
                                        order.ProductName = string.Format("{0}", item["ProductName"]);
                                        order.OrderCount = string.Format("{0}", item["OrderCount"]);
                                        // Only a Deal value reading "true" in any letter case
                                        // becomes 买; "false", other text or a missing value
                                        // becomes 卖.
                                        order.Deal = string.Format("{0}", item["Deal"]).ToLower() == "true" ? "买" : "卖";
                                        order.OpenPrice = string.Format("{0}", item["OpenPrice"]);
                                        order.Profit = string.Format("{0}", item["Profit"]);
                                        order.ProductCode = string.Format("{0}", item["ProductCode"]);
                                        order.Loss = string.Format("{0}", item["Loss"]);
                                        order.Deposit = string.Format("{0}", item["Deposit"]);
                                        order.OccupyFunds = string.Format("{0}", item["OccupyFunds"]);
                                        order.Interest = string.Format("{0}", item["Interest"]);

                                        // Forcing "False" collapses the close link in the 平仓
                                        // column and disables the edit and close menu items,
                                        // whatever the server sends.
                                        if (!user.AllowTrade)
                                        {
                                            order.IsSell = "False";
                                        }
                                        else
                                        {
                                            order.IsSell = string.Format("{0}", item["IsSell"]);
                                        }
                                        // The new Point value is written first and its colour is
                                        // chosen from it; ProfitAndLoss and NetProfit follow the
                                        // same order.
                                        order.Point = string.Format("{0}", item["Point"]);
                                        if (Converter.ToFloat(order.Point, 0f) < 0f)
                                            order.ColorPoint = "Blue";
                                        else
                                            order.ColorPoint = "Red";

                                        order.ProfitAndLoss = string.Format("{0}", item["ProfitAndLoss"]);
                                        if (Converter.ToFloat(order.ProfitAndLoss, 0f) < 0f)
                                            order.ColorProfit = "Blue";
                                        else
                                            order.ColorProfit = "Red";
                                        order.NetProfit = string.Format("{0}", item["NetProfit"]);
                                        if (Converter.ToFloat(order.NetProfit, 0f) < 0f)
                                            order.ColorNet = "Blue";
                                        else
                                            order.ColorNet = "Red";
                                        // Joins order ID, product ID and "1" with commas; order
                                        // 1001 for product 25 gives "1001,25,1".
                                        order.IdPidTypeId = order.OrderID + "," + order.ProductID + ",1";
                                    }));
                                
                            }
                            catch (Exception)
                            {
                                
                            }
                         
                            break;
                        }
                    }
                  
                    if (!exists)
                    {
                        //如果对照没有找到编号，就插入新数据
                        OrderInfo order = new OrderInfo();
                        order.ProductID = string.Format("{0}", item["ProductID"]);
                        order.OrderID = string.Format("{0}", item["OrderID"]);
                        order.OrderNumber = string.Format("{0}", item["OrderNum"]);
                        order.OpenTime = string.Format("{0}", item["OpenTime"]);
                        order.ProductName = string.Format("{0}", item["ProductName"]);
                        order.OrderCount = string.Format("{0}", item["OrderCount"]);
                        order.Deal = string.Format("{0}", item["Deal"]).ToLower() == "true" ? "买" : "卖";
                        order.OpenPrice = string.Format("{0}", item["OpenPrice"]);
                        order.Profit = string.Format("{0}", item["Profit"]);
                        order.ProductCode = string.Format("{0}", item["ProductCode"]);
                        order.Loss = string.Format("{0}", item["Loss"]);
                        order.Deposit = string.Format("{0}", item["Deposit"]);
                        order.OccupyFunds = string.Format("{0}", item["OccupyFunds"]);
                        order.Interest = string.Format("{0}", item["Interest"]);
                        order.Point = string.Format("{0}", item["Point"]);

                        // For a new row, each of the three colours is set only when its value is
                        // negative; otherwise it keeps whatever OrderInfo starts with. ColorClose
                        // is always Red and no arrow is set, since there is no earlier price to
                        // compare.
                        if (Converter.ToFloat(order.Point, 0f) < 0f)
                            order.ColorPoint = "Blue";
                        order.ProfitAndLoss = string.Format("{0}", item["ProfitAndLoss"]);
                        if (Converter.ToFloat(order.ProfitAndLoss, 0f) < 0f)
                            order.ColorProfit = "Blue";
                        order.NetProfit = string.Format("{0}", item["NetProfit"]);
                        if (Converter.ToFloat(order.NetProfit, 0f) < 0f)
                            order.ColorNet = "Blue";
                        order.ColorClose = "Red";
                        order.LastClose = string.Format("{0}", item["LastClose"]);
                        order.IdPidTypeId = order.OrderID + "," + order.ProductID + ",1";
                        if (!user.AllowTrade)
                        {
                            order.IsSell = "False";
                        }
                        else
                        {
                            order.IsSell = string.Format("{0}", item["IsSell"]);
                        }
                        this.Dispatcher.Invoke(new Action(() => { this.dataList.Add(order); }));
                    }
                }

            }
        }
        /// <summary>
        /// Scratch values for the price comparison; they are written and read only inside the
        /// dispatcher callback on the UI thread.
        /// </summary>
        float oldClose = 0f;
        float newClose = 0f;

        /// <summary>
        /// 表头的设置按钮
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the ColumnSet dialog modally on grid1.
            ColumnSet set = new ColumnSet(grid1);
            set.ShowDialog();
        }

        /// <summary>
        /// Passes the original sender and mouse arguments on to whoever subscribed to
        /// SizingButtonClicked; with no subscriber the click does nothing.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.SizingButtonClicked != null)
            {
                SizingButtonClicked(sender, e);
            }

        }

        /// <summary>
        /// Stops polling, removes the hosting TabItem from UIElements.OrderPanel and clears the
        /// singleton before raising CloseButtonClicked.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_2(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (worker != null)
            {
                worker.CancelAsync();
            }
            UIElements.OrderPanel.Items.Remove(this.Parent as TabItem);
            page = null;
            if (this.CloseButtonClicked != null)
            {
                CloseButtonClicked(sender, e);
            }
        }

        private void modify_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The TextBlock's Tag is bound to OrderID; string.Concat turns it into text, and a
            // null Tag into an empty string that matches no row.
            string orderId = string.Concat((sender as TextBlock).Tag);
            OrderInfo order = this.dataList.Where(o => o.OrderID == orderId).FirstOrDefault();
            if (order == null) return;
            // ProductID must parse as an integer here, and nothing opens if no product in
            // DataProvider.ProductList has that ID.
            ProductInfo product = DataProvider.ProductList.Where(p => p.ProductId == Convert.ToInt32(order.ProductID)).FirstOrDefault();
            if (product == null) return;
            Modify(order, product);
        }

        /// <summary>
        /// Both the cell click and the 编辑 menu item come here, so the dialog always opens modally,
        /// centred on the main window.
        /// </summary>
        private void Modify(OrderInfo order, ProductInfo product)
        {
            ModifyOrder modify = new ModifyOrder(order, product);
            modify.Owner = Application.Current.MainWindow;
            modify.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            modify.ShowDialog();
        }

        /// <summary>
        /// Handles the 平仓 link, which the XAML shows only when IsSell is not "False".
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_3(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            string orderId = string.Concat((sender as TextBlock).Tag);
            OrderInfo order = this.dataList.Where(p => p.OrderID == orderId).FirstOrDefault();
            if (order == null) return;
            CloseWareOrder(order);
        }
        private void CloseWareOrder(OrderInfo order)
        {
            CloseOrder close = new CloseOrder(order);
            close.Owner = Application.Current.MainWindow;
            close.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            close.ShowDialog();
        }

        /// <summary>
        /// Chooses the action by comparing the clicked item's Header text with fixed strings, so
        /// these must match the headers in the XAML exactly.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (selectedOrder == null) return;
            string key = (sender as MenuItem).Header.ToString();
            if (key == "编辑")
            {
                ProductInfo product = DataProvider.ProductList.Where(p => p.ProductId == Convert.ToInt32(selectedOrder.ProductID)).FirstOrDefault();
                if (product == null) return;
                Modify(selectedOrder, product);
            }
            else if (key == "平仓")
            {
                CloseWareOrder(selectedOrder);
            }
            else if (key == "商品信息")
            {
                // ProductID must parse as an integer for both the product info dialog and the
                // chart.
                TALDETOR.Products.ViewProductInfo info = new TALDETOR.Products.ViewProductInfo(int.Parse(selectedOrder.ProductID));
                info.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                info.Owner = Application.Current.MainWindow;
                info.ShowDialog();
            }
            else if (key == "新开图表")
            {
                  StockPage.AddStock(selectedOrder.ProductName,int.Parse(selectedOrder.ProductID),selectedOrder.ProductCode);
            }
        }

        /// <summary>
        /// Items 0 and 1 of the menu are 编辑 and 平仓. They are enabled only when the selected row's
        /// IsSell reads "true" in any letter case; a null IsSell or no selection disables them.
        /// </summary>
        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.selectedOrder = this.grid1.SelectedItem as OrderInfo;
            if (selectedOrder != null)
            {
                (menu.Items[0] as MenuItem).IsEnabled = (selectedOrder.IsSell??"").ToLower() == "true";
                (menu.Items[1] as MenuItem).IsEnabled = (selectedOrder.IsSell ?? "").ToLower() == "true";
            }
            else
            {
                (menu.Items[0] as MenuItem).IsEnabled = false;
                (menu.Items[1] as MenuItem).IsEnabled = false;
            }
        }

        /// <summary>
        /// Applies the same rule again on right-click, because a background refresh can change
        /// IsSell on the selected row without changing the selection.
        /// </summary>
        private void grid1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (selectedOrder != null)
            {
                (menu.Items[0] as MenuItem).IsEnabled = (selectedOrder.IsSell ?? "").ToLower() == "true";
                (menu.Items[1] as MenuItem).IsEnabled = (selectedOrder.IsSell ?? "").ToLower() == "true";
            }
            else
            {
                (menu.Items[0] as MenuItem).IsEnabled = false;
                (menu.Items[1] as MenuItem).IsEnabled = false;
            }
        }
    }
}
