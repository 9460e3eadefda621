/*
 * Edits the profit and loss offsets of one order. Each offset is entered in a numeric box (pips1,
 * pips2), switched on by a check box (cb1, cb2), and shown as OpenPrice plus the offset. The
 * constructor binds the order and product, calls SetNumber to set each side's allowed range from
 * the product's ProfitSize and LossSize and the order's Deal, and then loads any nonzero saved
 * offsets. Every key press, value change or check-box click runs TestNumber and recolours the box.
 * It then calls SetTextBlock, which redraws the target prices and enables OK only when each
 * checked side passes. btnOk_Click posts an editorder request asynchronously and closes the window
 * when the server reports success.
 */
using System;
using System.Windows;
using TALDETOR.Utils;
using TALDETOR.DataModels;
using TALDETOR.Controls;
using System.Windows.Controls;
using System.Collections.Specialized;

namespace TALDETOR.Products
{
    /// <summary>
    /// ModifyOrder.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyOrder : Window
    {
        /// <summary>
        /// Read once, when the window is created; its Scale sets the boxes' decimal places and
        /// increment and the fraction-digit limit in TestNumber.
        /// </summary>
        private UserInfo user = UserInfoProvider.User;
        private ProductInfo product = null;
        private OrderInfo order = null;

         /// <summary>
         /// The inclusive bounds each box's value must fall within, written only by SetNumber; they
         /// are passed to TestNumber as max first, then min.
         /// </summary>
         private decimal pips1MinValue = 0;
       
        private decimal pips1MaxValue = 0;
       
        private decimal pips2MinValue = 0;
        
        private decimal pips2MaxValue = 0;
        
        /// <summary>
        /// Scratch result of the float TestNumber overload; it carries nothing between calls.
        /// </summary>
        private float parsedFloat = 0;
        
        /// <summary>
        /// Result of the last TestNumber run for each side, kept so SetTextBlock can combine it
        /// with its own target-price check.
        /// </summary>
        private bool isValidProfit = true;

        private bool isValidLoss = true;
        /// <summary>
        /// targetPrice, basePrice and parsedDecimal are scratch values shared by SetTextBlock and
        /// TestNumber; they carry nothing between calls.
        /// </summary>
        private decimal targetPrice = 0;
        /// <summary>
        /// Per-call outcomes inside SetTextBlock, reset to true at its start; an unchecked side
        /// stays true.
        /// </summary>
        private bool profitValid = true;
        private bool lossValid = true;
        private decimal basePrice = 0;
        private decimal parsedDecimal = 0;

        /// <summary>
        /// Leaves order and product null and skips SetNumber, so all bounds stay 0 and any
        /// SetTextBlock call fails into its catch, which disables OK.
        /// </summary>
        public ModifyOrder()
        {
            InitializeComponent();
        }

        public ModifyOrder(OrderInfo order, ProductInfo product)
        {
            InitializeComponent();
            this.order = order;
            this.product = product;
          
            // The window binds to the order, while the price element alone binds to the product.
            this.DataContext = order;
            price.DataContext = product;
            // The boxes get the widest decimal range so their own limits do not narrow input; the
            // real limits live in the pips*MinValue/MaxValue fields and act only through colouring
            // and the OK button.
            pips1.Maximum = decimal.MaxValue;
            pips1.Minimum = decimal.MinValue;
            pips2.Maximum = decimal.MaxValue;
            pips2.Minimum = decimal.MinValue;
            pips1.DecimalPlaces = pips2.DecimalPlaces =  user.Scale;
            pips2.Increment = pips1.Increment = Converter.GetIncrement(user.Scale);
            // Must run before the saved offsets are loaded, because it overwrites pips1.Value and
            // pips2.Value with default values.
            SetNumber();
            // A saved value of 0 counts as "not set". btnOk_Click sends "0" for an unchecked side,
            // so the two agree.
            if (Converter.ToDecimal(order.Profit, 0) != 0)
            {
                cb1.IsChecked = true;
                pips1.Value = Converter.ToDecimal(order.Profit, 0);
                txtResult1.Visibility = Visibility.Visible;
                // The handler is called directly with null arguments, which it never reads, so the
                // colour, validity flag and target text match the loaded value.
                pips1_ValueChanged(null, null);
            }

            if (Converter.ToDecimal(order.Loss, 0) != 0)
            {
                cb2.IsChecked = true;
                pips2.Value = Converter.ToDecimal(order.Loss, 0);
                txtResult2.Visibility = Visibility.Visible;
                pips2_ValueChanged(null, null);
            }
        }

        /// <summary>
        /// 数值的区间范围大小
        /// </summary>
        private void SetNumber() {
            // Only "买" takes this branch; any other Deal value gets the mirrored ranges below.
            // Example: ProfitSize 0.5 and LossSize 0.3 give a profit range of [0.5, MaxValue] and
            // a loss range of [MinValue, -0.3].
            if (order.Deal == "买")
            {
                // Math.Abs makes the sign come from the branch alone, whatever sign the product
                // sizes carry.
                this.pips1MinValue = (decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                this.pips1MaxValue = decimal.MaxValue;

                this.pips2MaxValue = -(decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));


                this.pips2MinValue = decimal.MinValue;

                // Each box starts at the smallest allowed distance from the open price, so a fresh
                // dialog begins in range.
                pips1.Value = (decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips2.Value = -(decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
                // The labels show "> " and "< ", but TestNumber also accepts the bound itself.
                txtrange1.Text = "> " + pips1MinValue;

                txtrange3.Text = "< " + pips2MaxValue;
            }
            else
            {
                // Mirrored ranges: the profit offset must be at most -|ProfitSize| and the loss
                // offset at least |LossSize|.
                this.pips1MaxValue = -(decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                this.pips1MinValue = decimal.MinValue;

                this.pips2MinValue = (decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
                this.pips2MaxValue = decimal.MaxValue;


                pips1.Value = -(decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips2.Value = (decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
                txtrange1.Text = "< " + pips1MaxValue;

                txtrange3.Text = "> " + pips2MinValue;
            }
        }

        /// <summary>
        /// The KeyUp handlers test the raw typed text, so a value is flagged while it is being
        /// typed. The ValueChanged handlers test the committed Value.
        /// </summary>
        private void pips2_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            isValidLoss = TestNumber(user.Scale, pips2.ContentText, pips2MaxValue, pips2MinValue);
            if (!isValidLoss)
                pips2.Foreground = System.Windows.Media.Brushes.Red;
            else
                pips2.Foreground = System.Windows.Media.Brushes.Black;
            SetTextBlock();
        }

        private void pips2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            // Because the bounds are decimal, this binds to the decimal TestNumber overload.
            isValidLoss = TestNumber(user.Scale, pips2.Value.ToString(), pips2MaxValue, pips2MinValue);
            if (!isValidLoss)
                pips2.Foreground = System.Windows.Media.Brushes.Red;
            else
                pips2.Foreground = System.Windows.Media.Brushes.Black;
            SetTextBlock();
        }

        private void pips1_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            isValidProfit = TestNumber(user.Scale, pips1.ContentText, pips1MaxValue, pips1MinValue);
            if (!isValidProfit)
                pips1.Foreground = System.Windows.Media.Brushes.Red;
            else
                pips1.Foreground = System.Windows.Media.Brushes.Black;
            SetTextBlock();
        }
        private void pips1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidProfit = TestNumber(user.Scale, pips1.Value.ToString(), pips1MaxValue, pips1MinValue);
            if (!isValidProfit)
                pips1.Foreground = System.Windows.Media.Brushes.Red;
            else
                pips1.Foreground = System.Windows.Media.Brushes.Black;
            SetTextBlock();
        }

        /// <summary>
        /// 设置文本内容
        /// </summary>
        private void SetTextBlock()
        {
            // Any exception in this block disables OK: for example an OpenPrice that decimal.Parse
            // rejects, or box text that Convert.ToDecimal cannot read.
            try
            {
                // Reset first, so a side that was invalid before but is now unchecked no longer
                // blocks OK.
                profitValid = true;
                lossValid = true;
                if (order.Deal == "买")
                {
                    if (cb1.IsChecked==true)
                    {
                        basePrice = decimal.Parse(order.OpenPrice);
                        // The target reads the box's text rather than Value. Example: OpenPrice
                        // "100.5" plus text "0.5" gives 101.0, shown as " = 101.0 ≥ 100.5".
                        targetPrice = basePrice + Convert.ToDecimal(pips1.ContentText);
                            txtrange2.Text = " = " + targetPrice +" ≥ "+basePrice;
                        // A side passes only if its target price is not negative and its last
                        // TestNumber result was valid.
                        if (targetPrice >= 0 && isValidProfit)
                            profitValid = true;
                        else
                            profitValid = false;
                    }
                    else
                    {
                        txtrange2.Text = "";
                    }

                    if (cb2.IsChecked == true)
                    {
                        basePrice = decimal.Parse(order.OpenPrice);
                        targetPrice = basePrice + Convert.ToDecimal(pips2.ContentText);
                        txtrange4.Text = " = " + targetPrice + " ≤ " + basePrice;
                        if (targetPrice >= 0 && isValidLoss)
                            lossValid = true;
                        else
                            lossValid = false;
                    }
                    else
                    {
                        txtrange4.Text = "";
                    }

                    
                    // OK is enabled only when both sides pass; an unchecked side always passes.
                    if (profitValid && lossValid)
                    {
                        btnOk.IsEnabled = true;
                    }
                    else
                    {
                        btnOk.IsEnabled = false;
                    }
                }
                else
                {

                    // Same steps as the branch above, with the comparison signs in the text
                    // swapped to match the mirrored ranges.
                    if (cb1.IsChecked == true)
                    {
                        basePrice = decimal.Parse(order.OpenPrice);
                        targetPrice =  basePrice + Convert.ToDecimal(pips1.ContentText);
                        txtrange2.Text = " = " + targetPrice + " ≤ " + basePrice;
                        if (targetPrice >= 0 && isValidProfit)
                            profitValid = true;
                        else
                            profitValid = false;
                    }
                    else
                    {
                        txtrange2.Text = "";
                    }

                    if (cb2.IsChecked == true)
                    {
                        basePrice = decimal.Parse(order.OpenPrice);
                        targetPrice = basePrice + Convert.ToDecimal(pips2.ContentText);
                        txtrange4.Text = " = " + targetPrice+" ≥ "+basePrice;
                        if (targetPrice >= 0 && isValidLoss)
                            lossValid = true;
                        else
                            lossValid = false;
                    }
                    else
                    {
                        txtrange4.Text = "";
                    }

                   
                    if (profitValid && lossValid)
                    {
                        btnOk.IsEnabled = true;
                    }
                    else
                    {
                        btnOk.IsEnabled = false;
                    }
                }
            }
            catch
            {
                // Any failure in the try block leaves the dialog unable to submit until a later
                // call succeeds.
                btnOk.IsEnabled = false;
            }
        }
        private void cb1_Click(object sender, RoutedEventArgs e)
        {
            // OK is re-evaluated on every click: an unchecked side counts as valid.
            txtResult1.Visibility = (cb1.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            SetTextBlock();
        }

        private void cb2_Click(object sender, RoutedEventArgs e)
        {
            // Hiding the result text only affects display; SetTextBlock clears txtrange4 and
            // treats the side as valid.
            txtResult2.Visibility = (cb2.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
            SetTextBlock();
        }

        /// <summary>
        /// Closes the window without sending anything.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Float version of the check below. It also rejects any string containing '-', so only
        /// non-negative values can pass.
        /// </summary>
        private bool TestNumber(int scale,string str,float max,float min)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            if (str.Contains("-"))
                return false;
            if (str.Contains("."))
            {
                // The text after the first '.' is taken as the fraction part.
                string strDecimal = str.Substring(str.IndexOf('.') + 1);
                int strDecimalLength = strDecimal.Length;
                // A trailing dot such as "1." is rejected.
                if (strDecimalLength < 1)
                    return false;
                else
                {
                    // With scale 0 only zero fraction digits are allowed: "2.00" passes and "2.5"
                    // fails.
                    if (scale == 0)
                    {
                        foreach (char item in strDecimal.ToCharArray())
                        {
                            if (item != '0')
                                return false;
                        }
                    }
                    else
                    {
                        // Example: with scale 2, "1.234" fails before any parsing.
                        if (strDecimalLength > scale)
                            return false;
                    }
                    try
                    {
                        parsedFloat = float.Parse(str);
                        // Both bounds are inclusive, and the comparison is done in float.
                        return (parsedFloat >= min && parsedFloat <= max);
                    }
                    catch (Exception)
                    {

                        return false;
                    }
                }
            }
            else
            {
                try
                {
                    parsedFloat = float.Parse(str);
                    return (parsedFloat >= min && parsedFloat <= max);
                }
                catch
                {
                    return false;
                }
            }

        }

        /// <summary>
        /// Returns true only for non-empty text that parses as a decimal, has at most scale
        /// fraction digits (or only zeros when scale is 0), and lies in [min, max]. Unlike the
        /// float overload, negative values are allowed, which the negative ranges from SetNumber
        /// need.
        /// </summary>
        private bool TestNumber(int scale, string str, decimal max, decimal min)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            if (str.Contains("."))
            {
                string strDecimal = str.Substring(str.IndexOf('.') + 1);
                int strDecimalLength = strDecimal.Length;
                // Example: "3." returns false here rather than being parsed as 3.
                if (strDecimalLength < 1)
                    return false;
                else
                {
                    if (scale == 0)
                    {
                        foreach (char item in strDecimal.ToCharArray())
                        {
                            if (item != '0')
                                return false;
                        }
                    }
                    else
                    {
                        if (strDecimalLength > scale)
                            return false;
                    }
                    try
                    {
                      parsedDecimal = decimal.Parse(str);
                        // Inclusive on both ends: with min 0.5, an input of "0.5" is valid.
                        return (parsedDecimal >= min && parsedDecimal <= max);
                    }
                    catch (Exception)
                    {

                        return false;
                    }
                }
            }
            else
            {
                // Whole numbers skip the digit-count rules; a parse failure, for example from
                // stray letters, counts as invalid.
                try
                {
                    parsedDecimal = decimal.Parse(str);
                    return (parsedDecimal >= min && parsedDecimal <= max);
                }
                catch
                {
                    return false;
                }
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {

            // A checked side with value 0 would be sent as "0", which the constructor reads as
            // "not set", so it is refused here.
            if (cb1.IsChecked == true&&pips1.Value==0)
            {
                PopupManager.ShowDialog("您已勾选止盈，则止盈值不能为0", PopupStyle.Warning, "提示");
            }
            else if (cb2.IsChecked == true && pips2.Value == 0)
            {
                PopupManager.ShowDialog("您已勾选止损，则止损值不能为0", PopupStyle.Warning, "提示");
            }
            else
            {
                // Only "卖" sends "false"; any other Deal value, including "买", sends "true".
                string deal = "true";
                if (order.Deal == "卖") deal = "false";
                string ordercount = order.OrderCount;
                string pid = order.ProductID;
                string openprice = order.OpenPrice;
                string nowprice = "";
                // The current price sent is the product's Buy quote for "true" and its Sell quote
                // otherwise.
                if (deal == "true")
                    nowprice = product.Buy;
                else
                    nowprice = product.Sell;

                string opentime = order.OpenTime;
                // An unchecked side sends "0", which clears that offset in the same way the
                // constructor reads it.
                string profit = "0";
                if (cb1.IsChecked == true)
                    profit = pips1.Value.ToString();

                string loss = "0";
                if (cb2.IsChecked == true)
                    loss = pips2.Value.ToString();

                // Always sent as "1" from this dialog.
                string ordertype = "1";

                //修改订单

                NameValueCollection values = new NameValueCollection();
                values.Add("RequestType", "editorder");
                values.Add("OrderId", order.OrderID);
                values.Add("nowprice", nowprice);
                values.Add("pid", pid);
                values.Add("deal", deal);
                values.Add("ordercount", ordercount);
                values.Add("openprice", openprice);
                values.Add("opentime", opentime);
                values.Add("profit", profit);
                values.Add("loss", loss);
                values.Add("ordertype", ordertype);
                // Disabled before the request starts so the order cannot be submitted twice; every
                // failure path below enables it again.
                btnOk.IsEnabled = false;
                // The callback receives the completed download; the request error, a null parsed
                // result and Success other than "true" are each handled separately.
                HttpHelper.DownloadStringAsync(values, (s, ev) =>
                {
                    if (HttpHelper.ExceptionOccur(ev))
                    {
                        PopupManager.ShowDialog("订单修改失败！", PopupStyle.Warning, "失败");
                        btnOk.IsEnabled = true;
                    }
                    else
                    {
                        // A null result means the response could not be turned into a JsonResult
                        // and is reported as a failure.
                        JsonResult result = JsonHelper.DeserializeResult(ev.Result);
                        if (result != null)
                        {
                            if (result.Success == "true")
                            {
                                PopupManager.ShowDialog("订单修改成功", PopupStyle.Success, "成功");
                                // The window closes only after the server confirms success; on
                                // failure it stays open with the entered values.
                                Close();
                            }
                            else
                            {
                                PopupManager.ShowDialog(result.Message, PopupStyle.Warning, "失败");
                                btnOk.IsEnabled = true;
                            }
                        }
                        else
                        {
                            PopupManager.ShowDialog("订单修改失败！", PopupStyle.Warning, "失败");
                            btnOk.IsEnabled = true;
                        }
                    }
                });
            }
        }
    }
}
