/*
 * Shows one product's price chart in a WPF user control and keeps it current by polling a server.
 * A BackgroundWorker calls GetData in a loop. Bars are cached per product, interval and id in the
 * shared DataProvider.DataDictionary, so pages with the same key share one list. Drawing and quote
 * updates are marshalled to the UI thread with Dispatcher.Invoke: a full redraw through
 * UpdateData, appended bars through AddOne, and the forming bar through Modify. Pages built with
 * the three-argument constructor are tracked in a static list. The AddStock methods use that list
 * to cap and de-duplicate chart tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using TALDETOR.Utils;
using System.Collections.Specialized;
using System.Net;
using TALDETOR.Controls;
using System.Windows.Forms.Integration;
using System.Threading;
using System.ComponentModel;
using TALDETOR.DataModels;
using Newtonsoft.Json.Linq;
namespace TALDETOR.Products
{
    /// <summary>
    /// StockPage.xaml 的交互逻辑
    /// </summary>
    public partial class StockPage : UserControl
    {
        /// <summary>
        /// Raised by TextBlock_MouseLeftButtonDown_1; AddStock wires it to
        /// UIElements.SizingButtonClicked.
        /// </summary>
        public event MouseButtonEventHandler SizingButtonClicked;

        /// <summary>
        /// Raised by TextBlock_MouseLeftButtonDown_2; AddStock wires it to
        /// UIElements.CloseButtonClicked.
        /// </summary>
        public event MouseButtonEventHandler CloseButtonClicked;

        /// <summary>
        /// Part of the cache key and sent as the "interval" request parameter; the new tab header's
        /// "-1分钟" suffix goes with this default.
        /// </summary>
        string interval = "01MINUTE";
        public string Interval
        {
            get
            {
                return interval;
            }
            set
            {
                if (value != interval)            //interval有变化时先画历史数据，再跑后台线程
                {
                    // For product "XAG/USD", id "1" and value "05MINUTE", the key is
                    // "xag/usd_05minute_1".
                    string key = (productCode + "_" + value + "_" + productID).ToLower();
                    if (DataProvider.DataDictionary.ContainsKey(key) && DataProvider.DataDictionary[key] != null)
                    {
                        // worker_DoWork honours a cancel request only while loading is true, so a
                        // cancel is not acted on during this redraw.
                        loading = false;
                        UpdateData(DataProvider.DataDictionary[key]);
                        loading = true;
                    }
                }
                // Assigned after the redraw; the worker's next GetData rebuilds its key from this
                // value and starts polling the new interval.
                interval = value;
            }
        }
        string productCode = "XAG/USD";
        public string ProductCode
        {
            get
            {
                return productCode;
            }
        }
        /// <summary>
        /// Kept as the string given to the constructor; ProductID converts it through ToInt,
        /// passing 0 as the default.
        /// </summary>
        string productID = "1";
        public int ProductID
        {
            get { return productID.ToInt(0); }
        }
        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
            }
        }
        string productName = "";
        /// <summary>
        /// Points at the list held in DataProvider.DataDictionary, not a copy, so bars added here
        /// are seen by every user of the same key.
        /// </summary>
        private List<StockModel> dataList = null;
        NameValueCollection paras = new NameValueCollection();
        private BackgroundWorker worker = null;
        /// <summary>
        /// Number of bars appended (not replaced) by the latest incremental GetData; AddOne and
        /// Modify read it on the UI thread. Dispatcher.Invoke blocks, so they run before the next
        /// poll resets it.
        /// </summary>
        private int dataCount = 0;
        /// <summary>
        /// Rebuilt from productCode, interval and productID on every poll.
        /// </summary>
        string key = "";     //数据访问字典用的key
        /// <summary>
        /// Gates the cancellation check in worker_DoWork; the Interval setter clears it while
        /// redrawing.
        /// </summary>
        bool loading = true;

        /// <summary>
        /// 用于图形设计时特殊用途
        /// </summary>
        public StockPage()
        {
            // Used without arguments, so the default product fields form the key. This constructor
            // does not add the page to stockList.
            InitializeComponent();
            // Chart appearance comes from Config.DefaultChartPreference, the same for every page.
            tStock1.DrawPanel = graphic;
            tStock1.ShowCursor = Config.DefaultChartPreference.ShowCursor;
            tStock1.ShowGridLines = Config.DefaultChartPreference.ShowGridLines;
            tStock1.ShowPriceLine = Config.DefaultChartPreference.ShowPriceLine;
            tStock1.BackColor = Config.DefaultChartPreference.Background;
            tStock1.GridLineColor = Config.DefaultChartPreference.GridLineColor;
            tStock1.XisColor = Config.DefaultChartPreference.XisColor;
            tStock1.CursorColor = Config.DefaultChartPreference.CursorColor;
            tStock1.PosColor = Config.DefaultChartPreference.PosColor;
            tStock1.NagColor = Config.DefaultChartPreference.NagColor;
            tStock1.TickColor = Config.DefaultChartPreference.TickColor;
            tStock1.IsPosEmpty = Config.DefaultChartPreference.IsPosLineEmpty;
            tStock1.IsNagEmpty = Config.DefaultChartPreference.IsNagLineEmpty;
            tStock1.IsAmerica = Config.DefaultChartPreference.IsAmerica;
            // The delegates are created once and passed to Dispatcher.Invoke on each poll. delDraw
            // binds the parameterless UpdateData overload.
            delDraw = new UpdateChartHandler(UpdateData);
            delAddOne = new UpdateChartHandler(AddOne);
            delModify = new ModifyLastOneHandler(Modify);
            // Trimmed and lower-cased, e.g. "xag/usd_01minute_1" for the defaults.
            key = (productCode + "_" + interval + "_" + productID).Trim().ToLower();
            // Draws any bars already cached under this key at once, before the first poll returns.
            if (DataProvider.DataDictionary.ContainsKey(key))
            {
                UpdateData(DataProvider.DataDictionary[key]);
            }
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            // Needed so CloseThread's CancelAsync can set CancellationPending.
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy)
                worker.RunWorkerAsync();
        }

        /// <summary>
        /// 用于页面动态加入
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="productId"></param>
        /// <param name="productCode"></param>
        public StockPage(string productName, string productId, string productCode)
        {
            // The identity fields must be set before the key is built below, or the page would
            // read and poll the default product.
            InitializeComponent();
            this.productName = productName;
            this.productID = productId;
            this.productCode = productCode;
            tStock1.DrawPanel = graphic;
            tStock1.ShowCursor = Config.DefaultChartPreference.ShowCursor;
            tStock1.ShowGridLines = Config.DefaultChartPreference.ShowGridLines;
            tStock1.ShowPriceLine = Config.DefaultChartPreference.ShowPriceLine;
            tStock1.BackColor = Config.DefaultChartPreference.Background;
            tStock1.GridLineColor = Config.DefaultChartPreference.GridLineColor;
            tStock1.XisColor = Config.DefaultChartPreference.XisColor;
            tStock1.CursorColor = Config.DefaultChartPreference.CursorColor;
            tStock1.PosColor = Config.DefaultChartPreference.PosColor;
            tStock1.NagColor = Config.DefaultChartPreference.NagColor;
            tStock1.TickColor = Config.DefaultChartPreference.TickColor;
            tStock1.IsPosEmpty = Config.DefaultChartPreference.IsPosLineEmpty;
            tStock1.IsNagEmpty = Config.DefaultChartPreference.IsNagLineEmpty;
            tStock1.IsAmerica = Config.DefaultChartPreference.IsAmerica;
            delDraw = new UpdateChartHandler(UpdateData);
            delAddOne = new UpdateChartHandler(AddOne);
            delModify = new ModifyLastOneHandler(Modify);
            // Same setup as the parameterless constructor, but keyed on the arguments.
            key = (productCode + "_" + interval + "_" + productID).Trim().ToLower();
            if (DataProvider.DataDictionary.ContainsKey(key))
            {
                UpdateData(DataProvider.DataDictionary[key]);
            }
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy)
                worker.RunWorkerAsync();

            // Registers the page for AddStock's limit and duplicate checks; CloseThread removes
            // it.
            stockList.Add(this);
        }

        /// <summary>
        /// 后台加载数据线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Polls until cancelled. Cancellation is checked only at the top of each pass, so a
            // request made during GetData or the sleep takes effect on the next pass.
            while (true)
            {
                if (loading && worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    // The worker disposes itself and clears the field, so a later CloseThread
                    // skips CancelAsync.
                    worker.Dispose();
                    worker = null;
                    return;
                }
                GetData();
                // The pause between polls comes from Config.SleepInterval.
                Thread.Sleep(Config.SleepInterval);
            }
        }

        private void GetData()
        {
            // Recomputed each poll so an Interval change is picked up without restarting the
            // worker.
            key = (productCode + "_" + interval + "_" + productID).Trim().ToLower();
            if (!DataProvider.DataDictionary.ContainsKey(key))
            {
                // Creates the shared cache entry on first use; later polls and other pages with
                // the same key fill this same list.
                List<StockModel> list = new List<StockModel>();
                DataProvider.DataDictionary.Add(key, list);
            }
            dataList = DataProvider.DataDictionary[key];
            // paras is reused across polls, so it is cleared and dataCount reset before the
            // request is built.
            paras.Clear();
            dataCount = 0;
            paras.Add("id", productID);
            paras.Add("RequestType", "getdatalist");
            paras.Add("product", productCode);
            paras.Add("interval", interval);

            if (dataList.Count > 0)
            {
                // Asks only for bars from the last cached bar on, with seconds forced to 00; a bar
                // opening at 14:37:25 is sent ending "143700".
                string lasttime = dataList[dataList.Count - 1].OpenTimeDT.ToString("yyyyMMddHHmm00");
                paras.Add("lastdate", lasttime);
            }
            else
            {
                // With no cached bars the chart host stays hidden until the parameterless
                // UpdateData makes it visible.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    host.Visibility = System.Windows.Visibility.Hidden;
                }));
            }
            // Runs synchronously on the worker thread, so the loop waits for the response.
            string text = HttpHelper.DownloadString(paras);
            JsonResult result = JsonHelper.DeserializeResult(text);
            // Success is compared as the string "true"; any other result leaves quotes and chart
            // unchanged this pass.
            if (result != null && result.Success == "true")
            {
                try
                {
                    // Quote labels belong to the UI thread, hence the Invoke.
                    this.Dispatcher.Invoke(new Action(delegate
                        {
                            // Compares the new buy price with the one shown: 25.12 after 25.10
                            // turns both labels red, 25.05 after 25.10 turns them blue.
                            if (Converter.ToDouble(result.Content["buy"] + "", 0) >= Converter.ToDouble(txtBuy.Text, 0))
                            {
                                txtBuy.Foreground = Brushes.Red;
                                txtSell.Foreground = Brushes.Red;
                            }
                            else
                            {
                                txtBuy.Foreground = Brushes.Blue;
                                txtSell.Foreground = Brushes.Blue;
                            }
                            txtBuy.Text = result.Content["buy"] + "";
                            txtSell.Text = result.Content["sell"] + "";
                            currentTime = result.Content["datetime"] + "";
                            // Trade buttons stay disabled when the user may not trade. Otherwise
                            // they are enabled only when IsBuy is exactly "TRUE", a case-sensitive
                            // match.
                            if (!UserInfoProvider.User.AllowTrade)
                            {
                                tbBuy.IsEnabled = false;
                                tbSell.IsEnabled = false;
                            }
                            else
                            {
                                if (result.Content["IsBuy"] + "" == "TRUE")
                                {
                                    tbBuy.IsEnabled = true;
                                    tbSell.IsEnabled = true;
                                }
                                else
                                {
                                    tbBuy.IsEnabled = false;
                                    tbSell.IsEnabled = false;
                                }
                            }
                        }));
                }
                catch (Exception ex)
                {
                }
                // An empty or missing bar array ends the poll after the quote update, leaving the
                // chart untouched.
                JArray array = result.Content["content"] as JArray;
                if (array == null || array.Count < 1)
                    return;
                // An empty cache means a full load: every returned element is stored and the whole
                // chart is redrawn.
                if (dataList.Count < 1)
                {
                    foreach (JToken item in array)
                    {
                        StockModel model = new StockModel()
                        {
                            OpenTimeDT = Convert.ToDateTime(item["datetime"] + ""),
                            Open = Converter.ToDouble(item["open"] + "", 0),
                            High = Converter.ToDouble(item["high"] + "", 0),
                            Low = Converter.ToDouble(item["low"] + "", 0),
                            Close = Converter.ToDouble(item["close"] + "", 0),
                            Volume = Converter.ToDouble(item["volume"] + "", 0),
                            LastClose = Converter.ToDouble(item["previousclose"] + "", 0),
                            Code = productCode,
                        };
                        // OpenTime is the open time written as yyyyMMddHHmmss digits and read as a
                        // number, so a bar at 14:37:00 ends in 143700.
                        model.OpenTime = Convert.ToDouble(model.OpenTimeDT.ToString("yyyyMMddHHmmss"));
                        dataList.Add(model);
                    }
                    if (dataList != null)
                    {
                        try
                        {
                            // Calls the parameterless UpdateData, which also makes the host
                            // visible again.
                            this.Dispatcher.Invoke(delDraw);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Incremental load: every element but the last is appended as a finished bar,
                    // except the re-sent last cached bar, which replaces it.
                    // The last is treated as the forming bar; it is sent to the chart through
                    // Modify but is not added to the cache.
                    StockModel lastModel = null;
                    // At least two elements are needed, because the last one is always kept apart
                    // as the forming bar.
                    if (array.Count > 1)
                    {
                        for (int i = 0; i < array.Count - 1; i++)
                        {
                            JToken item = array[i];
                            lastModel = new StockModel()
                            {
                                OpenTimeDT = Convert.ToDateTime(item["datetime"] + ""),
                                Open = Converter.ToDouble(item["open"] + "", 0),
                                High = Converter.ToDouble(item["high"] + "", 0),
                                Low = Converter.ToDouble(item["low"] + "", 0),
                                Close = Converter.ToDouble(item["close"] + "", 0),
                                Volume = Converter.ToDouble(item["volume"] + "", 0),
                                LastClose = Converter.ToDouble(item["previousclose"] + "", 0),
                                Code = productCode,
                            };
                            lastModel.OpenTime = Convert.ToDouble(lastModel.OpenTimeDT.ToString("yyyyMMddHHmmss"));
                            // The bar of the minute asked for is the last cached one sent again: it
                            // replaces that bar instead of being appended.
                            if (lastModel.OpenTimeDT == dataList[dataList.Count - 1].OpenTimeDT)
                            {
                                dataList[dataList.Count - 1] = lastModel;
                                continue;
                            }
                            dataList.Add(lastModel);
                            // Counts only appended bars. With the cache ending at 10:05 and a
                            // reply of 10:05, 10:06 and 10:07, 10:05 replaces the cached bar,
                            // 10:06 is appended (dataCount 1), and 10:07 goes to Modify.
                            dataCount++;
                        }
                        // The chart is touched only when something was appended; a reply that only
                        // replaced the last bar calls nothing here.
                        if (dataCount > 0)
                        {
                            try
                            {
                                this.Dispatcher.Invoke(delAddOne);
                            }
                            catch
                            {
                            }
                        }
                    }
                    
                    JToken lastBar = array[array.Count - 1];
                    lastModel = new StockModel()
                    {
                        OpenTimeDT = Convert.ToDateTime(lastBar["datetime"] + ""),
                        Open = Converter.ToDouble(lastBar["open"] + "", 0),
                        High = Converter.ToDouble(lastBar["high"] + "", 0),
                        Low = Converter.ToDouble(lastBar["low"] + "", 0),
                        Close = Converter.ToDouble(lastBar["close"] + "", 0),
                        Volume = Converter.ToDouble(lastBar["volume"] + "", 0),
                        LastClose = Converter.ToDouble(lastBar["previousclose"] + "", 0),
                        Code = productCode,
                    };
                    lastModel.OpenTime = Convert.ToDouble(lastModel.OpenTimeDT.ToString("yyyyMMddHHmmss"));

                    try
                    {
                        // The forming bar is passed as the delegate argument; Invoke runs Modify
                        // on the UI thread before the worker continues.
                        this.Dispatcher.Invoke(delModify, lastModel);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        UpdateChartHandler delDraw;
        UpdateChartHandler delAddOne;
        ModifyLastOneHandler delModify;
        /// <summary>
        /// Pushes the bars appended in this poll to the chart, starting at the first appended
        /// index.
        /// </summary>
        private void AddOne()
        {
            // With 102 cached bars and dataCount 2, the loop covers indexes 100 and 101. The first
            // uses false as the third AddOne argument and the rest use true.
            int index = dataList.Count - dataCount;
            for (; index < dataList.Count; index++)
            {
                if (index == dataList.Count - dataCount)
                {
                    tStock1.AddOne("date", dataList[index].OpenTime, false, false);
                    tStock1.AddOne("open", dataList[index].Open,false, false);
                    tStock1.AddOne("high", dataList[index].High, false, false);
                    tStock1.AddOne("low", dataList[index].Low, false, false);
                    tStock1.AddOne("close", dataList[index].Close, false, false);
                }
                else
                {
                    tStock1.AddOne("date", dataList[index].OpenTime, true, false);
                    tStock1.AddOne("open", dataList[index].Open, true, false);
                    tStock1.AddOne("high", dataList[index].High, true, false);
                    tStock1.AddOne("low", dataList[index].Low, true, false);
                    tStock1.AddOne("close", dataList[index].Close, true, false);
                }
            }
            // Afterwards the last cached bar is pushed once more, this time with time, amount and
            // vol included.
            StockModel model = dataList[dataList.Count - 1];
            tStock1.AddOne("date", model.OpenTime, true, false);
            tStock1.AddOne("time", model.OpenTime, true, false);
            tStock1.AddOne("open", model.Open, true, false);
            tStock1.AddOne("high", model.High, true, false);
            tStock1.AddOne("low", model.Low, true, false);
            tStock1.AddOne("amount", model.Amount, true, false);
            tStock1.AddOne("vol", model.Volume, true, false);
            tStock1.AddOne("close", model.Close, true, false);
        }

        /// <summary>
        /// Sends the forming bar to the chart; it is never stored in dataList.
        /// </summary>
        private void Modify(StockModel model)
        {
            if (tStock1 == null || tStock1.IsDisposed) return;
            // LeftBar of the first pane is read before the values are pushed, so the shift below
            // starts from the pre-update position.
            int left = tStock1.GS[0].LeftBar;
            tStock1.AddOne("date", model.OpenTime, false, false);
            tStock1.AddOne("open", model.Open, false, false);
            tStock1.AddOne("high", model.High, false, false);
            tStock1.AddOne("low", model.Low, false, false);
            // Only the final close call passes true as the last argument.
            tStock1.AddOne("close", model.Close, false, true);
            // Only when the chart is scrolled (LeftBar above 0) is every non-null pane moved right
            // by the bars appended this poll; for example, LeftBar 40 with dataCount 2 becomes 42.
            if (left > 0)
            {
                for (int m = 0; m < tStock1.GS.Length; m++)
                {
                    if (tStock1.GS[m] != null)
                    {
                        tStock1.GS[m].LeftBar = left + dataCount;
                    }
                }
            }
        }

        /// <summary>
        /// Full redraw from the page's own dataList; delDraw calls it after a first load.
        /// </summary>
        private void UpdateData()
        {
            if (tStock1 == null || tStock1.IsDisposed) return;
            if (dataList.Count < 1) return;
            if (host.Visibility != System.Windows.Visibility.Visible)
                host.Visibility = System.Windows.Visibility.Visible;


            // The arrays are one longer than the list, and the extra slot holds a copy of the last
            // bar. Three bars give arrays of length 4, with index 3 repeating index 2.
            int arrayLen = dataList.Count + 1;
            double[] date = new double[arrayLen];
            double[] open = new double[arrayLen];
            double[] high = new double[arrayLen];
            double[] low = new double[arrayLen];
            double[] close = new double[arrayLen];
            for (int i = 0; i < arrayLen - 1; i++)
            {
                date[i] = dataList[i].OpenTime;
                open[i] = dataList[i].Open;
                high[i] = dataList[i].High;
                low[i] = dataList[i].Low;
                close[i] = dataList[i].Close;
            }
            StockModel model = dataList[dataList.Count - 1].Clone();
            date[arrayLen - 1] = model.OpenTime;
            open[arrayLen - 1] = model.Open;
            high[arrayLen - 1] = model.High;
            low[arrayLen - 1] = model.Low;
            close[arrayLen - 1] = model.Close;

            // The chart is cleared before the series are reloaded. Only the close series passes
            // true, and SetLeftBar runs last.
            tStock1.K_cleardataAll();
            tStock1.AddAll("date", date, arrayLen, false);
            tStock1.AddAll("open", open, arrayLen,false);
            tStock1.AddAll("high", high, arrayLen, false);
            tStock1.AddAll("low", low, arrayLen, false);
            tStock1.AddAll("close", close, arrayLen, true);
            tStock1.SetLeftBar();
        }

        /// <summary>
        /// Same rebuild as above, but from the list passed in and without changing host visibility.
        /// The constructors and the Interval setter use it to show cached bars.
        /// </summary>
        private void UpdateData(List<StockModel> dataList)
        {
            // A null or empty list leaves the current chart as it is.
            if (tStock1 == null || tStock1.IsDisposed || dataList == null) return;
            if (dataList.Count < 1) return;
            
            int arrayLen = dataList.Count + 1;
            double[] date = new double[arrayLen];
            double[] open = new double[arrayLen];
            double[] high = new double[arrayLen];
            double[] low = new double[arrayLen];
            double[] close = new double[arrayLen];
            for (int i = 0; i <= dataList.Count - 1; i++)
            {
                date[i] = dataList[i].OpenTime;
                open[i] = dataList[i].Open;
                high[i] = dataList[i].High;
                low[i] = dataList[i].Low;
                close[i] = dataList[i].Close;
            }
            StockModel model = dataList[dataList.Count - 1].Clone();
            date[arrayLen - 1] = model.OpenTime;
            open[arrayLen - 1] = model.Open;
            high[arrayLen - 1] = model.High;
            low[arrayLen - 1] = model.Low;
            close[arrayLen - 1] = model.Close;

            tStock1.K_cleardataAll();
            tStock1.AddAll("date", date, arrayLen, false);
            tStock1.AddAll("open", open, arrayLen, false);
            tStock1.AddAll("high", high, arrayLen, false);
            tStock1.AddAll("low", low, arrayLen, false);
            tStock1.AddAll("close", close, arrayLen, true);
            tStock1.SetLeftBar();
        }

        /// <summary>
        /// Forwards the click to subscribers, if any.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (SizingButtonClicked != null)
                SizingButtonClicked(sender, e);
        }

        /// <summary>
        /// Forwards the click to subscribers, if any.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            if (CloseButtonClicked != null)
                CloseButtonClicked(sender, e);
        }

        /// <summary>
        /// Only requests cancellation; the worker stops at its next loop check. Removing the page
        /// from stockList frees a slot under Config.MaxChartCount, but the tab itself is not
        /// touched here.
        /// </summary>
        public void CloseThread()
        {
            if (worker != null)
            {
                worker.CancelAsync();
            }
            stockList.Remove(this);
        }

        #region 走势图快捷键切换周期
        
        /// <summary>
        /// Values 0 to 27 inclusive are passed to the chart's Draw; any other value is ignored.
        /// </summary>
        public void Draw(int t1)
        {
            if (t1 < 0 || t1 > 27) return;
            
            tStock1.Draw(t1);
        }
        #endregion

        /// <summary>
        /// Opens a modal order dialog owned by the main window. tbBuy passes 0 and tbSell passes 1
        /// as the second argument.
        /// </summary>
        private void order_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CreateOrder order = null;
            if (sender == tbBuy)
            {
                // int.Parse throws if productID is not an integer string.
                order = new CreateOrder(0, 0, int.Parse(productID), 0);
            }
            else if (sender == tbSell)
            {
                order = new CreateOrder(0, 1, int.Parse(productID), 0);
            }
            if (order != null)
            {
                order.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                order.Owner = Application.Current.MainWindow;
                order.ShowDialog();
            }
        }

        public void HideGraphic()
        {
            // Hides only graphicHost; polling and the quote labels keep updating.
            graphicHost.Visibility = System.Windows.Visibility.Hidden;
        }
        public void ShowGraphic()
        {
            // Reverses HideGraphic.
            graphicHost.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Exposes the chart control itself, so callers can change it outside this page's update
        /// path.
        /// </summary>
        public CStock.TStock StockChart
        {
            get
            {
                return tStock1;
            }
        }
        /// <summary>
        /// Shared by all pages; it holds only pages built with the three-argument constructor.
        /// </summary>
        static List<StockPage> stockList = new List<StockPage>();
        public static List<StockPage> StockList
        {
            get
            {
                return StockPage.stockList;
            }
        }
        /// <summary>
        /// Opens a chart tab for a product, or focuses the tab already open for it.
        /// </summary>
        public static void AddStock(string productName, int productId, string productCode)
        {
            if (UIElements.StockPanel == null) return;
            // The cap counts registered pages, whether or not their tabs are still on the panel.
            if (StockList.Count >= Config.MaxChartCount)
            {
                PopupManager.ShowDialog("当前图表数已达到最大数目：" + Config.MaxChartCount + "个", PopupStyle.Information, "提示");
                return;
            }
            foreach (StockPage item in StockList)
            {
                if (item == null)
                    continue;
                // A duplicate is matched by product id. The existing tab is selected if it is
                // found on the panel, and no new page is created in either case.
                if (item.ProductID == productId)
                {
                    StockPage stockPage = null;
                    foreach (TabItem tab in UIElements.StockPanel.Items)
                    {
                        stockPage = tab.Content as StockPage;
                        if (stockPage != null && stockPage.ProductID == productId)
                        {
                            UIElements.StockPanel.SelectedItem = tab;
                            break;
                        }
                    }
                    return;
                }
            }
            // The int id becomes a string here; ProductID turns it back into an int.
            StockPage page = new StockPage(productName, productId + "", productCode);
            page.SizingButtonClicked += UIElements.SizingButtonClicked;
            page.CloseButtonClicked += UIElements.CloseButtonClicked;
            TabItem tabItem = new TabItem();
            tabItem.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            tabItem.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            tabItem.Padding = new System.Windows.Thickness(0, 0, 0, 0);
            tabItem.Margin = new System.Windows.Thickness(0, 0, 0, 0);
            // The header matches the default "01MINUTE" interval each new page starts with.
            tabItem.Header = productName + "-1分钟";
            tabItem.Content = page;
            UIElements.StockPanel.Items.Add(tabItem);
            UIElements.StockPanel.SelectedItem = tabItem;
        }
        /// <summary>
        /// Asks the server for a product configuration and opens one tab from the returned
        /// ProductName, ID and ProductCode.
        /// </summary>
        public static void AddStock()
        {
            NameValueCollection paras = new NameValueCollection();
            paras.Add("RequestType", "getproductconfig");
            HttpHelper.DownloadStringAsync(paras, new DownloadStringCompletedEventHandler(delegate(object sender, DownloadStringCompletedEventArgs e)
            {
                // Transport errors end the callback quietly; no tab is created.
                if (HttpHelper.ExceptionOccur(e)) return;                
                JsonResult result = JsonHelper.DeserializeResult(e.Result);
                if (result != null && result.Success == "true")
                {
                    JToken jt = result.Content;
                    if (jt == null) return;
                    // Unlike the overload above, this path does not check StockList for the limit
                    // or for duplicates before creating the page.
                    StockPage page = new StockPage(jt["ProductName"] + "", jt["ID"] + "", jt["ProductCode"] + "");
                    page.SizingButtonClicked += UIElements.SizingButtonClicked;
                    page.CloseButtonClicked += UIElements.CloseButtonClicked;
                    TabItem tabItem = new TabItem();
                    tabItem.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    tabItem.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    tabItem.Padding = new System.Windows.Thickness(0, 0, 0, 0);
                    tabItem.Margin = new System.Windows.Thickness(0, 0, 0, 0);
                    tabItem.Header = page.productName + "-1分钟";
                    tabItem.Content = page;
                    UIElements.StockPanel.Items.Add(tabItem);
                    UIElements.StockPanel.SelectedItem = tabItem;
                }
            }));
        }

        /// <summary>
        /// Set from the "datetime" field on each successful quote update in GetData.
        /// </summary>
        string currentTime = "";
    }
}
