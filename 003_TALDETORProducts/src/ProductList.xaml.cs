/*
 * Shows the shared product list in a data grid and turns clicks on it into chart tabs, order
 * dialogs and product info dialogs. GetSingle hands out one stored instance, and the close handler
 * detaches the grid from DataProvider.ProductList, removes the control from
 * UIElements.ProductPanel and clears that instance so the next GetSingle builds a fresh one. Row
 * selection stores the chosen ProductInfo, which the context menu handler reads. Selection and
 * right-click both enable the second and third menu items only when the product's IsBuy text is
 * "true" in any letter case. Sizing and closing clicks are passed on to the host through two
 * events.
 */
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

namespace TALDETOR.Products
{
    /// <summary>
    /// ProductList.xaml 的交互逻辑
    /// </summary>
    public partial class ProductList : UserControl
    {
        /// <summary>
        /// 点击了还原按钮
        /// </summary>
        public event MouseButtonEventHandler SizingButtonClicked;
        /// <summary>
        /// 点击了关闭按钮
        /// </summary>
        public event MouseButtonEventHandler CloseButtonClicked;
        /// <summary>
        /// Holds the one control handed out by GetSingle; it is reset to null when the control is
        /// closed.
        /// </summary>
        private static ProductList instance = null;
        /// <summary>
        /// The constructor is private so that instances come only from GetSingle.
        /// </summary>
        private ProductList()
        {
            InitializeComponent();
            // This runs after InitializeComponent because grid1 and its "rowMenu" resource exist
            // only once the XAML is loaded; the menu is kept so its items can be enabled or
            // disabled later.
            menu = this.grid1.FindResource("rowMenu") as ContextMenu;
            grid1.ItemsSource = DataProvider.ProductList;
        }
        /// <summary>
        /// Creates the control on first use, or again after a close has cleared the stored
        /// instance.
        /// </summary>
        public static ProductList GetSingle()
        {
            if (instance == null)
                instance = new ProductList();
            return instance;
        }
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 点击了字段设置
            ColumnSet set = new ColumnSet(this.grid1);
            set.ShowDialog();
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            if (SizingButtonClicked != null)
                SizingButtonClicked(sender, e);
        }
        private void newChart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The product id comes from the TextBlock's Tag; ids of zero or below end the handler.
            int productId = (sender as TextBlock).Tag.ToString().ToInt(0);
            if (productId <= 0)
                return;

            // If no product has this id, FirstOrDefault returns null and no chart is opened; if
            // several match, the first one is used.
            ProductInfo product = DataProvider.ProductList.Where(p => p.ProductId == productId).FirstOrDefault();
            if (product == null)
                return;
            StockPage.AddStock(product.ProductName, productId, product.ProductCode);
        }

        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // The grid is first unbound from the shared product list, then removed from the panel.
            // Clearing the instance afterwards makes the next GetSingle call build a new control
            // rather than return this closed one.
            this.grid1.ItemsSource = null;
            TALDETOR.Utils.UIElements.ProductPanel.Children.Remove(this);
            instance = null;
            // 点击了关闭
            if (CloseButtonClicked != null)
                CloseButtonClicked(sender, e);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // A menu action needs a product already stored by grid1_SelectionChanged.
            if (selectedProduct == null)
                return;
            // The action is chosen by the clicked item's header text, so these strings must match
            // the menu headers exactly.
            string header = (sender as MenuItem).Header.ToString();
            if (header == "新开图表")
            {
                StockPage.AddStock(selectedProduct.ProductName, selectedProduct.ProductId, selectedProduct.ProductCode);
            }
            else if (header == "交易订单")// 交易委托单
            {
                // Both order items open CreateOrder for the selected product; the first argument
                // is 0 here and 1 for the conditional order item.
                CreateOrder orderView = new CreateOrder(0, 0, selectedProduct.ProductId, 0);
                orderView.Owner = Application.Current.MainWindow;
                orderView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                orderView.ShowDialog();
            }
            else if (header == "委托订单")// 条件委托单
            {
                CreateOrder orderView = new CreateOrder(1, 0, selectedProduct.ProductId, 0);
                orderView.Owner = Application.Current.MainWindow;
                orderView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                orderView.ShowDialog();
            }
            else if (header == "商品信息")// 商品信息
            {
                ViewProductInfo productInfo = new ViewProductInfo(selectedProduct.ProductId);
                productInfo.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                productInfo.Owner = Application.Current.MainWindow;
                productInfo.ShowDialog();
            }
        }

        private void buyOrder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An id of 0 ends the handler before any dialog opens; the buy handler passes 0 as
            // CreateOrder's second argument and the sell handler passes 1.
            int productId = (sender as TextBlock).Tag.ToInt(0);
            if (productId == 0)
                return;

            CreateOrder orderView = new CreateOrder(0, 0, productId, 0);
            orderView.Owner = Application.Current.MainWindow;
            orderView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            orderView.ShowDialog();
        }

        private void sellOrder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int productId = (sender as TextBlock).Tag.ToInt(0);
            if (productId == 0)
                return;
            CreateOrder orderView = new CreateOrder(0, 1, productId, 0);
            orderView.Owner = Application.Current.MainWindow;
            orderView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            orderView.ShowDialog();
        }

        private void grid1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Item states are worked out again on right-click using the same rule as on selection:
            // for example, IsBuy "True" enables items 1 and 2, while null or "false" disables
            // them.
            if (selectedProduct != null)
            {
                (menu.Items[1] as MenuItem).IsEnabled = (selectedProduct.IsBuy ?? "").ToLower() == "true";
                (menu.Items[2] as MenuItem).IsEnabled = (selectedProduct.IsBuy ?? "").ToLower() == "true";
            }
            else
            {
                (menu.Items[1] as MenuItem).IsEnabled = false;
                (menu.Items[2] as MenuItem).IsEnabled = false;
            }
        }
        /// <summary>
        /// Set by grid1_SelectionChanged and read by the menu and right-click handlers.
        /// </summary>
        ProductInfo selectedProduct = null;
        ContextMenu menu = null;
        private void grid1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedProduct = this.grid1.SelectedItem as ProductInfo;
            if (selectedProduct != null)
            {
                (menu.Items[1] as MenuItem).IsEnabled = (selectedProduct.IsBuy ?? "").ToLower() == "true";
                (menu.Items[2] as MenuItem).IsEnabled = (selectedProduct.IsBuy ?? "").ToLower() == "true";
            }
            else
            {
                (menu.Items[1] as MenuItem).IsEnabled = false;
                (menu.Items[2] as MenuItem).IsEnabled = false;
            }
        }
    }
}
