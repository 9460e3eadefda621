/*
 * Stand-in for the trading server that the client talks to and that can't be had. It answers
 * http://127.0.0.1:PORT/Service/Index?RequestType=...&Token=... with the JSON envelope that
 * TALDETOR.Utils.JsonHelper reads (success, msg, token, content), keeps accounts, tokens, moving
 * prices and orders in memory (seeded from seed.json), and serves /Update/Update_TALDETOR.zip
 * zipped from the update folder beside it. It also stands in for the server's web funds pages: on
 * port 886 (and its own port) /Index/Login is a plain page that shows the balance of an account
 * given on it. Usage: TradingServer.exe [port] [seed.json].
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TradingServer
{
    public class Server
    {
        const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        class Account { public string Login, Password, Name, AccountType; public decimal BeginMoney, Money, Realized, Fees, Interest; public DateTime OpenTime = DateTime.Now, LastLogin; }
        class Bar { public DateTime Time; public decimal Open, High, Low, Close, Volume; }
        class Product
        {
            public int ID, Scale; public string Name, Code; public decimal Price, DayOpen, ContractNumber, Fixedly, ProfitSize, LossSize, EntrustSize, OccupyFunds, OpenDeposit, CloseDeposit, BuyInterest, SellInterest;
            public List<Bar> Bars = new List<Bar>();
            public decimal Point { get { return 1m / (decimal)Math.Pow(10, Scale); } }
            public decimal Bid { get { return Price; } }
            public decimal Ask { get { return Price + Fixedly * Point; } }
            public string Text(decimal v) { return v.ToString("F" + Scale, CultureInfo.InvariantCulture); }
        }
        class Order
        {
            public int ID; public Account Owner; public Product Product; public bool Buy, Pending; public string EntrustType = "0";
            public decimal Count, OpenPrice, Profit, Loss, ClosePrice; public DateTime OpenTime, CloseTime, Deadline;
            public decimal Dir { get { return Buy ? 1 : -1; } }
            public decimal CurrentClose { get { return Buy ? Product.Bid : Product.Ask; } }
            public decimal Pnl { get { return (CurrentClose - OpenPrice) * Dir * Count * Product.ContractNumber; } }
            public decimal Fee { get { return (Product.OpenDeposit + Product.CloseDeposit) * Count; } }
            public decimal InterestDue { get { return Math.Floor((decimal)(DateTime.Now - OpenTime).TotalDays) * (Buy ? Product.BuyInterest : Product.SellInterest) * Count; } }
        }

        readonly object sync = new object();
        readonly Random random = new Random();
        readonly string folder;
        readonly JObject seed;
        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        readonly List<Product> products = new List<Product>();
        readonly List<Order> orders = new List<Order>();
        readonly List<Order> history = new List<Order>();
        int nextOrderId = 1;
        HttpListener listener;
        Timer ticker;

        public int Port { get; private set; }

        public Server(string seedFile)
        {
            folder = Path.GetDirectoryName(Path.GetFullPath(seedFile));
            seed = JObject.Parse(File.ReadAllText(seedFile));
            foreach (var a in seed["Accounts"])
                accounts.Add(new Account { Login = (string)a["Account"], Password = (string)a["Password"], Name = (string)a["Name"], AccountType = (string)a["AccountType"], BeginMoney = (decimal)a["Money"], Money = (decimal)a["Money"] });
            foreach (var p in seed["Products"])
            {
                var product = p.ToObject<Product>();
                product.Name = (string)p["Name"]; product.Code = (string)p["Code"];
                SeedBars(product);
                products.Add(product);
            }
        }

        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json"));
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0, 886);
            Console.WriteLine("Trading server listening on http://127.0.0.1:{0}/Service/Index  (Ctrl+C stops it)", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port, int fundsPort = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            if (fundsPort > 0) listener.Prefixes.Add("http://127.0.0.1:" + fundsPort + "/");
            listener.Start();
            ticker = new Timer(s => Tick(), null, 1000, 1000);
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            ticker.Dispose();
            listener.Close();
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(s => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            byte[] body;
            string path = context.Request.Url.AbsolutePath;
            try
            {
                if (path.Equals("/Update/Update_TALDETOR.zip", StringComparison.OrdinalIgnoreCase))
                {
                    body = UpdateZip();
                    context.Response.ContentType = "application/zip";
                }
                else if (path.Equals("/Service/Index", StringComparison.OrdinalIgnoreCase))
                {
                    JObject answer;
                    lock (sync) answer = Answer(context.Request.QueryString);
                    body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                    context.Response.ContentType = "application/json; charset=utf-8";
                }
                else if (path.Equals("/Index/Login", StringComparison.OrdinalIgnoreCase))
                {
                    lock (sync) body = Encoding.UTF8.GetBytes(FundsPage(context.Request.QueryString));
                    context.Response.ContentType = "text/html; charset=utf-8";
                }
                else
                {
                    context.Response.StatusCode = 404;
                    body = new byte[0];
                }
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        byte[] UpdateZip()
        {
            var source = Path.Combine(folder, "update");
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                        using (var entry = zip.CreateEntry(file.Substring(source.Length + 1).Replace('\\', '/')).Open())
                        using (var input = File.OpenRead(file))
                            input.CopyTo(entry);
                return stream.ToArray();
            }
        }

        string FundsPage(NameValueCollection q)
        {
            string shown = "";
            if (q["account"] != null)
            {
                var found = FindAccount(q);
                shown = found == null ? "<p>账号或密码错误</p>" : string.Format("<p>{0}（{1}）账户余额：{2}</p>", WebUtility.HtmlEncode(found.Name), WebUtility.HtmlEncode(found.Login), Round(found.Money));
            }
            return "<html><head><meta charset=\"utf-8\"><title>出入金</title></head><body>" +
                "<p>这是测试用交易服务器（stubs/TradingServer）的资金页面替身：只显示账户余额，不办理出入金。</p>" +
                "<form method=\"get\" action=\"/Index/Login\">账号 <input name=\"account\"> 密码 <input name=\"password\" type=\"password\"> <input type=\"submit\" value=\"登录\"></form>" +
                shown + "</body></html>";
        }

        static JObject Result(bool success, string msg, JToken content = null, string token = "")
        {
            return new JObject { ["success"] = success ? "true" : "false", ["msg"] = msg, ["token"] = token, ["content"] = content };
        }

        JObject Answer(NameValueCollection q)
        {
            string type = q["RequestType"] + "";
            if (type == "Version") return Result(true, "", new JObject { ["Version2"] = (string)seed["Version"] });
            if (type == "testping") return Result(true, "");
            if (type == "login")
            {
                var found = FindAccount(q);
                if (found == null) return Result(false, "账号或密码错误");
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = found;
                found.LastLogin = DateTime.Now;
                return Result(true, "", new JObject { ["Account"] = found.Login, ["Name"] = found.Name, ["AccountType"] = found.AccountType }, token);
            }
            Account user;
            if (!tokens.TryGetValue(q["Token"] + "", out user)) return Result(false, "未登录或登录已失效");
            switch (type)
            {
                case "logout": tokens.Remove(q["Token"]); return Result(true, "");
                case "modifypwd":
                    if (q["oldpwd"] != user.Password) return Result(false, "原密码错误");
                    if (string.IsNullOrEmpty(q["newpwd"])) return Result(false, "新密码不能为空");
                    user.Password = q["newpwd"];
                    return Result(true, "密码修改成功");
                case "getuserinfo": return Result(true, "", UserInfo(user));
                case "getaccountinfo": return Result(true, "", AccountInfo(user));
                case "getproducts": return Result(true, "", new JObject { ["content"] = new JArray(products.Select(ProductQuote)) });
                case "getproductsinfo":
                case "getproductconfig":
                    var product = q["id"] == null && type == "getproductconfig" ? products.FirstOrDefault() : FindProduct(q["id"]);
                    if (product == null) return Result(false, "产品不存在");
                    return Result(true, "", type == "getproductconfig" ? new JObject { ["ID"] = product.ID, ["ProductName"] = product.Name, ["ProductCode"] = product.Code } : ProductDetail(product));
                case "getdatalist": return DataList(q);
                case "orderinfo": return OrderInfo(user, q);
                case "createorder": return CreateOrder(user, q);
                case "editorder": return EditOrder(user, q);
                case "closeorder":
                    var open = orders.FirstOrDefault(o => o.Owner == user && !o.Pending && o.ID + "" == q["OrderId"]);
                    if (open == null) return Result(false, "订单不存在");
                    Close(open);
                    return Result(true, "平仓成功");
                case "DelOrder":
                    if (orders.RemoveAll(o => o.Owner == user && o.Pending && o.ID + "" == q["OrderId"]) == 0) return Result(false, "订单不存在");
                    return Result(true, "删除成功");
                case "getnewsbytype": return Result(true, "", new JArray(seed["News"].Where(n => n["TypeID"] + "" == q["typeid"]).Select(n => new JObject { ["ID"] = n["ID"], ["Title"] = n["Title"], ["Date"] = n["Date"] })));
                case "getnewsinfobyid": return Item("News", q["id"], "Info");
                case "AnnounceList": return Result(true, "", new JArray(seed["Announcements"].Select(n => new JObject { ["ID"] = n["ID"], ["Title"] = n["Title"], ["Date"] = n["Date"] })));
                case "announce": return Item("Announcements", q["aid"], "MsgBody");
            }
            return Result(false, "未知请求 " + type);
        }

        JObject Item(string list, string id, string field)
        {
            var item = seed[list].FirstOrDefault(n => n["ID"] + "" == id);
            return item == null ? Result(false, "不存在") : Result(true, "", new JObject { [field] = item[field] });
        }

        Account FindAccount(NameValueCollection q)
        {
            return accounts.FirstOrDefault(a => a.Login == q["account"] && a.Password == q["password"]);
        }

        Product FindProduct(string id)
        {
            return products.FirstOrDefault(p => p.ID + "" == id);
        }

        JObject ProductQuote(Product p)
        {
            decimal change = p.Price - p.DayOpen;
            return new JObject
            {
                ["ProductID"] = p.ID, ["ProductName"] = p.Name, ["ProductCode"] = p.Code, ["ContractNumber"] = p.ContractNumber + "",
                ["ProfitSize"] = p.ProfitSize + "", ["LossSize"] = p.LossSize + "", ["EntrustSize"] = p.EntrustSize + "", ["Fixedly"] = p.Fixedly + "",
                ["Date"] = DateTime.Now.ToString(TimeFormat), ["IsBuy"] = "True", ["Scale"] = p.Scale + "",
                ["Sell"] = p.Text(p.Bid), ["Buy"] = p.Text(p.Ask), ["Price"] = p.Text(change),
                ["Gains"] = (change / p.DayOpen * 100).ToString("F2", CultureInfo.InvariantCulture) + "%"
            };
        }

        JObject ProductDetail(Product p)
        {
            return new JObject
            {
                ["ProductName"] = p.Name, ["ProductCode"] = p.Code, ["ContractNumber"] = p.ContractNumber, ["ProfitSize"] = p.ProfitSize, ["LossSize"] = p.LossSize,
                ["EntrustSize"] = p.EntrustSize, ["Fixedly"] = p.Fixedly, ["OpenDeposit"] = p.OpenDeposit, ["CloseDeposit"] = p.CloseDeposit,
                ["BuyInterest"] = p.BuyInterest, ["SellInterest"] = p.SellInterest, ["OccupyFunds"] = p.OccupyFunds
            };
        }

        decimal Margin(Account user) { return orders.Where(o => o.Owner == user && !o.Pending).Sum(o => o.Product.OccupyFunds * o.Count); }
        decimal Floating(Account user) { return orders.Where(o => o.Owner == user && !o.Pending).Sum(o => o.Pnl); }
        decimal FloatingNet(Account user) { return orders.Where(o => o.Owner == user && !o.Pending).Sum(o => o.Pnl - o.Fee - o.InterestDue); }

        JObject UserInfo(Account user)
        {
            decimal margin = Margin(user), net = user.Money + FloatingNet(user);
            return new JObject
            {
                ["Name"] = user.Name, ["AccountType"] = user.AccountType, ["AccountMoney"] = Round(user.Money), ["AccountNet"] = Round(net),
                ["MarginOccupied"] = Round(margin), ["AvailableOccupied"] = Round(net - margin), ["LossWarnRate"] = Round(margin == 0 ? 100 : net / margin * 100),
                ["ProfitAndLoss"] = Round(Floating(user)), ["ProfitAndLossNet"] = Round(FloatingNet(user)),
                ["OnlineOrder"] = orders.Count(o => o.Owner == user && !o.Pending), ["EntrustOrder"] = orders.Count(o => o.Owner == user && o.Pending),
                ["EntrustDeadLine"] = 1, ["EntrustDeadLineDate"] = DateTime.Now.AddDays(1).ToString(TimeFormat),
                ["isTrading"] = "true", ["AllowFlashTrade"] = "true", ["AllowBulkWare"] = "true", ["Scale"] = 2,
                ["MaxVolume"] = 100, ["MinVolume"] = 0.01, ["BalanceWarnRate"] = 100, ["LiquidationRate"] = 70
            };
        }

        JObject AccountInfo(Account user)
        {
            decimal margin = Margin(user), net = user.Money + FloatingNet(user);
            var open = orders.Where(o => o.Owner == user && !o.Pending).ToList();
            return new JObject
            {
                ["Account"] = user.Login, ["Name"] = user.Name, ["AccountType"] = user.AccountType, ["OpenTime"] = user.OpenTime.ToString(TimeFormat),
                ["LastLoginTime"] = user.LastLogin.ToString(TimeFormat), ["AccountMoney"] = Round(user.Money), ["AccountBeginMoney"] = Round(user.BeginMoney),
                ["IntoMoney"] = 0, ["OutMoney"] = 0, ["GiveMoney"] = 0, ["BonusMoney"] = 0,
                ["ProfitAndLossMoney"] = Round(user.Realized), ["DepositMoney"] = Round(user.Fees), ["InterestMoney"] = Round(user.Interest),
                ["NetAccount"] = Round(net), ["ProfitAndLoss"] = Round(Floating(user)), ["Deposit"] = Round(open.Sum(o => o.Fee)),
                ["Interest"] = Round(open.Sum(o => o.InterestDue)), ["NetProfit"] = Round(FloatingNet(user)), ["OccupyFunds"] = Round(margin),
                ["AvailableOccupyFunds"] = Round(net - margin), ["LossWarnRate"] = Round(margin == 0 ? 100 : net / margin * 100)
            };
        }

        static decimal Round(decimal v) { return Math.Round(v, 2); }

        JObject OrderJson(Order o, bool closed)
        {
            var p = o.Product;
            decimal close = closed ? o.ClosePrice : o.CurrentClose;
            decimal pnl = (close - o.OpenPrice) * o.Dir * o.Count * p.ContractNumber, interest = o.Pending ? 0 : o.InterestDue;
            decimal entry = o.Buy ? p.Ask : p.Bid;
            return new JObject
            {
                ["OrderID"] = o.ID + "", ["OrderNum"] = o.OpenTime.ToString("yyyyMMdd") + o.ID.ToString("D6"), ["ProductID"] = p.ID + "", ["ProductName"] = p.Name,
                ["ProductCode"] = p.Code, ["Deal"] = o.Buy ? "true" : "false", ["OrderCount"] = o.Count, ["OpenPrice"] = p.Text(o.OpenPrice),
                ["OpenTime"] = o.OpenTime.ToString(TimeFormat), ["Profit"] = o.Profit, ["Loss"] = o.Loss, ["IsSell"] = "True",
                ["LastClose"] = p.Text(close), ["NowPrice"] = p.Text(close), ["UpdateTime"] = closed ? o.CloseTime.ToString(TimeFormat) : "",
                ["Point"] = Math.Round((close - o.OpenPrice) * o.Dir / p.Point), ["ProfitAndLoss"] = Round(pnl), ["Deposit"] = Round(o.Fee),
                ["OccupyFunds"] = Round(p.OccupyFunds * o.Count), ["Interest"] = Round(interest), ["NetProfit"] = Round(pnl - o.Fee - interest),
                ["EntrustType"] = o.EntrustType, ["Distance"] = p.Text(Math.Abs(entry - o.OpenPrice))
            };
        }

        JObject OrderInfo(Account user, NameValueCollection q)
        {
            string type = q["orderType"];
            bool closed = type == "3", pending = type == "2";
            var list = closed ? history.Where(o => o.Owner == user).OrderByDescending(o => o.CloseTime).ToList() : orders.Where(o => o.Owner == user && o.Pending == pending).ToList();
            Func<Order, DateTime> time = o => closed ? o.CloseTime : o.OpenTime;
            DateTime start, end;
            if (DateTime.TryParse(q["startdate"], out start) && DateTime.TryParse(q["enddate"], out end))
                list = list.Where(o => time(o) >= start && time(o) <= end).ToList();
            int all = list.Count, size, page;
            if (int.TryParse(q["pagesize"], out size) && int.TryParse(q["pagenum"], out page) && size > 0)
                list = list.Skip(Math.Max(page - 1, 0) * size).Take(size).ToList();
            return Result(true, "", new JObject { ["allnum"] = all, ["content"] = new JArray(list.Select(o => OrderJson(o, closed))) });
        }

        static decimal Number(string text)
        {
            decimal v;
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        JObject CreateOrder(Account user, NameValueCollection q)
        {
            var product = FindProduct(q["pid"]);
            decimal count = Number(q["ordercount"]);
            if (product == null) return Result(false, "产品不存在");
            if (count <= 0) return Result(false, "手数必须大于0");
            var order = new Order { ID = nextOrderId, Owner = user, Product = product, Buy = (q["deal"] + "").ToLower() == "true", Count = count, Profit = Number(q["profit"]), Loss = Number(q["loss"]) };
            if (user.Money + FloatingNet(user) - Margin(user) < product.OccupyFunds * count) return Result(false, "可用保证金不足");
            order.Pending = q["ordertype"] == "0";
            if (order.Pending)
            {
                order.OpenPrice = Number(q["openprice"]);
                order.EntrustType = q["EntrustType"] == "1" ? "1" : "0";
                DateTime deadline;
                order.Deadline = DateTime.TryParse(q["opentime"], out deadline) && deadline > DateTime.Now ? deadline : DateTime.Now.AddDays(1);
            }
            else order.OpenPrice = order.Buy ? product.Ask : product.Bid;
            order.OpenTime = DateTime.Now;
            nextOrderId++;
            orders.Add(order);
            return Result(true, order.Pending ? "挂单成功" : "建仓成功", new JObject { ["OrderID"] = order.ID + "" });
        }

        JObject EditOrder(Account user, NameValueCollection q)
        {
            var order = orders.FirstOrDefault(o => o.Owner == user && o.ID + "" == q["OrderId"]);
            if (order == null) return Result(false, "订单不存在");
            order.Profit = Number(q["profit"]);
            order.Loss = Number(q["loss"]);
            if (order.Pending)
            {
                if (Number(q["ordercount"]) > 0) order.Count = Number(q["ordercount"]);
                if (Number(q["openprice"]) > 0) order.OpenPrice = Number(q["openprice"]);
                if (q["EntrustType"] != null) order.EntrustType = q["EntrustType"] == "1" ? "1" : "0";
                if (q["deal"] != null) order.Buy = q["deal"].ToLower() == "true";
                order.Product = FindProduct(q["pid"]) ?? order.Product;
                DateTime deadline;
                if (DateTime.TryParse(q["opentime"], out deadline) && deadline > DateTime.Now) order.Deadline = deadline;
            }
            return Result(true, "修改成功");
        }

        void Close(Order order)
        {
            order.ClosePrice = order.CurrentClose;
            order.CloseTime = DateTime.Now;
            var user = order.Owner;
            decimal interest = order.InterestDue;
            user.Realized += order.Pnl; user.Fees += order.Fee; user.Interest += interest;
            user.Money += order.Pnl - order.Fee - interest;
            orders.Remove(order);
            history.Add(order);
        }

        // Prices take a random step every second; pending orders open when their price is reached
        // or lapse at their deadline, and open orders close at their take-profit or stop-loss.
        void Tick()
        {
            lock (sync)
            {
                foreach (var p in products)
                {
                    p.Price = Math.Max(p.Point, p.Price + random.Next(-3, 4) * p.Point);
                    AddToBars(p, DateTime.Now, p.Price, random.Next(1, 10));
                }
                orders.RemoveAll(o => o.Pending && o.Deadline < DateTime.Now);
                foreach (var o in orders.ToList())
                {
                    if (o.Pending)
                    {
                        decimal entry = o.Buy ? o.Product.Ask : o.Product.Bid, side = o.Dir * (entry - o.OpenPrice);
                        if (o.EntrustType == "0" ? side <= 0 : side >= 0) { o.Pending = false; o.OpenPrice = entry; o.OpenTime = DateTime.Now; }
                    }
                    else if ((o.Profit != 0 && o.Dir * (o.CurrentClose - (o.OpenPrice + o.Profit)) >= 0) || (o.Loss != 0 && o.Dir * (o.CurrentClose - (o.OpenPrice + o.Loss)) <= 0))
                        Close(o);
                }
            }
        }

        static void AddToBars(Product p, DateTime time, decimal price, decimal volume)
        {
            var minute = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
            var last = p.Bars.LastOrDefault();
            if (last == null || last.Time != minute)
                p.Bars.Add(last = new Bar { Time = minute, Open = price, High = price, Low = price });
            last.High = Math.Max(last.High, price); last.Low = Math.Min(last.Low, price); last.Close = price; last.Volume += volume;
        }

        // Three days of one-minute bars by a random walk that ends at the seed price.
        void SeedBars(Product p)
        {
            var walk = new List<decimal> { p.Price };
            for (int i = 1; i < 3 * 1440; i++) walk.Add(Math.Max(p.Point, walk[i - 1] + random.Next(-20, 21) * p.Point));
            walk.Reverse();
            var start = DateTime.Now.AddMinutes(-walk.Count);
            for (int i = 0; i < walk.Count; i++) AddToBars(p, start.AddMinutes(i), walk[i], random.Next(10, 100));
            p.DayOpen = p.Bars.First(b => b.Time.Date == DateTime.Today || b == p.Bars.Last()).Open;
        }

        static DateTime Bucket(DateTime t, string interval)
        {
            switch (interval)
            {
                case "01DAILY": return t.Date;
                case "01WEEKLY": return t.Date.AddDays(-(int)t.DayOfWeek);
                case "01MONTHLY": return new DateTime(t.Year, t.Month, 1);
            }
            int minutes = int.Parse(interval.Substring(0, 2)) * (interval.EndsWith("HOUR") ? 60 : 1);
            return t.Date.AddMinutes((int)t.TimeOfDay.TotalMinutes / minutes * minutes);
        }

        JObject DataList(NameValueCollection q)
        {
            var p = FindProduct(q["id"]);
            if (p == null) return Result(false, "产品不存在");
            string interval = string.IsNullOrEmpty(q["interval"]) ? "01MINUTE" : q["interval"];
            var bars = new List<Bar>();
            foreach (var group in p.Bars.GroupBy(b => Bucket(b.Time, interval)))
                bars.Add(new Bar { Time = group.Key, Open = group.First().Open, Close = group.Last().Close, High = group.Max(b => b.High), Low = group.Min(b => b.Low), Volume = group.Sum(b => b.Volume) });
            var items = new JArray();
            DateTime since;
            bool incremental = DateTime.TryParseExact(q["lastdate"], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out since);
            for (int i = Math.Max(0, bars.Count - 300); i < bars.Count; i++)
                if (!incremental || bars[i].Time >= since)
                    items.Add(new JObject
                    {
                        ["datetime"] = bars[i].Time.ToString(TimeFormat), ["open"] = p.Text(bars[i].Open), ["high"] = p.Text(bars[i].High), ["low"] = p.Text(bars[i].Low),
                        ["close"] = p.Text(bars[i].Close), ["volume"] = bars[i].Volume, ["previousclose"] = p.Text(i > 0 ? bars[i - 1].Close : bars[i].Open)
                    });
            return Result(true, "", new JObject { ["buy"] = p.Text(p.Ask), ["sell"] = p.Text(p.Bid), ["datetime"] = DateTime.Now.ToString(TimeFormat), ["IsBuy"] = "TRUE", ["content"] = items });
        }
    }
}
