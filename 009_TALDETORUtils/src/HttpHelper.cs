/*
 * Sends GET requests with the user's token to the current service URL and keeps a failure counter
 * that drives failover between servers. Each request builds its query from a NameValueCollection,
 * resets HeartBeat to 0 on success and increments it on failure; ExceptionOccur does the same for
 * asynchronous string callbacks. Once HeartBeat reaches 10, the setter probes the servers loaded
 * from the local SQLite ServerList table and switches Url to the first that answers.
 * RemoteServerReConnect fires whenever HeartBeat is set to 0, and RemoteServerDisConnect when such
 * a probe finds no reachable server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Net.NetworkInformation;
using TALDETOR.DataModels;
using System.Data.SQLite;
using System.Data;
using System.Collections.Specialized;
namespace TALDETOR.Utils
{
    public static class HttpHelper
    {
        /// <summary>
        /// Base URL ending in "Service/Index?", to which BuildParams appends "&amp;key=value"
        /// pairs.
        /// </summary>
        private static string link="";

        public static string IpAddr = "";

        private static List<ServerInfo> serverList = null;

        /// <summary>
        /// Loads from SQLite on first read; if the query returns null or no rows, the field stays
        /// null and the next read queries again.
        /// </summary>
        public static List<ServerInfo> ServerList
        {
            get
            {
                if (serverList == null)
                {
                    GetServerList();
                }
                return serverList;
            }
            set
            {
                serverList = value;
            }
        }

        /// <summary>
        /// Replaces the cached list only when rows exist; a Port or ID that does not parse becomes
        /// 0.
        /// </summary>
        public static void GetServerList()
        {
            string sql = "select * from ServerList;";
            DataTable dt = SQLiteHelper.GetTable(sql, null);
            if (dt != null && dt.Rows.Count > 0)
            {
                serverList = new List<ServerInfo>();
                foreach (DataRow row in dt.Rows)
                {
                    ServerInfo info = new ServerInfo();
                    info.Name = row["Name"] + "";
                    info.IP = row["IP"] + "";
                    info.Port = Converter.ToInt(row["Port"], 0);
                    info.ID = Converter.ToInt(row["ID"], 0);
                    serverList.Add(info);
                }
                dt.Dispose();
            }
        }

        /// <summary>
        /// 返回数据时无网络连接事件
        /// </summary>
        public static event RemoteServerConnectHandler RemoteServerDisConnect;

        /// <summary>
        /// 返回数据时重新连接事件
        /// </summary>
        public static event RemoteServerConnectHandler RemoteServerReConnect;

        public static string Url
        {
            get
            {
                return link;
            }
            set
            {
                link = value;
            }
        }

        /// <summary>
        /// Sets the base URL for every later request and records the host in IpAddr.
        /// </summary>
        public static void SetUrl(string IP,int Port)
        {
            link = string.Format("http://{0}:{1}/Service/Index?", IP, Port);
            IpAddr = IP;
        }

        /// <summary>
        /// Count of consecutive failed requests; any success sets it back to 0.
        /// </summary>
        private static int heartBeat = 0;
        public static int HeartBeat
        {
            get
            {
                return heartBeat;
            }
            set
            {
                heartBeat = value;
                // Fires on every assignment of 0, so subscribers hear it after each successful
                // request, not only after an outage.
                if (heartBeat == 0 && RemoteServerReConnect != null)
                {
                    RemoteServerReConnect();
                }
                // From the tenth failure on, every further failure repeats the probe of the whole
                // server list.
                if (heartBeat >= 10)
                {
                    if (serverList != null)
                    {
                        foreach (var item in serverList)
                        {
                            //正常
                            if (TestNetwork(item.IP, item.Port))
                            {
                                SetUrl( item.IP, item.Port);
                                // Assigning through the property resets the count and raises
                                // RemoteServerReConnect before the loop stops.
                                HeartBeat = 0;
                                break;
                            }
                        }
                    }
                    // Not fired when a server above was reachable and HeartBeat went back to 0.
                    if (heartBeat != 0 && RemoteServerDisConnect != null)
                        RemoteServerDisConnect();
                }
            }
        }

        #region 采用同步的方法获取数据
        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="collection">请求参数</param>
        /// <returns>请求结果</returns>
        public static byte[] DownloadData(NameValueCollection collection)
        {
            try
            {
                // The caller's collection is changed: a Token entry is added to it, so reusing one
                // without clearing it would join the token twice under one key.
                if (collection == null)
                    collection = new NameValueCollection();
                collection.Add("Token", UserInfoProvider.User.Token);
                using (WebClientEx client = new WebClientEx())
                {
                    
                    client.Encoding = Encoding.UTF8;
                    // Url plus BuildParams gives, for example,
                    // ".../Service/Index?&RequestType=getproducts&Token=...".
                    var data = client.DownloadData(Url + BuildParams(collection));
                    HeartBeat = 0;
                    return data;
                }
            }
            catch
            {
                // Any exception, whether a network or a server error, counts as a missed
                // heartbeat, and the caller gets null.
                HeartBeat++;
                return null;
            }
        }
        #endregion

        #region 采用异步的方式获取数据
        /// <summary>
        /// 异步获取数据
        /// </summary>
        /// <param name="collection">请求参数</param>
        /// <param name="callBack">服务器请求响应</param>
        public static void DownloadDataAsync(NameValueCollection collection,DownloadDataCompletedEventHandler callBack)
        {
            if (collection == null)
                collection = new NameValueCollection();
            collection.Add("Token", UserInfoProvider.User.Token);
            using (WebClientEx client = new WebClientEx())
            {
                client.Encoding = Encoding.UTF8;
                if (callBack != null)
                    client.DownloadDataCompleted += callBack;
                // HeartBeat is not touched here; the outcome reaches the caller only through
                // callBack.
                client.DownloadDataAsync(new Uri(Url + BuildParams(collection)));
            }
        }

        /// <summary>
        /// 构造请求参数
        /// </summary>
        /// <param name="collection">请求参数集合</param>
        /// <returns>请求参数字符串</returns>
        private static string BuildParams(NameValueCollection collection)
        {
            // Values are URL-encoded but keys are not; an empty or null collection gives an empty
            // string, leaving Url unchanged.
            if (collection == null || collection.Count < 1)
                return "";
            StringBuilder query = new StringBuilder();
            foreach (string key in collection.AllKeys)
            {
                query.AppendFormat("&{0}={1}", key, HttpUtility.UrlEncode(collection[key]));
            }
            return query.ToString();
        }
        #endregion

        #region 采用同步的方法获取数据
        /// <summary>
        /// 请求数据
        /// </summary>
        /// <param name="collection">请求参数</param>
        /// <returns>请求结果</returns>
        public static string DownloadString(NameValueCollection collection)
        {
            try
            {
                if (collection == null)
                    collection = new NameValueCollection();
                collection.Add("Token", UserInfoProvider.User.Token);
                using (WebClientEx client = new WebClientEx())
                {
                    
                    client.Encoding = Encoding.UTF8;
                    // Same flow as DownloadData, but failure returns an empty string rather than
                    // null, which JsonHelper.DeserializeResult treats as no result.
                    var text = client.DownloadString(Url + BuildParams(collection));
                    HeartBeat = 0;
                    return text;
                }
            }
            catch
            {
                HeartBeat++;
                return "";
            }
        }
        #endregion

        #region 采用异步的方式获取数据
        /// <summary>
        /// 异步获取数据
        /// </summary>
        /// <param name="collection">请求参数</param>
        /// <param name="callBack">服务器请求响应</param>
        public static void DownloadStringAsync(NameValueCollection collection, DownloadStringCompletedEventHandler callBack)
        {
            if (collection == null)
                collection = new NameValueCollection();
            collection.Add("Token", UserInfoProvider.User.Token);
            using (WebClientEx client = new WebClientEx())
            {
                client.Encoding = Encoding.UTF8;
                if (callBack != null)
                    client.DownloadStringCompleted += callBack;
                // String callbacks can pass their event args to ExceptionOccur to update
                // HeartBeat.
                client.DownloadStringAsync(new Uri(Url + BuildParams(collection)));
            }
        }
        #endregion

        /// <summary>
        /// 请求服务器时发生异常并处理
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool ExceptionOccur(DownloadStringCompletedEventArgs e)
        {
            // Only an error with a non-empty message counts as a failure; otherwise the count is
            // reset, which also raises RemoteServerReConnect.
            if (e.Error != null && !string.IsNullOrEmpty(e.Error.Message))
            {
                HeartBeat ++;
                return true;
            }
            else
            {
                HeartBeat = 0;
                return false;
            }
        }

        /// <summary>
        /// 检测网络状态
        /// </summary>
        /// <returns></returns>
        public static bool TestNetwork(string ip,int port)
        {
            try
            {
                // Sends the testping request straight to the given host and port, bypassing Url
                // and the token, with a three-second timeout.
                HttpWebRequest myHttpWebReq = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}:{1}/Service/Index?RequestType=testping",ip,port));

                myHttpWebReq.Timeout = 3000;

                // GetResponse throws on error status codes and timeouts, so those reach the catch
                // and return false.
                HttpWebResponse myHttpWebResp = (HttpWebResponse)myHttpWebReq.GetResponse();

                bool isConnected = myHttpWebResp.StatusCode == HttpStatusCode.OK;
                myHttpWebResp.Close();

                return isConnected;
            }
            catch
            {
                return false;
            }
        }
    }
}
