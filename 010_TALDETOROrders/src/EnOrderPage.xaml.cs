/*
 * Lists pending limit and stop orders and keeps them in step with the server. GetSingle hands out
 * one shared instance, and its constructor starts a background loop that calls GetData and then
 * sleeps for Config.SleepInterval until the close button cancels the loop and clears the instance.
 * GetData fetches the list synchronously on the worker thread, removes rows whose ids the server
 * no longer returns, updates matching rows in place and appends new ones, passing each change to
 * dataList through Dispatcher.Invoke because the grid is bound to it. Selection enables the edit
 * and delete menu items only for orders whose IsSell is "true".
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;
using TALDETOR.Products;

namespace TALDETOR.Orders
{
    /// <summary>
    /// EnOrderPage.xaml 的交互逻辑
    /// </summary>
    public partial class EnOrderPage : UserControl
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public event MouseButtonEventHandler CloseButtonClicked;
        /// <summary>
        /// 缩放按钮
        /// </summary>
        public event MouseButtonEventHandler SizingButtonClicked;

        /// <summary>
        /// Request parameters reused by every poll; GetData clears them first so keys do not pile
        /// up across calls.
        /// </summary>
        NameValueCollection paras = new NameValueCollection();

        /// <summary>
        /// Shared instance returned by GetSingle; the close button sets it back to null, so the
        /// next call builds a fresh page with a new polling loop.
        /// </summary>
        private static EnOrderPage page = null;

        /// <summary>
        /// Runs the polling loop; once it sees cancellation it disposes itself and sets this field
        /// to null.
        /// </summary>
        private BackgroundWorker worker = null;

        private OrderInfo selectedOrder = null;

        /// <summary>
        /// The grid's ItemsSource, so it is changed only on the UI thread; rows are updated in
        /// place rather than replaced, so a selected order stays the same object across polls.
        /// </summary>
        private OrderList dataList = new OrderList();

        /// <summary>
        /// Reset to false for each server item and set when a row with the same OrderID is found.
        /// </summary>
        private bool exists = false;// 数据列表中是否已存在服务器返回的当前数据

        /// <summary>
        /// 构造函数
        /// </summary>
        public EnOrderPage()
        {
            InitializeComponent();
            // Kept so the selection handlers can enable its items; items 0 and 1 are edit and
            // delete, in the XAML's order.
            menu = grid.FindResource("rowMenu") as ContextMenu;
            this.grid1.ItemsSource = dataList;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += worker_DoWork;

            if (!worker.IsBusy)
                worker.RunWorkerAsync();
        }

        /// <summary>
        /// 现成单例
        /// </summary>
        /// <returns></returns>
        public static EnOrderPage GetSingle()
        {
            if (page == null)
            {
                page = new EnOrderPage();
            }
            return page;
        }

        /// <summary>
        /// 后台线程
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is checked only at the top of each pass, so a GetData call and a sleep
            // already under way finish before the loop stops.
            while (true)
            {
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.Dispose();
                    worker = null;
                    return;
                }

                GetData();

                Thread.Sleep(Config.SleepInterval);
            }
        }

        /// <summary>
        /// 从服务器获取订单列表，并局部刷新
        /// </summary>
        private void GetData()
        {
            // idList is replaced further down; clearing it here leaves it empty when the request
            // fails or returns no content.
            idList.Clear();
            paras.Clear();

            paras.Add("RequestType", "orderinfo");
            paras.Add("orderType", "2");

            // Blocks only the worker thread; when Success is not "true", dataList is left
            // untouched.
            var text = HttpHelper.DownloadString(paras);
            var jr = JsonHelper.DeserializeResult(text);
            if (jr != null && jr.Success == "true")
            {
                // A missing "content" key yields null, and the grid keeps its current rows.
                var orders = jr.Content["content"];
                if (orders == null) return;

                //数据id列表
                idList = orders.Select(p => p["OrderID"] + "").ToList();
                //移除已删除的数据
                var removedOrders = dataList.Where(p => !idList.Contains(p.OrderID)).ToList();
                // The rows to remove were copied into a list first, so dataList is not changed
                // while Where is still enumerating it; concatenating with "" turns a missing
                // OrderID into an empty string.
                foreach (var removed in removedOrders)
                {
                    this.Dispatcher.Invoke(new Action(() => { dataList.Remove(removed); }));
                }


                // Declared once outside the loop and reassigned for each new item.
                OrderInfo order;

                // Each server item either updates the first row with the same OrderID and stops
                // searching, or becomes a new row when no row matches.
                foreach (var item in orders)//服务器返回的数据列表
                {
                    exists = false;

                    foreach (var row in dataList) //datalist属性字段绑定到datagrid上
                    {
                        //服务器返回的数据已存在数据列表中
                        if (item["OrderID"] + "" == row.OrderID)
                        {
                            exists = true;

                            try
                            {
                                // Invoke runs the update on the UI thread, which owns the bound
                                // rows, and waits for it to finish.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    row.ProductID = item["ProductID"] + "";
                                    row.OrderID = item["OrderID"] + "";
                                    row.OrderNumber = item["OrderNum"] + "";
                                    row.OpenTime = item["OpenTime"] + "";
                                    row.ProductName = item["ProductName"] + "";
                                    row.OrderCount = item["OrderCount"] + "";
                                    // A Deal of "True" or "true" becomes 买 and any other value 卖;
                                    // an EntrustType of "0" becomes 限价交易 and anything else 止损交易.
                                    row.Deal = (item["Deal"] + "").ToLower() == "true" ? "买" : "卖";
                                    row.OpenPrice = item["OpenPrice"] + "";
                                    row.Profit = item["Profit"] + "";
                                    row.Loss = item["Loss"] + "";
                                    row.EntrustType = item["EntrustType"] + "" == "0" ? "限价交易" : "止损交易";
                                    row.ProductCode = item["ProductCode"] + "";
                                    // Joins the order id, product id and raw EntrustType; ids
                                    // "101" and "7" with type 0 give "101,7,0".
                                    row.IdPidTypeId = row.OrderID + "," + row.ProductID + "," + item["EntrustType"];

                                    // Must run before Distance is overwritten, since it compares
                                    // the previous distance with the new one: a drop from 12.5 to
                                    // 10 shows Green, and a rise from 10 to 12.5, or no change,
                                    // shows Red.
                                    if (Converter.ToFloat(row.Distance, 0) > Converter.ToFloat(item["Distance"] + "", 0))
                                        row.ColorClose = "Green";
                                    else
                                        row.ColorClose = "Red";

                                    row.Distance = item["Distance"] + "";
                                    // A user without AllowTrade always gets IsSell "False", which
                                    // keeps both menu items disabled for every row.
                                    if (!user.AllowTrade)
                                        row.IsSell = "False";
                                    else
                                        row.IsSell = item["IsSell"] + "";
                                }));
                            }
                            catch (Exception)
                            {
                            }


                            break;
                        }
                    }

                    //服务器返回的数据不存在于数据列表中
                    if (!exists)
                    {

                        // New rows start Red because there is no earlier distance to compare;
                        // IsSell follows the same trade permission as an updated row.
                        order = new OrderInfo();
                        order.ColorClose = "Red";
                        order.ProductID = item["ProductID"] + "";
                        order.OrderID = item["OrderID"] + "";
                        order.OrderNumber = item["OrderNum"] + "";
                        order.OpenTime = item["OpenTime"] + "";
                        order.ProductName = item["ProductName"] + "";
                        order.OrderCount = item["OrderCount"] + "";
                        order.Deal = (item["Deal"] + "").ToLower() == "true" ? "买" : "卖";
                        order.OpenPrice = item["OpenPrice"] + "";
                        order.Distance = item["Distance"] + "";
                        order.Profit = item["Profit"] + "";
                        order.Loss = item["Loss"] + "";
                        order.EntrustType = item["EntrustType"] + "" == "0" ? "限价交易" : "止损交易";
                        order.ProductCode = item["ProductCode"] + "";
                        order.IdPidTypeId = order.OrderID + "," + order.ProductID + "," + item["EntrustType"];
                        if (!user.AllowTrade)
                            order.IsSell = "False";
                        else
                            order.IsSell = item["IsSell"] + "";

                        try
                        {
                            // Invoke waits for the add, so the next iteration cannot reassign the
                            // shared order variable before the UI thread has read it.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                dataList.Add(order);
                            }));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 列显示设置按钮
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ColumnSet receives the grid itself and is shown modally.
            ColumnSet cs = new ColumnSet(grid1);
            cs.ShowDialog();
        }

        /// <summary>
        /// 缩放按钮
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (SizingButtonClicked != null)
            {
                SizingButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // CancelAsync only raises the flag; the loop notices it on its next pass.
            if (worker != null)
            {
                worker.CancelAsync();//取消异步执行操作
            }

            // Removes the TabItem hosting this page from UIElements.OrderPanel; clearing page
            // afterwards makes GetSingle build a new instance.
            UIElements.OrderPanel.Items.Remove(this.Parent as TabItem);
            //点关闭，释放当前实例
            page = null;

            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// 编辑订单按钮，双击修改订单
        /// </summary>
        private void modifyorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Tag holds the row's OrderID through the XAML bindings on the order number, product
            // and edit cells.
            var orderid = (sender as TextBlock).Tag + "";
            ModifyEnOrder(orderid);
        }

        /// <summary>
        /// 编辑订单,双击表格修改订单，右键菜单修改订单触发，重载
        /// </summary>
        /// <param name="orderid"></param>
        void ModifyEnOrder(string orderid)
        {
            //获取点击redit按钮
            var order = dataList.Where(p => p.OrderID == orderid).FirstOrDefault();

            // The id may have left dataList if a poll removed the row, and then no window opens.
            if (order == null) return;

            // ProductID must parse as an int; the dialog is modal and centred over the main
            // window.
            ModifyEnOrder window = new ModifyEnOrder(order, int.Parse(order.ProductID));
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;//在父窗体中间
            window.ShowDialog();
        }

        /// <summary>
        /// datagrid右键菜单
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Uses the row recorded by grid1_SelectionChanged; with no selection nothing happens.
            if (selectedOrder == null) return;

            var header = (sender as MenuItem).Header.ToString();

            // The headers are compared with the exact menu texts in the XAML, so a change to one
            // of those texts must be made here too.
            if (header == "编辑订单")
            {
                ModifyEnOrder(selectedOrder.OrderID);
            }
            else if(header == "删除订单")
            {
                // Only a dialog result of true sends the request; false or null counts as no.
                var result = new ConfirmWindow("确定删除订单吗？", "提示").ShowDialog();
                if (result.HasValue&&result.Value)
                {
                    NameValueCollection parameters = new NameValueCollection() { { "RequestType", "DelOrder" }, { "OrderId", selectedOrder.OrderID } };
                    // The row is not removed here; once the server stops returning this id, the
                    // next GetData removes it.
                    HttpHelper.DownloadStringAsync(parameters, (s, ev) =>
                    {
                        if (HttpHelper.ExceptionOccur(ev))
                        {
                            PopupManager.ShowDialog("删除失败！", PopupStyle.Warning, "失败");
                            return;
                        }
                        var jr = JsonHelper.DeserializeResult(ev.Result);
                        // A transport error and an unparsable result both show the fixed failure
                        // text; otherwise the server's Message is shown.
                        if (jr != null)
                        {
                            if (jr.Success == "true")
                            {
                                PopupManager.ShowDialog("订单删除成功！", PopupStyle.Success, "成功");
                            }
                            else
                            {
                                PopupManager.ShowDialog(jr.Message, PopupStyle.Warning, "失败");
                            }
                        }
                        else
                        {
                            PopupManager.ShowDialog("删除失败！", PopupStyle.Warning, "失败");
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Captured when the page is created; each poll reads AllowTrade from it.
        /// </summary>
        UserInfo user = UserInfoProvider.User;
        List<string> idList = new List<string>();
        ContextMenu menu = null;


        /// <summary>
        /// datagrid选择行事件
        /// </summary>
        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null IsSell counts as not "true", as does having no selection, so both items are
            // disabled in those cases.
            selectedOrder = grid1.SelectedItem as OrderInfo;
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

        /// <summary>
        /// datagrid鼠标右键点击行事件
        /// </summary>
        private void grid1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Applies the same enabling rule as grid1_SelectionChanged to the currently stored
            // selectedOrder.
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
