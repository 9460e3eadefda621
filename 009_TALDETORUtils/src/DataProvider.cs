/*
 * Polls the server in the background for the product quote list and keeps the shared ProductList
 * in step with it for data binding. The static constructor starts a BackgroundWorker on first use
 * of the class; its loop calls GetData and then sleeps Config.SleepInterval milliseconds until
 * cancellation is requested. GetData sends a getproducts request through HttpHelper, parses it
 * with JsonHelper, and either fills the empty list or updates matching products and appends new
 * ones. List additions and item updates run through the WPF dispatcher so changes reach bound
 * views on the UI thread, and exceptions from those calls are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using TALDETOR.DataModels;
using System.ComponentModel;
using System.Threading;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;

namespace TALDETOR.Utils
{   
    public static class DataProvider
    {
        public static Dictionary<string, List<StockModel>> DataDictionary = new Dictionary<string, List<StockModel>>();
        
        /// <summary>
        /// Bound product collection; in this class it is added to only inside Dispatcher.Invoke, so
        /// additions happen on the UI thread.
        /// </summary>
        public static ObservableCollection<ProductInfo> ProductList = new ObservableCollection<ProductInfo>();

        /// <summary>
        /// Reused for every request; GetData clears it first because HttpHelper adds a Token entry
        /// to the collection it is given, and a second Add under the same key would join the values
        /// instead of replacing them.
        /// </summary>
        static NameValueCollection paras = new NameValueCollection();

        private static readonly BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// Set when an incoming item matched an existing product; it decides whether a new
        /// ProductInfo is appended.
        /// </summary>
        private static bool exist = false;

        /// <summary>
        /// Scratch array for splitting a price at the decimal point, shared by every branch of
        /// GetData.
        /// </summary>
        private static string[] priceParts;

        /// <summary>
        /// Buy prices compared inside the dispatcher callback to choose the movement arrow and
        /// trade colour.
        /// </summary>
        private static float newBuy;
        private static float oldBuy;

        /// <summary>
        /// Runs once when the class is first touched, so merely reading ProductList starts polling;
        /// cancellation is supported but no progress is reported.
        /// </summary>
        static DataProvider()
        {
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy)
                worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker's thread; the loop ends only when cancellation is pending, and it
        /// then sets e.Cancel so the completion reports a cancelled run.
        /// </summary>
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                GetData();
                Thread.Sleep(Config.SleepInterval);
            }
        }

        private static void GetData()
        {
            paras.Clear();
            paras.Add("RequestType", "getproducts");
            // A failed request returns an empty string, which DeserializeResult turns into null,
            // so this cycle does nothing and the next poll retries.
            var result = HttpHelper.DownloadString(paras);
            JsonResult jsonResult = JsonHelper.DeserializeResult(result);
            if (jsonResult != null && jsonResult.Success == "true")
            {
                // The product array is read from a content key nested inside the top-level content
                // token.
                JToken data = jsonResult.Content["content"];
                if (data == null)
                    return;
                // An empty list is filled in one pass; otherwise each incoming item is merged by
                // ProductID.
                if (ProductList.Count == 0)
                {
                    foreach (var item in data)
                    {
                        var product = new ProductInfo();
                        product.ProductId = Converter.ToInt(item["ProductID"] + "", 0);
                        product.ContractNumber = item["ContractNumber"] + "";
                        product.ProfitSize = item["ProfitSize"] + "";
                        product.Date = Converter.FormatDate(item["Date"], "{0:HH:mm:ss}");
                        product.EntrustSize = item["EntrustSize"] + "";
                        product.LossSize = item["LossSize"] + "";
                        product.ProductName = item["ProductName"] + "";
                        product.ProductCode = item["ProductCode"] + "";
                        // When the user may not trade, IsBuy is forced to "False" whatever the
                        // server sends.
                        if (!UserInfoProvider.User.AllowTrade)
                            product.IsBuy = "False";
                        else
                            product.IsBuy = item["IsBuy"] + "";
                        product.Scale = item["Scale"] + "";
                        product.Sell = item["Sell"] + "";
                        product.Buy = item["Buy"] + "";
                        // Splits the price text at the decimal point for display: "1234.56" gives
                        // SellInt "1234" and SellFloat ".56", while "1234" gives an empty
                        // SellFloat.
                        priceParts = product.Sell.Split('.');
                        product.SellInt = priceParts[0];
                        product.SellFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                        priceParts = product.Buy.Split('.');
                        product.BuyInt = priceParts[0];
                        product.BuyFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                        product.Fixedly = item["Fixedly"] + "";
                        product.Change = item["Price"] + "";
                        product.ChangeRate = item["Gains"] + "";
                        // New rows start with the rising trade colour; Color follows the sign of
                        // the Price field, blue when it begins with a minus sign and red
                        // otherwise.
                        product.ColorTrade = "Red";
                        if (product.Change.StartsWith("-"))
                            product.Color = "Blue";
                        else
                            product.Color = "Red";
                        try
                        {
                            // An exception from the dispatcher call is swallowed, and that product
                            // is left out of the list.
                            Application.Current.Dispatcher.Invoke((Action)(() =>
                            {
                                ProductList.Add(product);
                            }));
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    foreach (var item in data)
                    {
                        exist = false;
                        foreach (var product in ProductList)
                        {
                            // IDs are compared as text, so the incoming value must render exactly
                            // like the stored int; "07" would not match 7.
                            if (item["ProductID"] + "" == product.ProductId + "")
                            {
                                try
                                {
                                    // The whole update runs on the UI thread because it changes
                                    // bound properties; Invoke blocks the worker until it
                                    // finishes, so exist is set before it is checked below.
                                    Application.Current.Dispatcher.Invoke((Action)(() =>
                                    {
                                        // The old Buy is read before Buy is overwritten: a drop
                                        // from 3.50 to 3.45 gives blue and ▼, a rise gives red and
                                        // ▲, and an equal price leaves the previous arrow and
                                        // colour unchanged.
                                        newBuy = Converter.ToFloat(item["Buy"], 0);
                                        oldBuy = Converter.ToFloat(product.Buy, 0);
                                        if (newBuy < oldBuy)
                                        {
                                            product.ColorTrade = "Blue";
                                            product.Arrow = "▼";
                                        }
                                        else
                                        {
                                            if (newBuy > oldBuy)
                                            {
                                                product.ColorTrade = "Red";
                                                product.Arrow = "▲";
                                            }
                                        }
                                        product.ContractNumber = item["ContractNumber"] + "";
                                        product.ProfitSize = item["ProfitSize"] + "";
                                        product.Date = Converter.FormatDate(item["Date"], "{0:HH:mm:ss}");
                                        product.LossSize = item["LossSize"] + "";
                                        product.ProductName = item["ProductName"] + "";
                                        product.ProductCode = item["ProductCode"] + "";
                                        if (!UserInfoProvider.User.AllowTrade)
                                            product.IsBuy = "False";
                                        else
                                            product.IsBuy = item["IsBuy"] + "";
                                        product.Scale = item["Scale"] + "";
                                        product.Sell = item["Sell"] + "";
                                        product.Buy = item["Buy"] + "";
                                        priceParts = product.Sell.Split('.');
                                        product.SellInt = priceParts[0];
                                        product.SellFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                                        priceParts = product.Buy.Split('.');
                                        product.BuyInt = priceParts[0];
                                        product.BuyFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                                        product.Fixedly = item["Fixedly"] + "";
                                        product.Change = item["Price"] + "";
                                        product.ChangeRate = item["Gains"] + "";
                                        if (product.Change.StartsWith("-"))
                                            product.Color = "Blue";
                                        else
                                            product.Color = "Red";
                                        exist = true;
                                    }));
                                }
                                catch
                                {
                                }

                                // Stops at the first product with the same ID, so each incoming
                                // item updates at most one entry.
                                break;
                            }
                        }
                        // An item whose ID is not yet in the list is built as in the first fill
                        // and appended.
                        if (!exist)
                        {
                            var product = new ProductInfo();
                            product.ProductId = Converter.ToInt(item["ProductID"] + "", 0);
                            product.ContractNumber = item["ContractNumber"] + "";
                            product.ProfitSize = item["ProfitSize"] + "";
                            product.Date = Converter.FormatDate(item["Date"], "{0:HH:mm:ss}");
                            product.LossSize = item["LossSize"] + "";
                            product.ProductName = item["ProductName"] + "";
                            product.ProductCode = item["ProductCode"] + "";
                            if (!UserInfoProvider.User.AllowTrade)
                                product.IsBuy = "False";
                            else
                                product.IsBuy = item["IsBuy"] + "";
                            product.Scale = item["Scale"] + "";
                            product.Sell = item["Sell"] + "";
                            product.Buy = item["Buy"] + "";
                            priceParts = product.Sell.Split('.');
                            product.SellInt = priceParts[0];
                            product.SellFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                            priceParts = product.Buy.Split('.');
                            product.BuyInt = priceParts[0];
                            product.BuyFloat = priceParts.Length > 1 ? "." + priceParts[1] : "";
                            product.Fixedly = item["Fixedly"] + "";
                            product.Change = item["Price"] + "";
                            product.ChangeRate = item["Gains"] + "";
                            product.ColorTrade = "Red";
                            if (product.Change.StartsWith("-"))
                                product.Color = "Blue";
                            else
                                product.Color = "Red";
                            try
                            {
                                Application.Current.Dispatcher.Invoke((Action)(() =>
                                {
                                    ProductList.Add(product);
                                }));
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }
    }
}
