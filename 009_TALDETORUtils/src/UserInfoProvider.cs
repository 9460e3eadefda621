/*
 * Keeps one shared UserInfo object updated with the account state polled from the server. The
 * static constructor starts a background worker on the first use of the class. That worker loops
 * forever: it requests the user info, copies the returned fields into User as strings and flags,
 * rates the account risk, then sleeps for Config.SleepInterval. User is written from the worker
 * thread, not through the WPF dispatcher.
 */
using System;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;
namespace TALDETOR.Utils
{
    public static class UserInfoProvider
    {
        public static event UserInfoChangedHandler UserInfoChanged;
        public static UserInfo User = new UserInfo();
        private static readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Reused and cleared on every poll; only the worker thread touches it.
        /// </summary>
        private static NameValueCollection paras = new NameValueCollection();
        /// <summary>
        /// 爆仓比例
        /// </summary>
        private static float rate = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        static UserInfoProvider()
        {
            worker.WorkerReportsProgress = false;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            if (!worker.IsBusy)  worker.RunWorkerAsync();
        }
        /// <summary>
        /// 用于被定时触发的回调函数
        /// </summary>
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // Cancellation is checked only between polls, so a pass that has started always
                // runs to the end of its sleep.
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                GetData();
                System.Threading.Thread.Sleep(Config.SleepInterval);
            }
        }
        /// <summary>
        /// 从远程获取用户信息
        /// </summary>
        private static void GetData()
        {
            paras.Clear();
            paras.Add("RequestType", "getuserinfo");
            string responseText = HttpHelper.DownloadString(paras);
            JsonResult jr = JsonHelper.DeserializeResult(responseText);
            // Success is compared as the literal string "true", so a failed or unparsable response
            // leaves User unchanged until the next poll.
            if (jr != null && jr.Success == "true")
            {
                JToken content = jr.Content;
                if (content != null)
                {
                    // Adding "" turns the JToken into a string, and a missing key gives an empty
                    // string instead of null.
                    User.Name = content["Name"] + "";
                    User.AccountMoney = content["AccountMoney"] + "";
                    User.AccountType = content["AccountType"] + "";
                    User.AccountNet = content["AccountNet"] + "";
                    User.MarginOccupied = content["MarginOccupied"] + "";
                    User.AvailableOccupied = content["AvailableOccupied"] + "";
                    User.LossWarnRate = content["LossWarnRate"] + "";
                    User.ProfitAndLoss = content["ProfitAndLoss"] + "";  
                    User.ProfitAndLossNet = content["ProfitAndLossNet"] + "";
                    User.OnlineOrder = content["OnlineOrder"] + "";
                    User.EntrustOrder = content["EntrustOrder"] + "";
                    User.EntrustDeadLine = content["EntrustDeadLine"] + "";
                    User.EntrustDeadLineDate = content["EntrustDeadLineDate"] + "";
                    // Parsed from the raw server value, before the percent sign is appended at the
                    // end of this method.
                    rate = Converter.ToFloat(User.LossWarnRate, 0);
                    User.AllowTrade = Converter.ToBoolean(content["isTrading"]+"", false);
                    User.AllowThunderTrade = Converter.ToBoolean(content["AllowFlashTrade"] + "", false);
                    User.AllowBulkWare = Converter.ToBoolean(content["AllowBulkWare"] + "", false);
                    User.Scale = Converter.ToInt(content["Scale"], 2);
                    User.MaxVolume = Converter.ToFloat(content["MaxVolume"], 20);
                    User.MinVolume = Converter.ToFloat(content["MinVolume"], 1);
                    // Three bands from the warn rate: at or above BalanceWarnRate (100 when
                    // absent) gives Green and the safe label, at or above LiquidationRate (70)
                    // gives Orange and the warning label, and anything lower gives Red and the
                    // danger label. For example, a rate of 85 with those thresholds fails 85 >=
                    // 100, passes 85 >= 70 and lands on Orange. RiskColor carries the colour name and
                    // RiskLevel the label.
                    if (rate >= Converter.ToFloat(content["BalanceWarnRate"] + "", 100))
                    {
                        User.RiskColor = "Green";
                        User.RiskLevel = "[安全]";
                    }
                    else if (rate >= Converter.ToFloat(content["LiquidationRate"] + "", 70))
                    {
                        User.RiskLevel = "[警示]";
                        User.RiskColor = "Orange";
                    }
                    else
                    {
                        User.RiskLevel = "[危险]";
                        User.RiskColor = "Red";
                    }
                    // For display only: a server value of 85 becomes "85%", and the next poll
                    // replaces it with the raw value again.
                    User.LossWarnRate = User.LossWarnRate + "%";
                }
            }
        }
    }
}
