/*
 * Runs the WPF application's startup and shutdown. On startup it checks for a local "sdata" file,
 * makes sure a server list exists (opening the config window if needed), and asks the servers for
 * the current version. That version check also picks the server URL, after which either Update.exe
 * is launched or the Login window and then the SetupWindow are shown. Exit and every unhandled
 * exception take the same path: SendExitOrder posts a logout request, then KillProcess ends every
 * process whose name starts with "et6project".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Threading;
using TALDETOR.DataModels;
using TALDETOR.Utils;

using MessageBox = System.Windows.MessageBox;

namespace ET6Project
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
     
        #region 应用程序启动/退出

    
        /// <summary>
        /// Only HasNewerVersion sets this, when a server answers with Success "true", so it is
        /// meaningful only after that call.
        /// </summary>
        private bool serverAvailable = false; 
        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // The handlers are hooked up before any checks, so a failure in the dialogs below
            // still sends logout and kills the process.
            AppDomain.CurrentDomain.UnhandledException +=
                       new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.Current.DispatcherUnhandledException +=
                       new DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);


            if (!File.Exists(Environment.CurrentDirectory + "/sdata"))
            {
                MessageBox.Show("您的系统配置文件丢失，系统无法运行，请检查文件或重新安装软件！");
                // Shutdown alone would only queue the exit, so KillProcess ends the process at
                // once and return skips the rest of startup.
                Application.Current.Shutdown();
                KillProcess();
                return;
            }
            if (HttpHelper.ServerList == null || HttpHelper.ServerList.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("您尚未配置服务器，请配置！");
                var configWindow = new ConfigWindow { WindowStartupLocation = WindowStartupLocation.CenterScreen };
                configWindow.ShowDialog();
                // The list is reloaded after the dialog closes; if it is still empty, the app
                // exits rather than probing no servers.
                HttpHelper.GetServerList();
                if (HttpHelper.ServerList == null || HttpHelper.ServerList.Count == 0)
                {
                    Application.Current.Shutdown();
                    KillProcess();
                    return;
                }
            }
            // This call also sets HttpHelper's URL to the first server that answers, so later
            // requests depend on it running here.
            if (HasNewerVersion())
            {
                try
                {
                    Process.Start(Environment.CurrentDirectory + "/Update.exe");
                    // When Update.exe starts, this process ends without showing Login.
                    KillProcess();
                }
                catch
                {
                    MessageBox.Show("检测到新版本，但启动更新程序失败，无法更新！");
                    var login = new Login();
                    // SetupWindow opens only when the login dialog returns true; cancelling leaves
                    // startup with nothing shown.
                    if (login.ShowDialog() == true)
                    {
                        var window = new SetupWindow();
                        window.ShowDialog();
                    }
                }
            }
            else
            {
                // When serverAvailable is false, no server replied successfully and
                // HasNewerVersion returned false, so login still opens without a chosen server
                // URL.
                if (!serverAvailable)
                {
                    System.Windows.Forms.MessageBox.Show("连接服务器失败，请检查网络连接，或重新配置服务器列表！");
                }
                var login = new Login();
                if (login.ShowDialog() == true)
                {
                    var window = new SetupWindow();
                    window.ShowDialog();
                }
            }
        }

        /// <summary>
        /// e.Handled is never set; KillProcess ends the process instead of letting WPF handle the
        /// exception.
        /// </summary>
        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            SendExitOrder();
            KillProcess();
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            SendExitOrder();
            KillProcess();
        }
        /// <summary>
        /// 检查是否有新版本
        /// </summary>
        /// <returns></returns>
        private bool HasNewerVersion()
        {
            // The local version comes from SQLite; appending "" turns a null result into an empty
            // string.
            bool hasNewVersion = false;
            string version = SQLiteHelper.ExecuteScalar("select Version from systeminfo limit 1;", null) + "";
            // Servers are tried in list order and the first successful reply decides the result;
            // replies with Success other than "true" and failed requests fall through to the next
            // server.
            foreach (ServerInfo server in HttpHelper.ServerList)
            {
                try
                {
                    //Get server program version
                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}:{1}/Service/Index?RequestType=Version", server.IP, server.Port));
                    HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                    using (Stream stream = httpResponse.GetResponseStream())
                    {
                        using (var streamReader = new StreamReader(stream))
                        {
                            string result = streamReader.ReadToEnd();
                            JsonResult jsonResult = JsonHelper.DeserializeResult(result);

                            if (jsonResult != null && jsonResult.Success == "true")
                            {
                                var serverVersion = jsonResult.Content["Version2"] + "";
                                // Any mismatch counts as newer, not only a higher version: local
                                // "1.10" against server "1.9" also returns true.
                                if (string.Compare(version, serverVersion, StringComparison.Ordinal) != 0)
                                {
                                    hasNewVersion = true;
                                }
                                else
                                {
                                    hasNewVersion = false;
                                }
                                // The break leaves the loop here, so later servers are not
                                // contacted and serverAvailable stays true.
                                HttpHelper.SetUrl(server.IP, server.Port);
                                serverAvailable = true;
                                break;
                            }
                            else
                            {
                                hasNewVersion = false;
                            }
                        }
                    }
                    httpResponse.Close();
                }
                catch (Exception e)
                {
                    // Each unreachable server shows its own message box, so three failing servers
                    // mean three dialogs before login.
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    hasNewVersion = false;
                }
            }
            // The result is false when no server answered successfully.
            return hasNewVersion;
        }

        private void ApplicationExit(object sender, ExitEventArgs e)
        {
            try
            {
                // Any exception from logout or killing is swallowed so exit is not interrupted.
                SendExitOrder();
                KillProcess();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 发送退出指令
        /// </summary>
        private void SendExitOrder()
        {
            // The request is sent asynchronously with an empty callback, so nothing waits for or
            // reads the reply before callers go on to KillProcess.
            var nvc = new System.Collections.Specialized.NameValueCollection
                          {
                              {"RequestType", "logout"}
                          };
            HttpHelper.DownloadStringAsync(nvc, (s, ev) =>
            {
            });


        }

        /// <summary>
        /// 关闭进程
        /// </summary>
        private void KillProcess()
        {
            try
            {
                // The match uses the lower-cased name prefix, so it takes in this process and any
                // other running instance.
                var processList = from p in Process.GetProcesses()
                                  where p.ProcessName.ToLower().StartsWith("et6project")
                                  select p;
                var processes = processList.ToList();
                if (processes != null && processes.Count > 0)
                {
                    foreach (Process process in processes)
                    {
                        if (process.ProcessName.ToLower().StartsWith("et6project"))
                        {
                            // An exception from one Kill stops the loop, so later matching
                            // processes stay alive.
                            process.Kill();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
