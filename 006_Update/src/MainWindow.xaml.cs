/*
 * Drives a download-and-extract update from one window. The constructor wraps the SetValue methods
 * of the progress bar and three status texts in delegates and fetches a version string from a
 * local HTTP service into serverVersion. Clicking start downloads the package named by the
 * UpdateUrl app setting into memory while updating the progress bar, writes it to
 * Update/Update.zip and then extracts it straight into the working directory. Each step's texts
 * turn white while it runs, green on success and red on failure. Errors are shown in txtErr and
 * bring the buttons back.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Update
{   // 定义委托
    /// <summary>
    /// Matches DependencyObject.SetValue(DependencyProperty, object), so a control's SetValue can
    /// be invoked through the Dispatcher with a property and a value.
    /// </summary>
    public delegate void UpdateControlPropertyDelegate(DependencyProperty dp, object value);

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 目标版本
        /// </summary>
        string serverVersion = "";
        /// <summary>
        /// Fixed target of the download; the Update folder must already exist or writing fails.
        /// </summary>
        string saveFilePath = Environment.CurrentDirectory + @"/Update/Update.zip";

        /// <summary>
        /// Built in the constructor from the controls' SetValue methods and passed to
        /// Dispatcher.Invoke while downloading.
        /// </summary>
        UpdateControlPropertyDelegate updatePbDelegate = null;
        UpdateControlPropertyDelegate updateTxt1Delegate = null;
        UpdateControlPropertyDelegate updateTxt2Delegate = null;
        UpdateControlPropertyDelegate updateTxt3Delegate = null;
        public MainWindow()
        {
            InitializeComponent();
            updatePbDelegate = new UpdateControlPropertyDelegate(progress.SetValue);
            updateTxt1Delegate = new UpdateControlPropertyDelegate(txt1.SetValue);
            updateTxt2Delegate = new UpdateControlPropertyDelegate(txt2.SetValue);
            updateTxt3Delegate = new UpdateControlPropertyDelegate(txt3.SetValue);
            GetVersion();
        }
        /// <summary>
        /// On failure the message goes to txtErr and serverVersion stays empty.
        /// </summary>
        void GetVersion()
        {
            string url = "http://localhost:55630/Index/GetVersion";  //获取服务器上的文件版本号
            try { serverVersion = DownloadString(url); }
            catch (Exception e) { txtErr.Text = e.Message; }
        }

        private string DownloadString(string url)
        {
            using (var wc = new WebClient())
            {
                return wc.DownloadString(url);
            }
        }

        /// <summary>
        /// 下载压缩文件到本机
        /// </summary>
        /// <param name="packageUrl">服务器压缩包全路径</param>
        /// <returns></returns>
        private bool DownloadFile(string packageUrl)
        {
            // The buffer is sized from Content-Length, so the server must send it: an unknown
            // length of -1 makes the allocation throw, and the download is reported as failed. The
            // file is written only once the whole body is in memory.
            long remoteFileSize = 0;
            try
            {
                WebRequest request = WebRequest.Create(packageUrl);
                WebResponse response = request.GetResponse();
                remoteFileSize = response.ContentLength;
                //文件流
                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                //读到这个数组里
                byte[] data = new byte[remoteFileSize];
                int restSize = data.Length;
                int startSize = 0;
                //定义ProgressBar控件的最大宽度
                progress.Maximum = restSize;
                int i = 0;
                // Reads until the stream ends or the buffer is full; once restSize reaches 0, Read
                // is asked for 0 bytes, returns 0 and ends the loop.
                while (remoteFileSize > 0)
                {
                    i = stream.Read(data, startSize, restSize);
                    //如果i==0表示已经读到文件结束了所以停止循环
                    if (i == 0) break;
                    startSize += i;
                    restSize -= i;
                    // Integer division rounds down: after 1,048,576 of 3,000,000 bytes the text
                    // shows 1024K/2929K.
                    var downloadedKb = startSize / 1024;
                    var totalKb = data.Length / 1024;
                    string txt = $"已下载{ downloadedKb}K/{ totalKb}K";
                    // Both updates go through the dispatcher at Background priority, using the
                    // delegates built in the constructor.
                    this.Dispatcher.Invoke(updateTxt1Delegate, DispatcherPriority.Background, new object[] { TextBlock.TextProperty, txt });
                    this.Dispatcher.Invoke(updatePbDelegate, DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, Convert.ToDouble(startSize) });
                }
                //开始写入文件流
                FileStream fs = new FileStream(saveFilePath, FileMode.Create, FileAccess.Write);
                //写入
                fs.Write(data, 0, data.Length);
                stream.Close(); sr.Close(); fs.Close(); fs.Dispose();
                return true;
            }

            catch (Exception e)
            {
                this.txt1.Text = "下载失败";
                this.txt1.Foreground = Brushes.Red;
                txtErr.Text = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Hides both buttons for the run and shows them again when the download or extraction
        /// fails. A missing UpdateUrl setting passes null to WebRequest.Create, which throws inside
        /// DownloadFile and counts as a download failure.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            btn1.Visibility = Visibility.Hidden;
            btn2.Visibility = Visibility.Hidden;
            this.txt1.Foreground = Brushes.White;
            txtErr.Text = "";
            bool flag = DownloadFile(System.Configuration.ConfigurationManager.AppSettings["UpdateUrl"]);
            if (flag == false)
            {
                btn1.Visibility = Visibility.Visible;
                btn2.Visibility = Visibility.Visible;
            }
            else
            {

                txt1.Text = "下载成功";
                Thread.Sleep(0);
                txt1.Foreground = Brushes.Green;
                txt4.Foreground = Brushes.White;
                txt2.Foreground = Brushes.White;

                flag = DecompressFile(saveFilePath);
                if (flag == false)
                {
                    txt2.Text = "解压文件失败";
                    txt2.Foreground = Brushes.Red;
                    btn1.Visibility = Visibility.Visible;
                    btn2.Visibility = Visibility.Visible;
                }
                else
                {
                    // txt4 and txt2 turn green to mark extraction done, and txt5 and txt3 turn
                    // white as the move step begins.
                    txt4.Foreground = Brushes.Green;
                    txt2.Foreground = Brushes.Green;
                    txt5.Foreground = Brushes.White;
                    txt3.Foreground = Brushes.White;

                    flag = MoveFile();
                }

            }
        }

        bool MoveFile()
        {
            return false;
        }

        /// <summary>
        /// 解压缩文件包
        /// </summary>
        /// <param name="zipFilePath">压缩文件位置</param>
        private bool DecompressFile(string zipFilePath)
        {
            //判断压缩文件是否存在
            if (!File.Exists(zipFilePath))
            {
                // A missing zip is reported with its own message before any extraction is
                // attempted.
                txtErr.Text = "压缩文件不存在！";
                return false;
            }
            try
            {
                // Extracts entries directly into the working directory, overwriting files of the
                // same name; directory entries only create folders. Each path is checked by
                // ResolveEntryPath, so an entry outside the working directory aborts with false
                // and its reason in txtErr, while files extracted before it stay in place.
                using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFilePath)))
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);
                        //生成解压目录
                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(ResolveEntryPath(Environment.CurrentDirectory, directoryName));
                        }
                        if (fileName != String.Empty)
                        {
                            //解压文件到指定的目录
                            using (FileStream streamWriter = File.Create(ResolveEntryPath(Environment.CurrentDirectory, entry.Name)))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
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
            catch (Exception ex)
            {
                txtErr.Text = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same containment rule as MainPage.ResolveEntryPath: the entry must resolve to baseDir or
        /// below, compared ignoring case with trailing separators normalised, otherwise IOException
        /// is thrown.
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

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Button_Click1(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
