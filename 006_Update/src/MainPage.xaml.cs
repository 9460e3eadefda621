/*
 * Runs a four-step client update from one window, each step shown as one status row numbered 0 to
 * 3. The constructor ends running et6project processes, loads the server list from the local sdata
 * SQLite database and creates a per-run staging folder. Clicking start then asks each server for
 * its version, downloads the zip package into the staging folder, extracts it there and moves the
 * extracted files over the working directory; each step runs only if the one before succeeded. On
 * full success the new version is written to sdata, the staging folder is removed and
 * et6project.exe is started. All work runs on the UI thread, and DoEvents forces repaints between
 * steps.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO;
using System.Data.SQLite;
using System.Data;
using System.Net;

namespace Update
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : Window
    {
        /// <summary>
        /// 最新版本下载路径
        /// </summary>
        string updateFileUrl = "";
        /// <summary>
        /// 保存文件路径
        /// </summary>
        string saveFilePath = "";
        /// <summary>
        /// Set by GetVersion from the server reply and written to sdata by SaveVersion after a
        /// successful move.
        /// </summary>
        string version = "";
        /// <summary>
        /// Grey used to reset all four status rows to their idle look before a run.
        /// </summary>
        Brush brush = new SolidColorBrush(Color.FromRgb(180, 170, 170));
        string url = "";
        /// <summary>
        /// Filled once by GetUrl in the constructor; GetVersion tries these servers in list order.
        /// </summary>
        List<ServerInfo> serverList = new List<ServerInfo>();

        public MainPage()
        {
            InitializeComponent();
            // Ends any running et6project processes first, because MoveFile later overwrites files
            // in the working directory and the program is restarted from there.
            KillProcess();
            // Without at least one server entry there is nothing to query.
            if (!GetUrl())
            {
                MessageBox.Show("初始化下载地址失败,请检查服务器配置！");
                // A window closed in its constructor cannot be shown by StartupUri, so the updater shuts down instead.
                Application.Current.Shutdown();
            }
            // The staging folder is named after the start time to the second (yyyyMMddHHmmss), so
            // each run extracts into its own empty folder under Update; saveFilePath is set only
            // once creation succeeded.
            string path = Environment.CurrentDirectory + "/Update/" + DateTime.Now.ToString("yyyyMMddHHmmss");
            try { Directory.CreateDirectory(path); saveFilePath = path; }
            catch (Exception ex) { MessageBox.Show(ex.Message); Application.Current.Shutdown(); }
        }

        /// <summary>
        /// Reads server entries from the ServerList table of the sdata SQLite file in the working
        /// directory and appends them to serverList. The query's limit 1 means at most one server
        /// is loaded. Returns true only when at least one entry was added; any error, such as a
        /// missing file or table or a Port or ID that Convert.ToInt32 cannot parse, returns false.
        /// </summary>
        bool GetUrl()
        {
            string connectionString = "Data Source=" + Environment.CurrentDirectory + "/sdata;version=3";
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "select * from ServerList limit 1;";
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            using (DataSet dataSet = new DataSet())
                            {
                                adapter.Fill(dataSet);
                                if (dataSet != null && dataSet.Tables.Count > 0)
                                {
                                    DataTable dt = dataSet.Tables[0];
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            ServerInfo server = new ServerInfo();
                                            // Interpolation turns a DBNull column into an empty
                                            // string, which for Port or ID makes Convert.ToInt32
                                            // throw and GetUrl return false.
                                            server.Name = $"{dr["Name"]}";
                                            server.IP = $"{dr["IP"]}";
                                            server.Port = Convert.ToInt32($"{dr["Port"]}");
                                            server.ID = Convert.ToInt32($"{dr["ID"]}");
                                            serverList.Add(server);
                                        }
                                        dt.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }

                return serverList.Count > 0;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Downloads the package from updateFileUrl, which GetVersion must have set first, into the
        /// staging folder under the fixed name that Button_Click and MoveFile also use. The call
        /// blocks the UI thread until it finishes; errors are shown in a message box and reported
        /// as false.
        /// </summary>
        bool DownloadFile()
        {
            try
            {
                SetTextBox(1, TextBlock.ForegroundProperty, Brushes.White);
                t12.Text = "正在下载...";
                // Lets the row's in-progress text repaint before the blocking download starts.
                DoEvents();
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(updateFileUrl, saveFilePath + "/Update_TALDETOR.zip");
                    return true;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); return false; }
        }


        /// <summary>
        /// Asks each server in list order for its version over HTTP and stops at the first one
        /// whose JSON reply has success equal to true, ignoring case. From that server it takes
        /// content.Version2 as the version and builds the package URL on the same host and port. A
        /// server that cannot be reached, returns invalid JSON or lacks content is skipped
        /// silently; the result is false only when no server answered successfully.
        /// </summary>
        bool GetVersion()
        {
            SetTextBox(0, TextBlock.ForegroundProperty, Brushes.White);
            t02.Text = "获取中...";
            DoEvents();
            bool found = false;
            foreach (var server in serverList)
            {
                try
                {
                    var request = (HttpWebRequest)HttpWebRequest.Create(String.Format("http://{0}:{1}/Service/Index?RequestType=Version", server.IP, server.Port));
                    var response = (HttpWebResponse)request.GetResponse();
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            string jsonstr = sr.ReadToEnd();
                            JObject jr = JsonConvert.DeserializeObject(jsonstr) as JObject;
                            if (jr != null && jr.HasValues)
                            {
                                // A JSON boolean true renders as "True" and a JSON string as
                                // "true"; lowering both accepts either form.
                                var success = $"{jr["success"]}";
                                if (success.ToLower() == "true")
                                {
                                    version = $"{jr["content"]["Version2"]}";
                                    url = String.Format("http://{0}:{1}/Service/Index?RequestType=Version", server.IP, server.Port);
                                    updateFileUrl = String.Format("http://{0}:{1}/Update/Update_TALDETOR.zip", server.IP, server.Port);
                                    found = true;
                                    break;
                                }

                            }
                        }
                    }
                }
                catch { }
            }
            return found;
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Runs the whole update: reset all rows, then version check, download, extraction and
        /// move. Each stage turns its own row green on success or red on failure and starts only
        /// after the previous stage succeeded; flag holds the result of the last stage attempted.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            btn1.IsEnabled = false;
            btn2.IsEnabled = false;
            // Resets every row's result text, colour and weight so a retry starts from a clean
            // display.
            t02.Text = "--"; t12.Text = "--"; t22.Text = "--"; t32.Text = "--";
            SetTextBox(0, TextBlock.ForegroundProperty, brush);
            SetTextBox(1, TextBlock.ForegroundProperty, brush);
            SetTextBox(2, TextBlock.ForegroundProperty, brush);
            SetTextBox(3, TextBlock.ForegroundProperty, brush);
            SetTextBox(0, TextBlock.FontWeightProperty, FontWeights.Light);
            SetTextBox(1, TextBlock.FontWeightProperty, FontWeights.Light);
            SetTextBox(2, TextBlock.FontWeightProperty, FontWeights.Light);
            SetTextBox(3, TextBlock.FontWeightProperty, FontWeights.Light);
            DoEvents();

            bool flag = GetVersion();
            if (flag == false)
            {
                SetTextBox(0, TextBlock.ForegroundProperty, Brushes.Red);
                t02.Text = "失败";
                SetTextBox(0, TextBlock.FontWeightProperty, FontWeights.Bold);
                DoEvents();
            }
            else
            {
                SetTextBox(0, TextBlock.ForegroundProperty, Brushes.Green);
                t02.Text = "成功";
                SetTextBox(0, TextBlock.FontWeightProperty, FontWeights.Bold);
                DoEvents();
                flag = DownloadFile();
                if (flag == false)
                {
                    SetTextBox(1, TextBlock.ForegroundProperty, Brushes.Red);
                    SetTextBox(1, TextBlock.FontWeightProperty, FontWeights.Bold);
                    t12.Text = "失败";
                    DoEvents();
                }
                else
                {
                    SetTextBox(1, TextBlock.ForegroundProperty, Brushes.Green);
                    SetTextBox(1, TextBlock.FontWeightProperty, FontWeights.Bold);
                    t12.Text = "成功";
                    DoEvents();
                    flag = DecompressFile(saveFilePath + "/Update_TALDETOR.zip");
                    if (flag == false)
                    {
                        SetTextBox(2, TextBlock.ForegroundProperty, Brushes.Red);
                        SetTextBox(2, TextBlock.FontWeightProperty, FontWeights.Bold);
                        t22.Text = "失败";
                        DoEvents();
                    }
                    else
                    {
                        SetTextBox(2, TextBlock.ForegroundProperty, Brushes.Green);
                        SetTextBox(2, TextBlock.FontWeightProperty, FontWeights.Bold);
                        t22.Text = "成功";
                        DoEvents();

                        flag = MoveFile();
                        if (flag == false)
                        {
                            SetTextBox(3, TextBlock.ForegroundProperty, Brushes.Red);
                            SetTextBox(3, TextBlock.FontWeightProperty, FontWeights.Bold);
                            t32.Text = "失败";
                            DoEvents();
                        }
                        else
                        {
                            // The new version is recorded and the staging folder removed only
                            // after every file has been moved.
                            SaveVersion();
                            DeleteDirectory();

                            try
                            {
                                Application.Current.Shutdown();
                                System.Diagnostics.Process.Start(System.Environment.CurrentDirectory + "/et6project.exe");
                            }
                            catch { }
                            
                        }
                    }

                }
            }
            // Any failed stage leaves flag false, so both buttons come back for a retry or exit;
            // on success they stay disabled while the app closes.
            if (flag == false)
            {
                btn1.IsEnabled = true;
                btn2.IsEnabled = true;
            }
        }

        /// <summary>
        /// Extracts every entry of the zip into the staging folder, beside the zip itself, keeping
        /// each entry's relative folders. Directory entries have an empty file name and only create
        /// a folder. Every entry path goes through ResolveEntryPath, so an entry that would land
        /// outside the staging folder throws and the method returns false without showing a
        /// message.
        /// </summary>
        bool DecompressFile(string zipFilePath)
        {
            try
            {
                SetTextBox(2, TextBlock.ForegroundProperty, Brushes.White);
                t22.Text = "正在解压更新包...";
                DoEvents();

                using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFilePath)))
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);
                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(ResolveEntryPath(saveFilePath, directoryName));
                        }
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(ResolveEntryPath(saveFilePath, entry.Name)))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read returns 0 at the end of the current entry, not of the
                                    // whole archive, so each file gets exactly its own bytes
                                    // before GetNextEntry moves on.
                                    size = zipStream.Read(data, 0, data.Length);
                                    if (size > 0)
                                        streamWriter.Write(data, 0, size);
                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the full path for a zip entry under baseDir, or throws IOException if the entry
        /// resolves elsewhere. Both paths end in exactly one separator before comparing, so the
        /// base folder itself passes while a sibling does not: with base C:\app\Update\X, entry
        /// sub\a.dll gives C:\app\Update\X\sub\a.dll and passes; entry ..\a.dll gives
        /// C:\app\Update\a.dll and throws; C:\app\Update\X2 fails because root ends in X\. The
        /// comparison ignores case, and an empty baseDir means the current directory.
        /// </summary>
        private static string ResolveEntryPath(string baseDir, string entryName)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, entryName));
            if (!(full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar)
                .StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry path is outside the target folder: " + entryName);
            return full;
        }

        /// <summary>
        /// Writes the version from GetVersion into the Version column of every row of systeminfo in
        /// sdata, passing the value as a parameter. Errors are shown but not returned, so
        /// Button_Click goes on to delete the staging folder and restart the program either way.
        /// </summary>
        void SaveVersion()
        {
            string connectionString = "Data Source=" + Environment.CurrentDirectory + "/sdata;version=3";
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "update systeminfo set Version=@Version;";
                        command.Parameters.AddWithValue("@Version", version);
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }


        /// <summary>
        /// 移动最新的文件夹到客户端
        /// </summary>
        /// <returns></returns>
        bool MoveFile()
        {
            try
            {
                SetTextBox(3, TextBlock.ForegroundProperty, Brushes.White);
                t32.Text = "正在复制更新包...";
                DoEvents();

                // Walks the staging folder recursively and moves each extracted file to the same
                // relative path under the working directory, skipping the downloaded zip by a
                // case-insensitive name check.
                foreach (var file in Directory.GetFiles(saveFilePath, "*", SearchOption.AllDirectories))
                {
                    if (file.ToLower().EndsWith("update_taldetor.zip"))
                        continue;
                    // Cutting off saveFilePath and one separator leaves the relative path:
                    // staging\sub\a.dll becomes sub\a.dll and lands at the working directory plus
                    // /sub\a.dll.
                    var toFile = Environment.CurrentDirectory + "/" + file.Substring(saveFilePath.Length + 1);
                    Directory.CreateDirectory(Path.GetDirectoryName(toFile));
                    // File.Move fails when the target exists, so any old copy is deleted first;
                    // files already moved stay moved if a later one fails.
                    File.Delete(toFile);
                    File.Move(file, toFile);
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Applies one property to the three TextBlocks of status row i, named t{i}0, t{i}1 and
        /// t{i}2; for i = 2 these are t20, t21 and t22. All three must exist in grid1, otherwise
        /// the cast yields null and SetValue throws.
        /// </summary>
        void SetTextBox(int i, DependencyProperty property, object value)
        {
            (grid1.FindName("t" + i + "0") as TextBlock).SetValue(property, value);
            (grid1.FindName("t" + i + "1") as TextBlock).SetValue(property, value);
            (grid1.FindName("t" + i + "2") as TextBlock).SetValue(property, value);
        }

        /// <summary>
        /// Removes the staging folder whenever the window closes, including after a failed run.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DeleteDirectory();
        }

        /// <summary>
        /// Deletes the staging folder with all its contents; errors, such as the folder already
        /// being removed by the success path, are ignored.
        /// </summary>
        void DeleteDirectory()
        {
            try
            {
                Directory.Delete(saveFilePath, true);
            }
            catch { }
        }

        /// <summary>
        /// 强制窗体重绘更新
        /// </summary>
        public void DoEvents()
        {
            // Runs a nested dispatcher loop until a Background-priority callback ends it, so
            // queued work with higher priority, such as layout and rendering of new status text,
            // is done first. The steps call it after each status change because they otherwise
            // hold the UI thread.
            DispatcherFrame frame = new DispatcherFrame();

            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
               new DispatcherOperationCallback(f =>
               {
                   ((DispatcherFrame)f).Continue = false;
                   return null;
               }),
               frame);

            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Kills every process whose name starts with et6project, ignoring case, so any name with
        /// that prefix is ended; errors such as access denied are ignored.
        /// </summary>
        void KillProcess()
        {
            try
            {
                var killList = System.Diagnostics.Process.GetProcesses().Where(p => p.ProcessName.ToLower().StartsWith("et6project")).ToList();

                if (killList != null && killList.Count > 0)
                {

                    foreach (var p in killList)
                    {
                        if (p.ProcessName.ToLower().StartsWith("et6project"))
                            p.Kill();
                    }
                }
            }
            catch { }
        }
    }
}
