/*
 * Starts a local TradingServer per test and points the client's static HttpHelper at it. Ask
 * builds a NameValueCollection from name/value pairs, sends it with HttpHelper.DownloadString and
 * parses the reply with JsonHelper. Tests that need a session call Login first, which stores the
 * returned token on UserInfoProvider.User. xUnit makes a new instance for each test, so the
 * constructor and Dispose bracket each one. HttpHelper and UserInfoProvider are static and shared
 * across tests, which is why the constructor resets both.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using Xunit;

namespace TALDETOR.Tests
{
    // The client's own request code (HttpHelper, JsonHelper, UserInfoProvider) against the stand-in server.
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The seed file beside the test binary supplies the accounts, products and balances the
        /// asserts expect, such as the demo account's 100000.
        /// </summary>
        private readonly TradingServer.Server server = new TradingServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));

        public ServerTests()
        {
            // Starts on port 0 and reads the real port back from server.Port.
            server.Start(0);
            HttpHelper.SetUrl("127.0.0.1", server.Port);
            // Resets the token so a login from an earlier test does not carry into this one.
            UserInfoProvider.User.Token = "";
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Reads the arguments two at a time as name then value, so ("RequestType", "login",
        /// "account", "demo") sends RequestType=login and account=demo. An odd count throws at
        /// pairs[i + 1].
        /// </summary>
        private static JsonResult Ask(params string[] pairs)
        {
            var paras = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
                paras.Add(pairs[i], pairs[i + 1]);
            return JsonHelper.DeserializeResult(HttpHelper.DownloadString(paras));
        }

        /// <summary>
        /// Asserting success here makes a failed login stop the test at this point rather than at a
        /// later, less clear assert.
        /// </summary>
        private static void Login(string password)
        {
            JsonResult result = Ask("RequestType", "login", "account", "demo", "password", password);
            Assert.Equal("true", result.Success);
            UserInfoProvider.User.Token = result.Token;
        }

        [Fact]
        public void LoginGivesATokenThatTheUserInfoPollIsAcceptedWith()
        {
            Assert.True(HttpHelper.TestNetwork("127.0.0.1", server.Port));
            // Without a token, the user-info request is refused.
            Assert.Equal("false", Ask("RequestType", "getuserinfo").Success);
            Assert.Equal("false", Ask("RequestType", "login", "account", "demo", "password", "wrong").Success);
            Login("demo123");
            // RiskColor is filled later than login returns, so the test waits up to 50 × 100 ms =
            // 5 s for it before checking.
            for (int i = 0; i < 50 && UserInfoProvider.User.RiskColor == null; i++)
                Thread.Sleep(100);
            Assert.Equal("Demo", UserInfoProvider.User.Name);
            Assert.Equal("Green", UserInfoProvider.User.RiskColor);
            Assert.Equal("true", Ask("RequestType", "logout").Success);
            Assert.Equal("false", Ask("RequestType", "getuserinfo").Success);

            // The tenth failure finds a reachable server in the list: that is a reconnect, not a loss.
            int reconnects = 0, disconnects = 0;
            // The handlers are removed before the asserts, so the counts must already be set when
            // the HeartBeat setter returns. ServerList is assigned first so that the reconnect
            // search has this server to find. Removing the handlers keeps the static events from
            // holding these closures into later tests.
            RemoteServerConnectHandler up = () => reconnects++, down = () => disconnects++;
            HttpHelper.RemoteServerReConnect += up;
            HttpHelper.RemoteServerDisConnect += down;
            HttpHelper.ServerList = new List<ServerInfo> { new ServerInfo { IP = "127.0.0.1", Port = server.Port } };
            HttpHelper.HeartBeat = 10;
            HttpHelper.RemoteServerReConnect -= up;
            HttpHelper.RemoteServerDisConnect -= down;
            Assert.True(reconnects > 0);
            Assert.Equal(0, disconnects);
        }

        [Fact]
        public void TheUpdaterGetsTheVersionAndTheZipAtTheUrlsMainPageBuilds()
        {
            var svr = new TALDETOR.DataModels.ServerInfo { IP = "127.0.0.1", Port = server.Port };
            using (var client = new WebClient())
            {
                // Uses a plain WebClient rather than HttpHelper, building the same Version URL;
                // the interpolation turns the JToken into its text.
                JObject jr = JObject.Parse(client.DownloadString(string.Format("http://{0}:{1}/Service/Index?RequestType=Version", svr.IP, svr.Port)));
                Assert.Equal("1.0", $"{jr["content"]["Version2"]}");
                // Only the first archive entry is checked, which shows the download is a readable
                // zip.
                byte[] zip = client.DownloadData(string.Format("http://{0}:{1}/Update/Update_TALDETOR.zip", svr.IP, svr.Port));
                using (var s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new MemoryStream(zip)))
                    Assert.Equal("readme.txt", s.GetNextEntry().Name);
            }
        }

        [Fact]
        public void TheFundsPageShowsTheBalanceOfTheAccountGivenOnIt()
        {
            // UTF-8 decoding keeps the page text intact for the Contains checks.
            using (var client = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                string url = "http://127.0.0.1:" + server.Port + "/Index/Login";
                Assert.Contains("<form", client.DownloadString(url));
                Assert.Contains("50000", client.DownloadString(url + "?account=real&password=real123"));
                // The wrong-password case shows that 50000 is the account's balance, not fixed
                // page text.
                Assert.DoesNotContain("50000", client.DownloadString(url + "?account=real&password=wrong"));
            }
        }

        [Fact]
        public void ModifyPwdChangesThePasswordThatTheNextLoginNeeds()
        {
            Login("demo123");
            // The new password holds # and &, which must come through the request encoding intact
            // for the later login with it to succeed. A refused change leaves demo123 in force for
            // the next call.
            Assert.Equal("false", Ask("RequestType", "modifypwd", "oldpwd", "wrong", "newpwd", "n#w&456").Success);
            Assert.Equal("true", Ask("RequestType", "modifypwd", "oldpwd", "demo123", "newpwd", "n#w&456").Success);
            Assert.Equal("false", Ask("RequestType", "login", "account", "demo", "password", "demo123").Success);
            Login("n#w&456");
        }

        [Fact]
        public void AnOrderOpensThenClosesIntoTheHistoryAndTheBalance()
        {
            Login("demo123");
            // Picks the XAUUSD product; its Buy price must carry a decimal point, since it is sent
            // back as the open price.
            JToken gold = Ask("RequestType", "getproducts").Content["content"].First(p => p["ProductCode"] + "" == "XAUUSD");
            Assert.Contains(".", gold["Buy"] + "");
            // A request with no openprice and 1000 lots must be refused. One lot at the Buy price
            // opens a market order, which orderinfo type 1 lists. The third request (deal false,
            // ordertype 0, EntrustType 0) becomes a pending entrust, listed by type 2.
            Assert.Equal("false", Ask("RequestType", "createorder", "pid", "1", "deal", "true", "ordercount", "1000", "ordertype", "1").Success);
            Assert.Equal("true", Ask("RequestType", "createorder", "pid", "1", "deal", "true", "ordercount", "1", "openprice", gold["Buy"] + "", "ordertype", "1").Success);
            Assert.Equal("true", Ask("RequestType", "createorder", "pid", "1", "deal", "false", "ordercount", "1", "openprice", "9999", "ordertype", "0", "EntrustType", "0").Success);

            // Single asserts exactly one open order and one pending order.
            JToken open = Ask("RequestType", "orderinfo", "orderType", "1").Content["content"].Single();
            JToken pending = Ask("RequestType", "orderinfo", "orderType", "2").Content["content"].Single();
            Assert.Equal("true", Ask("RequestType", "DelOrder", "OrderId", pending["OrderID"] + "").Success);
            Assert.Empty(Ask("RequestType", "orderinfo", "orderType", "2").Content["content"]);

            // Closing at the order's LastClose moves it from the open list into history (type 3),
            // keeping its OrderNum.
            Assert.Equal("true", Ask("RequestType", "closeorder", "OrderId", open["OrderID"] + "", "ClosePrice", open["LastClose"] + "").Success);
            Assert.Empty(Ask("RequestType", "orderinfo", "orderType", "1").Content["content"]);
            JToken closed = Ask("RequestType", "orderinfo", "orderType", "3").Content["content"].Single();
            Assert.Equal(open["OrderNum"] + "", closed["OrderNum"] + "");
            decimal balance = Converter.ToDecimal(Ask("RequestType", "getuserinfo").Content["AccountMoney"] + "", 0);
            // The balance must equal the seed's 100000 plus the closed order's NetProfit; for
            // example, a NetProfit of -12.5 gives 99987.5.
            Assert.Equal(100000m + Converter.ToDecimal(closed["NetProfit"] + "", 0), balance);
        }

        [Fact]
        public void AnEntrustEditTakesEveryFieldAndOrderListsPage()
        {
            Login("demo123");
            for (int i = 0; i < 3; i++)
                Ask("RequestType", "createorder", "pid", "1", "deal", "true", "ordercount", "1", "openprice", "1", "ordertype", "0", "EntrustType", "0");
            // Three pending orders with pagesize 2: page 2 holds only the third, while allnum
            // still counts all three.
            JToken page = Ask("RequestType", "orderinfo", "orderType", "2", "pagesize", "2", "pagenum", "2").Content;
            Assert.Equal(3, (int)page["allnum"]);
            JToken order = page["content"].Single();
            // The edit resends every field and flips Deal and the count; the edited order is then
            // found by its ID, not by its position.
            Assert.Equal("true", Ask("RequestType", "editorder", "OrderId", order["OrderID"] + "", "pid", "1", "deal", "false", "ordercount", "2", "openprice", "9999", "EntrustType", "0").Success);
            JToken edited = Ask("RequestType", "orderinfo", "orderType", "2").Content["content"].Single(o => o["OrderID"] + "" == order["OrderID"] + "");
            Assert.Equal("false", edited["Deal"] + "");
            Assert.Equal(2m, (decimal)edited["OrderCount"]);
        }

        [Fact]
        public void NewsAndChartBarsComeFromTheServer()
        {
            Login("demo123");
            JToken news = Ask("RequestType", "getnewsbytype", "typeid", "1").Content.First();
            Assert.NotEmpty(Ask("RequestType", "getnewsinfobyid", "id", news["ID"] + "").Content["Info"] + "");
            JToken chart = Ask("RequestType", "getdatalist", "id", "1", "product", "XAUUSD", "interval", "01HOUR").Content;
            JArray bars = (JArray)chart["content"];
            // Bars for 01HOUR must be exactly one hour apart.
            Assert.Equal(TimeSpan.FromHours(1), DateTime.Parse(bars[2]["datetime"] + "") - DateTime.Parse(bars[1]["datetime"] + ""));
            // As StockPage polls: lastdate is the last cached bar, which comes back with every bar after it.
            string held = DateTime.Parse(bars[bars.Count - 2]["datetime"] + "").ToString("yyyyMMddHHmm00");
            JArray since = (JArray)Ask("RequestType", "getdatalist", "id", "1", "interval", "01HOUR", "lastdate", held).Content["content"];
            Assert.Equal(new[] { bars[bars.Count - 2]["datetime"] + "", bars.Last["datetime"] + "" }, since.Select(b => b["datetime"] + ""));
        }
    }
}
