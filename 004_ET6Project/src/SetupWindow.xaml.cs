/*
 * Builds MainWindow, loads its modules and runs StockPage.AddStock. If ShowAnnounceOnSetup is set,
 * it selects the last orders tab. It then makes MainWindow the application's main window and
 * closes itself.
 */
using System;
using System.Windows;
using TALDETOR.Products;
using TALDETOR.Utils;

namespace ET6Project
{
    /// <summary>
    /// 登录后加载主窗口的模块，打开主窗口后关闭自己
    /// </summary>
    public partial class SetupWindow : Window
    {
        public SetupWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Running in ContentRendered means this window is drawn before the loading work begins.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            var main = new MainWindow();
            main.LoadModules();
            StockPage.AddStock();
            if (Config.ShowAnnounceOnSetup)
                main.tabOrders.SelectedIndex = main.tabOrders.Items.Count - 1;
            Application.Current.MainWindow = main;
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            main.Show();
            Close();
        }
    }
}
