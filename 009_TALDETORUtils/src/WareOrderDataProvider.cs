/*
 * Keeps the shared DataList of open orders in step with the server. On the first use of the class,
 * the static constructor starts a background worker that loops forever: it requests the order info
 * with orderType 1, then sleeps for Config.SleepInterval. On each pass, orders whose IDs are
 * missing from the response are removed. Orders already in the list are updated in place, with
 * price arrows and gain/loss colours, and new IDs are added as new OrderInfo objects. Every change
 * to DataList or to an order already in it goes through Application.Current.Dispatcher.Invoke, so
 * it runs on the WPF UI thread. IsSell depends on UserInfoProvider.User.AllowTrade, so that
 * provider's latest poll decides whether orders can be sold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using TALDETOR.DataModels;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Threading;
using System.Windows.Controls;

namespace TALDETOR.Utils
{
    public static class WareOrderDataProvider
    {
        private static NameValueCollection paras = new NameValueCollection();

        private static BackgroundWorker worker = null;

        /// <summary>
        /// Changed only through the dispatcher; after each successful pass it holds exactly the
        /// order IDs from the latest response.
        /// </summary>
        public static OrderList DataList = new OrderList();

        /// <summary>
        /// Per-item flag shared across the loop below: true once a matching OrderID is found in
        /// DataList.
        /// </summary>
        private static bool exists = false;

        /// <summary>
        /// OrderIDs from the latest response, used to find the orders that have gone.
        /// </summary>
        private static List<string> idList = new List<string>();

        /// <summary>
        /// oldClose and newClose hold the previous and the new LastClose of the order being updated;
        /// both are written and read inside the dispatcher callback.
        /// </summary>
        private static float oldClose = 0;

        private static float newClose = 0;
        /// <summary>
        /// 是否可以从远程加载
        /// </summary>
        public static bool EnableLoading = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        static WareOrderDataProvider()
        {
            EnableLoading = true;
            //初始化定时器
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy) worker.RunWorkerAsync();
        }
        /// <summary>
        /// 用于被定时触发的回调函数
        /// </summary>
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // Cancelling disposes the worker and clears the field, so it is null from then on.
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.Dispose();
                    worker = null;
                    return;
                }
                // A pass that throws is dropped, and the next pass runs after the sleep.
                try
                {
                    GetData();
                }
                catch
                {
                }
                System.Threading.Thread.Sleep(Config.SleepInterval);
            }
        }
        /// <summary>
        /// 从远程获取订单数据
        /// </summary>
        private static void GetData()
        {
            idList.Clear();
            paras.Clear();
            paras.Add("RequestType", "orderinfo");
            paras.Add("orderType", "1");
            string responseText = HttpHelper.DownloadString(paras);
            JsonResult jr = JsonHelper.DeserializeResult(responseText);
            if (jr != null && jr.Success == "true")
            {
                // The order array sits under a nested "content" key; without it, the pass ends and
                // leaves DataList untouched.
                JToken orders = jr.Content["content"];
                if (orders == null) return;
                idList = orders.Select(p => p["OrderID"] + "").ToList();
                // ToList takes a snapshot first, so removing items does not change the collection
                // while it is being enumerated.
                foreach (var order in DataList.Where(p => !idList.Contains(p.OrderID)).ToList())
                {
                    // Invoke is synchronous, so each removal has finished on the UI thread before
                    // the loop moves on.
                    Application.Current.Dispatcher.Invoke(new Action(()=>
                    {
                        DataList.Remove(order);
                    }));                     
                }
              
                foreach (var item in orders)
                {
                    exists = false;
                    // Linear search by OrderID string; break stops it at the first match.
                    foreach (var order in DataList)
                    {
                        if ((item["OrderID"] + "") ==order.OrderID)
                        {
                            exists = true;
                            try
                            {
                                // Runs synchronously on the UI thread. An exception thrown inside
                                // comes back through Invoke and is swallowed below, so the
                                // remaining items are still processed.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    oldClose = Converter.ToFloat(order.LastClose, 0);
                                    newClose = Converter.ToFloat(item["LastClose"]+"", 0);
                                    // The old close is compared with the new one. For example,
                                    // 10.5 then 10.2 gives Blue with a down arrow, an unchanged
                                    // close gives Red with no arrow, and a rise gives Red with an
                                    // up arrow.
                                    if (oldClose > newClose)
                                    {
                                        order.ColorClose = "Blue";
                                        order.Arrow = "▼";
                                    }
                                    else if (oldClose == newClose)
                                    {
                                        order.ColorClose = "Red";
                                        order.Arrow = "";
                                    }
                                    else
                                    {
                                        order.ColorClose = "Red";
                                        order.Arrow = "▲";
                                    }
                                    // Overwritten only after the comparison, so the arrow reflects
                                    // the change since the previous poll.
                                    order.LastClose = item["LastClose"] + "";
                                    order.ProductID = item["ProductID"] + "";
                                    order.OrderNumber = item["OrderNum"] + "";
                                    order.OpenTime = item["OpenTime"] + "";
                                    order.ProductName = item["ProductName"] + "";
                                    order.OrderCount = item["OrderCount"] + "";
                                    // A Deal value of "true" in any letter case becomes 买 (buy);
                                    // anything else, including a missing value, becomes 卖 (sell).
                                    order.Deal = (item["Deal"] + "").ToLower() == "true" ? "买" : "卖";
                                    order.OpenPrice = item["OpenPrice"] + "";
                                    order.Profit = item["Profit"] + "";
                                    order.ProductCode = item["ProductCode"] + "";
                                    order.Loss = item["Loss"] + "";
                                    order.Deposit = item["Deposit"] + "";
                                    order.OccupyFunds = item["OccupyFunds"] + "";
                                    order.Interest = item["Interest"] + "";                                     
                                    // When the user may not trade, IsSell is forced to "False"
                                    // whatever the server sends.
                                    if (!UserInfoProvider.User.AllowTrade)
                                    {
                                        order.IsSell = "False";
                                    }
                                    else
                                    {
                                        order.IsSell = item["IsSell"] + "";
                                    }
                                    // The new Point value is written first and its colour is
                                    // chosen from it; ProfitAndLoss and NetProfit follow the same
                                    // order.
                                    order.Point = item["Point"] + "";
                                    if (Converter.ToFloat(order.Point, 0)<0)
                                        order.ColorPoint = "Blue";
                                    else
                                        order.ColorPoint = "Red";
                                    order.ProfitAndLoss = item["ProfitAndLoss"] + "";
                                    if (Converter.ToFloat(order.ProfitAndLoss, 0) < 0)
                                        order.ColorProfit = "Blue";
                                    else
                                        order.ColorProfit = "Red";
                                    order.NetProfit = item["NetProfit"] + "";
                                    if (Converter.ToFloat( order.NetProfit, 0)<0)
                                        order.ColorNet = "Blue";
                                    else
                                        order.ColorNet = "Red";
                                    // Joins the order ID, the product ID and a trailing 1, for
                                    // example "A1,P7,1"; the 1 equals the orderType sent in the
                                    // request.
                                    order.IdPidTypeId = order.OrderID + "," + order.ProductID + ",1";                                       

                                }));
                            }
                            catch (Exception er)
                            {

                            }
                            break;
                        }
                    }

                    // The new order is built on the worker thread, and only the Add is marshalled
                    // to the UI thread.
                    if (!exists)
                    {
                        OrderInfo order = new OrderInfo();
                        order.ProductID = item["ProductID"] + "";
                        order.OrderID = item["OrderID"] + "";
                        order.OrderNumber = item["OrderNum"] + "";
                        order.OpenTime = item["OpenTime"] + "";
                        order.ProductName = item["ProductName"] + "";
                        order.OrderCount = item["OrderCount"] + "";
                        order.Deal = (item["Deal"] + "").ToLower() == "true" ? "买" : "卖";
                        order.OpenPrice = item["OpenPrice"] + "";
                        order.Profit = item["Profit"] + "";
                        order.ProductCode = item["ProductCode"] + "";
                        order.Loss = item["Loss"] + "";
                        order.Deposit = item["Deposit"] + "";
                        order.OccupyFunds = item["OccupyFunds"] + "";
                        order.Interest = item["Interest"] + "";                            
                        order.Point = item["Point"] + "";
                        // Only negative values set Blue here; other values leave the colour at
                        // whatever a new OrderInfo starts with.
                        if (Converter.ToFloat(order.Point, 0) < 0)
                            order.ColorPoint = "Blue";
                        order.ProfitAndLoss = item["ProfitAndLoss"] + "";
                        if (Converter.ToFloat(order.ProfitAndLoss, 0) < 0)
                            order.ColorProfit = "Blue";
                        order.NetProfit = item["NetProfit"] + "";
                        if (Converter.ToFloat(order.NetProfit, 0) < 0)
                            order.ColorNet = "Blue";
                        // A new order has no previous close to compare with, so it gets Red and no
                        // arrow.
                        order.ColorClose = "Red";
                        order.LastClose = item["LastClose"] + "";
                        order.IdPidTypeId = order.OrderID + "," + order.ProductID + ",1";                           
                        if (!UserInfoProvider.User.AllowTrade)
                        {
                            order.IsSell = "False";
                        }
                        else
                        {
                            order.IsSell = item["IsSell"] + "";
                        }
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            DataList.Add(order);
                        }));
                    }
                }
                
            }
        }
    }
}
