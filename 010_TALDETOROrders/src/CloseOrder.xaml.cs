/*
 * Shows one order's latest close price and, on confirm, sends a closeorder request for that order
 * at that price, then reports the server's answer in a popup. The order given to the constructor
 * is the DataContext for the XAML bindings and also supplies the id and price that are sent. The
 * hidden text box bound to LastClose raises TextBox_TextChanged, which splits the price into a
 * large integer part and a smaller fraction.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;

namespace TALDETOR.Orders
{
    /// <summary>
    /// CloseOrder.xaml 的交互逻辑
    /// </summary>
    public partial class CloseOrder : Window
    {
        public CloseOrder()
        {
            InitializeComponent();
        }

        private OrderInfo currentOrder = null;

        /// <summary>
        /// Keeps the order so the confirm handler can read OrderID and LastClose when it is
        /// clicked.
        /// </summary>
        public CloseOrder(OrderInfo order)
        {
            InitializeComponent();
            currentOrder = order;
            this.DataContext = order;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(txt.Text)) return;

            try
            {
                // "123.45" gives txtInt "123" and txtFloat ".45"; with no '.', txtFloat is empty.
                var parts = txt.Text.Split(new char[] { '.' });

                txtInt.Text = parts[0];
                txtFloat.Text = parts.Length > 1 ? "." + parts[1] : "";
            }
            catch
            {

            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("RequestType", "closeorder");
            parameters.Add("OrderId", currentOrder.OrderID);
            parameters.Add("ClosePrice", currentOrder.LastClose);
            // Hiding OK while the request is pending blocks a second submit; each outcome below
            // shows it again.
            btnOk.Visibility = System.Windows.Visibility.Collapsed;
            HttpHelper.DownloadStringAsync(parameters, (s, ev) =>
            {
                if (HttpHelper.ExceptionOccur(ev))
                {
                    PopupManager.ShowDialog("平仓失败", PopupStyle.Warning, "失败");
                    btnOk.Visibility = System.Windows.Visibility.Visible;
                    return;
                }
                var jr = JsonHelper.DeserializeResult(ev.Result);
                // Success needs a parsed result whose Success is exactly the string "true"; a null
                // result shows the fixed failure text.
                if (jr != null && jr.Success == "true")
                {
                    PopupManager.ShowDialog("平仓成功", PopupStyle.Success, "成功");
                    btnOk.Visibility = System.Windows.Visibility.Visible;
                    this.Close();
                    HistoryOrder.GetSingle().GetData();
                }
                else
                {
                    PopupManager.ShowDialog(jr != null ? jr.Message : "平仓失败", PopupStyle.Warning, "失败");
                    btnOk.Visibility = System.Windows.Visibility.Visible;
                }
            });

        }
    }
}
