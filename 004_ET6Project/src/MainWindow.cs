/*
 * Main trading window with three areas: a product list column, a tab strip of stock chart pages,
 * and a bottom tab strip holding order, news and announcement panels. The user can maximize, hide
 * and reopen these areas. The constructor publishes the panels and the chart tab's size and close
 * handlers through UIElements, and subscribes to HttpHelper's connection events to swap the signal
 * icon. LoadModules builds every panel from its GetSingle instance and ticks the menuWindow entry
 * at that panel's fixed index. The isNormalLayout flag is shared by all size and close handlers: a
 * size click on a normal layout maximizes one area, and the next one calls RestoreLayout.
 */
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Orders;
using TALDETOR.Products;
using TALDETOR.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using TALDETOR.News;
using Microsoft.Win32;

namespace ET6Project
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// True only while the grid has its default sizes. Every maximize and every close sets it
        /// false, so the next size click on any panel restores the default layout rather than
        /// maximizing.
        /// </summary>
        private bool isNormalLayout = true;
        private ImageBrush brushSignal, brushNoSignal;
        /// <summary>
        /// Read once at construction. Only the funds-menu check below uses it; order_Click reads
        /// UserInfoProvider.User again at click time.
        /// </summary>
        private UserInfo user = UserInfoProvider.User;
        public MainWindow()
        {
            InitializeComponent();
            brushNoSignal = this.FindResource("BrushNoSignal") as ImageBrush;
            brushSignal = this.FindResource("BrushSignal") as ImageBrush;
            // The funds menu is visible only when AccountType is exactly "1" or "实盘". Any other
            // value, including null, collapses it.
            menuCash.Visibility = (user.AccountType == "1" || user.AccountType == "实盘") ? Visibility.Visible : Visibility.Collapsed;
            // These assignments let other code add stock tabs to tabStocks and wire their size and
            // close buttons back to sizeButton_MouseLeftButtonDown and
            // closeButton_MouseLeftButtonDown of this window.
            UIElements.StockPanel = tabStocks;
            UIElements.ProductPanel = productList;
            UIElements.OrderPanel = tabOrders;
            UIElements.SizingButtonClicked = new MouseButtonEventHandler(sizeButton_MouseLeftButtonDown);
            UIElements.CloseButtonClicked = new MouseButtonEventHandler(closeButton_MouseLeftButtonDown);
            statusInfo.DataContext = UserInfoProvider.User;
            // The handlers update controls only through Dispatcher.Invoke, so raising these events
            // from a non-UI thread is supported.
            HttpHelper.RemoteServerDisConnect += new RemoteServerConnectHandler(HttpHelper_RemoteServerDisConnect);
            HttpHelper.RemoteServerReConnect += new RemoteServerConnectHandler(HttpHelper_RemoteServerReConnect);
        }

        /// <summary>
        /// Each Add method selects its own new tab, so after the calls the announcement tab would
        /// be selected. The final step re-selects index 0, the held-orders tab, because
        /// AddWareOrder is the first method that adds a tab to tabOrders.
        /// </summary>
        public void LoadModules()
        {
            this.AddProductList();
            this.AddWareOrder();
            this.AddEnOrder();
            this.AddHistoryOrder();
            this.AddNews();
            this.AddAnnounce();
			if (tabOrders.Items.Count >= 1)
			{
				tabOrders.SelectedIndex = 0;
			}
        }

        /// <summary>
        /// The sender is a Windows Forms ToolStripItem whose Tag holds the interval code.
        /// string.Concat turns a null Tag into an empty string, which still becomes page.Interval
        /// but matches no case, so the header is left unchanged. Example: Tag "15MINUTE" sets
        /// Interval to "15MINUTE" and the header to ProductName + "-15分钟".
        /// </summary>
        private void funcMenu_TimeTickClick(object sender, EventArgs e)
        {
            if (tabStocks.Items.Count < 1||tabStocks.SelectedItem==null)
                return;
            TabItem tab = tabStocks.SelectedItem as TabItem;
            // If the selected tab does not hold a StockPage, page is null and nothing changes.
            StockPage page = tab.Content as StockPage;
            string interval = string.Concat((sender as System.Windows.Forms.ToolStripItem).Tag);
            if (page != null)
            {
                page.Interval = interval;
                switch (interval)
                {
                    case "01MINUTE":
                        tab.Header = page.ProductName + "-1分钟";
                        break;
                    case "05MINUTE":
                        tab.Header = page.ProductName + "-5分钟";
                        break;
                    case "15MINUTE":
                        tab.Header = page.ProductName + "-15分钟";
                        break;
                    case "30MINUTE":
                        tab.Header = page.ProductName + "-30分钟";
                        break;
                    case "01HOUR":
                        tab.Header = page.ProductName + "-1小时";
                        break;
                    case "04HOUR":
                        tab.Header = page.ProductName + "-4小时";
                        break;
                    case "01DAILY":
                        tab.Header = page.ProductName + "-1天";
                        break;
                    case "01WEEKLY":
                        tab.Header = page.ProductName + "-1周";
                        break;
                    case "01MONTHLY":
                        tab.Header = page.ProductName + "-1个月";
                        break;
                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke blocks until the UI thread has applied the icon and tooltip. Any
        /// exception from that call is swallowed, so the event never throws back into HttpHelper.
        /// </summary>
        private void HttpHelper_RemoteServerReConnect()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    signal.Background = brushSignal;
                    signal.ToolTip = "与远程服务器通信正常";
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Mirror of the reconnect handler. It switches to the no-signal brush and the error
        /// tooltip, and swallows exceptions the same way.
        /// </summary>
        private void HttpHelper_RemoteServerDisConnect()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    signal.Background = brushNoSignal;
                    signal.ToolTip ="与远程服务器通信异常，请检查网络连接！";
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Default layout: the product column is 450 px, the chart column takes the remaining
        /// width, the order row is 200 px and the chart row takes the remaining height. A product
        /// column or order row that was closed to zero reopens here as well.
        /// </summary>
        private void RestoreLayout()
        {
            this.col0.Width = new GridLength(450);
            this.col1.Width = new GridLength(100, GridUnitType.Star);
            this.row2.Height = new GridLength(200, GridUnitType.Pixel);
            row1.Height = new GridLength(100, GridUnitType.Star);
            this.isNormalLayout = true;
        }

        /// <summary>
        /// GetSingle returns one shared instance. The -= before each += keeps exactly one
        /// subscription however often this runs, because removing a handler that is not attached
        /// does nothing.
        /// </summary>
        public void AddProductList()
        {
            ProductList product = ProductList.GetSingle();
            product.SizingButtonClicked -= new MouseButtonEventHandler(ProductSizeButtonClicked);
            product.SizingButtonClicked += new MouseButtonEventHandler(ProductSizeButtonClicked);
            product.CloseButtonClicked -= new MouseButtonEventHandler(ProductCloseButtonClicked);
            product.CloseButtonClicked += new MouseButtonEventHandler(ProductCloseButtonClicked);
            product.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            product.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // The shared control is added directly to productList. MenuItem_Click calls this only
            // when productList has no children, so the same control is never added twice.
            productList.Children.Add(product);
            // Value is 0 after a close (0 px) and after a chart maximize (0*). Either way the
            // column reopens at 450 px.
            if (this.col0.Width.Value == 0)
            {
                this.col0.Width = new GridLength(450);
            }
            (this.menuWindow.Items[0] as MenuItem).IsChecked = true;
        }

        /// <summary>
        /// Each call wraps the shared WareOrder in a new TabItem. MenuItem_Click first looks for an
        /// existing tab whose Content is a WareOrder and selects it instead, so one control is
        /// never hosted by two tabs. menuWindow index 1 must be the held-orders menu item.
        /// </summary>
        public void AddWareOrder()
        {
            WareOrder wareOrder = WareOrder.GetSingle();
            wareOrder.SizingButtonClicked -= new MouseButtonEventHandler(OrderSizeButtonClicked);
            wareOrder.SizingButtonClicked += new MouseButtonEventHandler(OrderSizeButtonClicked);
            wareOrder.CloseButtonClicked -= new MouseButtonEventHandler(OrderCloseButtonClicked);
            wareOrder.CloseButtonClicked += new MouseButtonEventHandler(OrderCloseButtonClicked);
            TabItem wareTab = new TabItem();
            wareTab.Padding = new Thickness(0);
            wareTab.Margin = new Thickness(0);
            wareTab.Header = "在手订单";
            wareTab.Content = wareOrder;
            this.tabOrders.Items.Add(wareTab);
            // Reopens the order row at 200 px if it was closed or collapsed by a maximize of
            // another area.
            if (this.row2.Height.Value == 0)
            {
                this.row2.Height = new GridLength(200);
            }
            (this.menuWindow.Items[1] as MenuItem).IsChecked = true;
            this.tabOrders.SelectedItem = wareTab;
        }
        /// <summary>
        /// Same pattern as AddWareOrder for the EnOrderPage panel. It ticks menuWindow index 2 and
        /// selects the new tab.
        /// </summary>
        public void AddEnOrder()
        {
            EnOrderPage enOrder = EnOrderPage.GetSingle();
            enOrder.SizingButtonClicked -= new MouseButtonEventHandler(OrderSizeButtonClicked);
            enOrder.SizingButtonClicked += new MouseButtonEventHandler(OrderSizeButtonClicked);
            enOrder.CloseButtonClicked -= new MouseButtonEventHandler(OrderCloseButtonClicked);
            enOrder.CloseButtonClicked += new MouseButtonEventHandler(OrderCloseButtonClicked);
            TabItem entrustTab = new TabItem();
            entrustTab.Padding = new Thickness(0);
            entrustTab.Margin = new Thickness(0);
            entrustTab.Header = "委托订单";
            entrustTab.Content = enOrder;
            this.tabOrders.Items.Add(entrustTab);
            if (this.row2.Height.Value == 0)
            {
                this.row2.Height = new GridLength(200);
            }
            (this.menuWindow.Items[2] as MenuItem).IsChecked = true;
            tabOrders.SelectedItem = entrustTab;
        }
        /// <summary>
        /// Same pattern for HistoryOrder. It ticks menuWindow index 3 and selects the new tab.
        /// </summary>
        public void AddHistoryOrder()
        {
            HistoryOrder historyOrder = HistoryOrder.GetSingle();
            historyOrder.SizingButtonClicked -= new MouseButtonEventHandler(OrderSizeButtonClicked);
            historyOrder.SizingButtonClicked += new MouseButtonEventHandler(OrderSizeButtonClicked);
            historyOrder.CloseButtonClicked -= new MouseButtonEventHandler(OrderCloseButtonClicked);
            historyOrder.CloseButtonClicked += new MouseButtonEventHandler(OrderCloseButtonClicked);
            TabItem historyTab = new TabItem();
            historyTab.Padding = new Thickness(0);
            historyTab.Margin = new Thickness(0);
            historyTab.Header = "历史订单";
            historyTab.Content = historyOrder;
            this.tabOrders.Items.Add(historyTab);
            if (this.row2.Height.Value == 0)
            {
                this.row2.Height = new GridLength(200);
            }
            (this.menuWindow.Items[3] as MenuItem).IsChecked = true;
            tabOrders.SelectedItem = historyTab;
        }

		/// <summary>
		/// The news page reuses the order size and close handlers, so it maximizes and closes the
		/// bottom row exactly like the order tabs. It ticks menuWindow index 4.
		/// </summary>
		public void AddNews()
		{
			NewPage page = NewPage.GetSingle();
			page.SizingButtonClicked -= new MouseButtonEventHandler(OrderSizeButtonClicked);
			page.SizingButtonClicked += new MouseButtonEventHandler(OrderSizeButtonClicked);
			page.CloseButtonClicked -= new MouseButtonEventHandler(OrderCloseButtonClicked);
			page.CloseButtonClicked += new MouseButtonEventHandler(OrderCloseButtonClicked);
			TabItem tabNews = new TabItem();
			tabNews.Padding = new Thickness(0);
			tabNews.Margin = new Thickness(0);
			tabNews.Header = "新闻资讯";
			tabNews.Content = page;
			tabOrders.Items.Add(tabNews);
			if (this.row2.Height.Value == 0)
			{
				this.row2.Height = new GridLength(200);
			}
			(this.menuWindow.Items[4] as MenuItem).IsChecked = true;
			tabOrders.SelectedItem = tabNews;
		}

		/// <summary>
		/// Same as AddNews for the announcement page. It ticks menuWindow index 5.
		/// </summary>
		public void AddAnnounce()
		{
			AnnouncePage page = AnnouncePage.GetSingle();
			page.SizingButtonClicked -= new MouseButtonEventHandler(OrderSizeButtonClicked);
			page.SizingButtonClicked += new MouseButtonEventHandler(OrderSizeButtonClicked);
			page.CloseButtonClicked -= new MouseButtonEventHandler(OrderCloseButtonClicked);
			page.CloseButtonClicked += new MouseButtonEventHandler(OrderCloseButtonClicked);
			TabItem tabAnnounce = new TabItem();
			tabAnnounce.Padding = new Thickness(0);
			tabAnnounce.Margin = new Thickness(0);
			tabAnnounce.Header = "系统公告";
			tabAnnounce.Content = page;
			tabOrders.Items.Add(tabAnnounce);
			if (this.row2.Height.Value == 0)
			{
				this.row2.Height = new GridLength(200);
			}
			(this.menuWindow.Items[5] as MenuItem).IsChecked = true;
			tabOrders.SelectedItem = tabAnnounce;
		}

        /// <summary>
        /// Only the column width goes to zero; the product control stays in productList.
        /// isNormalLayout is set false, so the next size click on any panel runs RestoreLayout,
        /// which reopens the column at 450 px.
        /// </summary>
        private void ProductCloseButtonClicked(object sender, MouseButtonEventArgs e)
        {
            this.col0.Width = new GridLength(0);
            isNormalLayout = false;
            (this.menuWindow.Items[0] as MenuItem).IsChecked = false;
        }

        private void ProductSizeButtonClicked(object sender, MouseButtonEventArgs e)
        {
            this.SetProductLayout();
        }

        private void OrderSizeButtonClicked(object sender, MouseButtonEventArgs e)
        {
            this.SetOrderLayout();
        }

        /// <summary>
        /// The order row collapses only if tabOrders already has no tabs when this runs. The menu
        /// entry is then unticked by matching the sender's Tag, e.g. "ware", against each menu
        /// item's Tag. The sender must be a TextBlock with a non-null Tag.
        /// </summary>
        private void OrderCloseButtonClicked(object sender, MouseButtonEventArgs e)
        {
            if (this.tabOrders.Items.Count == 0)
            {
                this.row2.Height = new GridLength(0);
                isNormalLayout = false;
            }
            string tag = (sender as TextBlock).Tag.ToString();
            foreach (MenuItem item in this.menuWindow.Items)
            {
                if (item.Tag.ToString() == tag)
                {
                    item.IsChecked = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Maximize gives the product column 100* and the chart column 0*, and hides the order row.
        /// row1 keeps its height, so the product list fills the whole top row. A second call, or
        /// any call after another maximize or close, restores the defaults.
        /// </summary>
        private void SetProductLayout()
        {
            if (this.isNormalLayout)
            {
                this.col1.Width = new GridLength(0, GridUnitType.Star);
                this.col0.Width = new GridLength(100, GridUnitType.Star);
                this.row2.Height = new GridLength(0);
                this.isNormalLayout = false;
            }
            else
            {
                this.RestoreLayout();
            }
        }

        /// <summary>
        /// Maximize hides the chart row and gives the order row 100*. Each StockPage gets
        /// HideGraphic while hidden and ShowGraphic after RestoreLayout. Tabs whose Content is not
        /// a StockPage are skipped.
        /// </summary>
        private void SetOrderLayout()
        {
            if (this.isNormalLayout)
            {
                row1.Height = new GridLength(0);
                this.row2.Height = new GridLength(100, GridUnitType.Star);
                this.isNormalLayout = false;
                if (tabStocks.Items.Count > 0)
                {
                    foreach (TabItem item in tabStocks.Items)
                    {
                        StockPage sp = item.Content as StockPage;
                        if (sp != null)
                        {
                            sp.HideGraphic();
                        }
                    }
                }
            }
            else
            {
                this.RestoreLayout();
                if (tabStocks.Items.Count > 0)
                {
                    foreach (TabItem item in tabStocks.Items)
                    {
                        StockPage sp = item.Content as StockPage;
                        if (sp != null)
                        {
                            sp.ShowGraphic();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Tag picks the panel and the clicked item is ticked first. For a tab panel, an
        /// existing tab whose Content has the matching type is selected and the method returns.
        /// Otherwise the panel is rebuilt through its Add method. "product" rebuilds only when
        /// productList is empty. Unknown tags only tick the item.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = (sender as MenuItem);
            string tag = menuItem.Tag.ToString();
            menuItem.IsChecked = true;
            switch (tag)
            {
                case "product":
                    if (productList.Children.Count < 1)
                    {
                        this.AddProductList();
                    }
                    break;
                case "ware":
                    foreach (TabItem item in tabOrders.Items)
                    {
                        if (item.Content is WareOrder)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                    this.AddWareOrder();
                    break;
                case "entrust":
                    foreach (TabItem item in tabOrders.Items)
                    {
                        if (item.Content is EnOrderPage)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                    this.AddEnOrder();
                    break;
                case "history":
                    foreach (TabItem item in tabOrders.Items)
                    {
                        if (item.Content is HistoryOrder)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                    this.AddHistoryOrder();
                    break;
                case "news":
                    foreach (TabItem item in tabOrders.Items)
                    {
                        if (item.Content is NewPage)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                    this.AddNews();
                    break;
                case "announce":
                    foreach (TabItem item in tabOrders.Items)
                    {
                        if (item.Content is AnnouncePage)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                    this.AddAnnounce();
                    break;
            }
        }

        /// <summary>
        /// Handler for the chart area's size button, published through UIElements. On the default
        /// layout it gives the chart column all the width (col0 0*, col1 100*) and hides the order
        /// row; otherwise it restores the defaults.
        /// </summary>
        private void sizeButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.isNormalLayout)
            {
                this.col0.Width = new GridLength(0, GridUnitType.Star);
                this.col1.Width = new GridLength(100, GridUnitType.Star);
                this.row2.Height = new GridLength(0);
                this.isNormalLayout = false;
            }
            else
            {
                this.RestoreLayout();
            }
        }

        /// <summary>
        /// Assumes the selected item is a TabItem holding a StockPage. The page's CloseThread runs
        /// before its tab is removed. Removing the tab changes the selection, which
        /// tabStocks_SelectionChanged then picks up.
        /// </summary>
        private void closeButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.tabStocks.Items.Count > 0)
            {
                ((this.tabStocks.SelectedItem as TabItem).Content as StockPage).CloseThread();
                this.tabStocks.Items.Remove(this.tabStocks.SelectedItem);
            }
        }

        /// <summary>
        /// The null-conditional chain makes this a no-op when no tab is selected or the tab holds
        /// no StockPage. Otherwise the page is asked to Draw(10).
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ((this.tabStocks.SelectedItem as TabItem)?.Content as StockPage)?.Draw(10);
        }

        /// <summary>
        /// Keeps funcMenu pointed at the chart on the selected tab. It is cleared to null when the
        /// strip is empty or has no selection, e.g. after the last chart is closed.
        /// </summary>
        private void tabStocks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (tabStocks.Items.Count == 0 || tabStocks.SelectedItem == null)
			{
				funcMenu.StockChart = null; 
				return;
			}
			funcMenu.StockChart = (tabStocks.SelectedItem as TabItem).Content as StockPage;
        }

        /// <summary>
        /// The popup lives in statusInfo's resources and opens above blockInfo. Popup_MouseLeave
        /// closes it again.
        /// </summary>
        private void blockInfo_MouseEnter(object sender, MouseEventArgs e)
        {
            Popup popInfo = statusInfo.Resources["popInfo"] as Popup;
            if (popInfo != null)
            {
                popInfo.Placement = PlacementMode.Top;
                popInfo.PlacementTarget = blockInfo;
                popInfo.IsOpen = true;
                popInfo.Focus();
            }
        }

        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Popup).IsOpen = false;
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
           this.Close();
        }

        /// <summary>
        /// Password change runs as a modal dialog centered on this window.
        /// </summary>
        private void modify_Click(object sender, RoutedEventArgs e)
        {
            ModifyPwd modifyPwd = new ModifyPwd();
            modifyPwd.Owner = this;
            modifyPwd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            modifyPwd.ShowDialog();
        }

        /// <summary>
        /// Only an explicit false result cancels closing. True, or null when the dialog closes
        /// without a result, lets the window close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ConfirmWindow confirm = new ConfirmWindow("确定要退出系统吗？", "提示");
            var ret = confirm.ShowDialog();
            if (ret.GetValueOrDefault()==false&&ret.HasValue)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// The Tag chooses the dialog: "template" opens ChartTemplate and "pre" opens SystemConfig,
        /// both modal and centered on this window. Other tags do nothing.
        /// </summary>
        private void setting_Click(object sender, RoutedEventArgs e)
        {
            string tag = (sender as MenuItem).Tag.ToString();
            switch (tag)
            {
                case "template":
                    ChartTemplate template = new ChartTemplate();
                    template.Owner = this;
                    template.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    template.ShowDialog();
                    break;
                case "pre":
                    SystemConfig config = new SystemConfig();
                    config.Owner = this;
                    config.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    config.ShowDialog();
                    break;
            }
        }

		private void cash_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                // The host comes from HttpHelper.IpAddr when the menu item is clicked, combined
                // with a fixed port and path.
                string url = "http://" + HttpHelper.IpAddr + ":886/Index/Login";
                new Cash(url) { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner }.ShowDialog();
            }
            catch (Exception)
            {
                // The funds page's browser control throws when the system's browser component
                // cannot be started. That case is reported here instead of crashing.
                MessageBox.Show("请求您的IE浏览器失败，请检查您的操作系统！", "提示");
            }
		}

		private void report_Click(object sender, RoutedEventArgs e)
		{
			// The Tag is "1" for the daily report and "3" for the monthly report. A non-numeric
			// Tag throws FormatException.
			int reportType = int.Parse((sender as MenuItem).Tag.ToString().Trim());
			ReportWindow dialog = new ReportWindow(reportType);
			if (dialog != null)
			{
                dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
				dialog.Owner = this;
				dialog.ShowDialog();
			}
		}

        /// <summary>
        /// Nothing happens unless the user may trade and at least one product has IsBuy equal to
        /// the string "True", which is compared case-sensitively. The first such product is used.
        /// The header "交易订单" passes 0 as CreateOrder's first argument and "委托订单" passes 1; any
        /// other header does nothing.
        /// </summary>
        private void order_Click(object sender, RoutedEventArgs e)
        {
            if (!UserInfoProvider.User.AllowTrade)
                return;
            string header = (sender as MenuItem).Header.ToString();
            ProductInfo productInfo = DataProvider.ProductList.Where(p => p.IsBuy == "True").FirstOrDefault();
            if (productInfo == null)
                return;
            if (header == "交易订单")
            {
                CreateOrder co = new CreateOrder(0, 0, productInfo.ProductId, 0);
                // The dialog's owner is Application.Current.MainWindow, not necessarily this
                // instance.
                co.Owner = Application.Current.MainWindow;
                co.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                co.ShowDialog();
            }
            else if (header == "委托订单")
            {
                CreateOrder co = new CreateOrder(1, 0, productInfo.ProductId, 0);
                co.Owner = Application.Current.MainWindow;
                co.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                co.ShowDialog();
            }
        }

        /// <summary>
        /// The "about" and "service" tags each start a process with the string from the AboutUrl or
        /// ServiceUrl resource. FindResource throws if the key is missing, and any other tag is
        /// ignored.
        /// </summary>
        private void service_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            string tag = item.Tag.ToString();
            if (tag == "about")
            {
                Process.Start(FindResource("AboutUrl").ToString());
            }
            else if (tag == "service")
            {
                Process.Start(FindResource("ServiceUrl").ToString());
            }
        }
    }
}
