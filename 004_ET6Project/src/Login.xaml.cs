/*
 * The server box is filled from HttpHelper.ServerList. Logging in first checks that a server,
 * account and password are given, then points HttpHelper at the chosen server and sends a login
 * request. When the reply's Success is "true", the account, password, token and account type are
 * stored in UserInfoProvider.User and the window closes with a true result. The config button
 * opens ConfigWindow as an owned dialog, then reloads and redisplays the list.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;

namespace ET6Project
{
    /// <summary>
    /// 登录：服务器接受账号和密码时返回 true，并把令牌写入 UserInfoProvider.User
    /// </summary>
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
            ShowServers();
            // Without a good login nothing else opens, so the program ends here.
            Closed += (s, e) => { if (DialogResult != true) Application.Current.Shutdown(); };
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            new ConfigWindow { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            // The reload runs whatever the dialog returned, so the list is fetched again after a
            // cancel too.
            HttpHelper.GetServerList();
            ShowServers();
        }

        private void ShowServers()
        {
            cbServer.ItemsSource = HttpHelper.ServerList;
            // The server whose IP equals HttpHelper.IpAddr is preferred. For example, with two
            // servers and IpAddr matching the second, the second is selected; with no match the
            // first is selected; an empty list selects nothing.
            cbServer.SelectedItem = HttpHelper.ServerList.FirstOrDefault(s => s.IP == HttpHelper.IpAddr) ?? HttpHelper.ServerList.FirstOrDefault();
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            ServerInfo server = cbServer.SelectedItem as ServerInfo;
            // Only empty text is refused here; an account made of spaces passes on to the server.
            if (server == null || txtAccount.Text == "" || txtPwd.Password == "")
            {
                PopupManager.ShowDialog("请选择服务器并输入账号和密码", PopupStyle.Warning, "提示");
                return;
            }
            HttpHelper.SetUrl(server.IP, server.Port);
            var paras = new NameValueCollection { { "RequestType", "login" }, { "account", txtAccount.Text }, { "password", txtPwd.Password } };
            JsonResult jr = JsonHelper.DeserializeResult(HttpHelper.DownloadString(paras));
            // A null result shows a fixed connection-failed text; any other failure shows the
            // server's Message. In both cases the window stays open for another try.
            if (jr == null || jr.Success != "true")
            {
                PopupManager.ShowDialog(jr != null ? jr.Message : "连接服务器失败", PopupStyle.Warning, "失败");
                return;
            }
            // These fields change only after a successful reply, so a failed attempt leaves User
            // untouched. AccountType becomes an empty string when Content is null, because null +
            // "" gives "".
            UserInfoProvider.User.Account = txtAccount.Text;
            UserInfoProvider.User.Pwd = txtPwd.Password;
            UserInfoProvider.User.Token = jr.Token;
            // MainWindow shows the funds menu by the account type before the first user info poll.
            UserInfoProvider.User.AccountType = jr.Content?["AccountType"] + "";
            DialogResult = true;
        }
    }
}
