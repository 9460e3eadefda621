/*
 * Hosts a browser control in a WPF window with script error dialogs, the right-click menu and
 * drag-and-drop turned off, and can load a given URL on creation.
 */
using System.Windows;
using System.Windows.Controls;

namespace TALDETOR.Products
{
    /// <summary>
    /// Cash.xaml 的交互逻辑
    /// </summary>
    public partial class Cash : Window
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cash()
        {
            InitializeComponent();

            // These settings must come after InitializeComponent, which creates webBrowser.
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.WebBrowserShortcutsEnabled = true;
            this.webBrowser.AllowWebBrowserDrop = false;
        }

        /// <summary>
        /// Repeats the parameterless setup, so a settings change must be made in both constructors.
        /// </summary>
        public Cash(string url)
        {
            InitializeComponent();

            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.WebBrowserShortcutsEnabled = true;
            this.webBrowser.AllowWebBrowserDrop = false;
            // Navigation comes last so the first page loads with the settings above already
            // applied.
            this.webBrowser.Navigate(url);
        }
        #endregion
    }
}
