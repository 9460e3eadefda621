/*
 * Runs a WPF order-entry form: the user picks a product (only those whose IsBuy is the string
 * "True"), buy or sell, a volume, and optional take-profit and stop-loss offsets, and the form
 * posts a createorder request. Selecting a product sets DataContext to its ProductInfo, which
 * feeds the price bindings. SetNumber then derives the allowed offset ranges for the current
 * direction and calls SetTextBlock. Each numeric input's KeyUp and ValueChanged handlers run
 * TestNumber, store the result in an isValid flag, colour the input red or black, and call
 * SetTextBlock. SetTextBlock combines those flags with the computed target prices to enable or
 * disable the OK button.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TALDETOR.Utils;
using TALDETOR.DataModels;
using TALDETOR.Controls;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;

namespace TALDETOR.Products
{
    /// <summary>
    /// OrderItem.xaml 的交互逻辑
    /// </summary>
    public partial class OrderItem : UserControl
    {
        /// <summary>
        /// Must be assigned by the host before Cancel or OK is used, since both close it directly.
        /// </summary>
        public Window OwnerWindow = null;

        /// <summary>
        /// Read once when the control is built. Its Scale, MinVolume and MaxVolume govern decimal
        /// places and volume limits for the control's lifetime.
        /// </summary>
        UserInfo user = UserInfoProvider.User;
        /// <summary>
        /// Inclusive bounds for the profit (pips1) and loss (pips2) offsets, recomputed by
        /// SetNumber for each product and direction. Once SetNumber has run, one side of each pair
        /// is a decimal extreme.
        /// </summary>
        decimal pips1MinValue;
        decimal pips1MaxValue;
        decimal pips2MinValue;
        decimal pips2MaxValue;

        /// <summary>
        /// Scratch results of the two TestNumber overloads; nothing else reads them.
        /// </summary>
        float parsedFloat;
        decimal parsedDecimal;


        /// <summary>
        /// Validity of each input from its latest TestNumber call. They start true, so an input the
        /// user has not touched never blocks OK.
        /// </summary>
        bool isValidVolume = true;
        bool isValidProfit = true;
        bool isValidLoss = true;

        /// <summary>
        /// Working values of SetTextBlock: basePrice is the current Buy or Sell price and
        /// targetPrice is that price plus an offset.
        /// </summary>
        decimal targetPrice = 0;

        bool profitValid = true;
        bool lossValid = true;

        decimal basePrice = 0;

        public OrderItem()
        {
            InitializeComponent();
            // Opening the control limits to the full decimal range leaves range checking to
            // TestNumber and the red/black colouring.
            volume.Maximum=decimal.MaxValue;
            volume.Minimum=decimal.MinValue;

            pips1.Maximum=decimal.MaxValue;
            pips1.Minimum=decimal.MinValue;

            pips2.Maximum=decimal.MaxValue;
            pips2.Minimum=decimal.MinValue;

            volume.Value = (decimal)user.MinVolume;
            // All three inputs show user.Scale decimal places, the same scale TestNumber uses for
            // its fraction-length rule.
            pips2.DecimalPlaces=pips1.DecimalPlaces=volume.DecimalPlaces=user.Scale;
            pips1.Increment=pips2.Increment=volume.Increment=Converter.GetIncrement(user.Scale);

            range.DataContext = user;

            // Selecting the first product here is what first gives the control a DataContext once
            // cbProducts_SelectionChanged handles it.
            BindCombobox();
           
        }

        /// <summary>
        /// 绑定产品图列表数据
        /// </summary>
        private void BindCombobox()
        {

            // Only products whose IsBuy is exactly "True" are offered; the comparison is
            // case-sensitive.
            var products = DataProvider.ProductList.Where(p =>p.IsBuy=="True").ToList();

            cbProducts.DisplayMemberPath = "ProductName";
            // SelectedValuePath lets SetParameters pick a product by its ProductId.
            cbProducts.SelectedValuePath = "ProductId";
            cbProducts.ItemsSource = products;
            cbProducts.SelectedIndex = 0;
        }

        /// <summary>
        /// Index 0 means buy and any other index means sell. The type is set first, so its handler
        /// works on the old product; the product change then recomputes ranges for the new one.
        /// </summary>
        public void SetParameters(int orderType, int productid)
        {
            cbType.SelectedIndex = orderType;
            cbProducts.SelectedValue = productid;
           
           
        }

        /// <summary>
        /// Swaps the price bindings between the Buy and Sell properties of the ProductInfo in
        /// DataContext. It then recomputes ranges, because their signs depend on direction. Nothing
        /// happens while no product is selected.
        /// </summary>
        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.DataContext != null )
            {
                if (cbType.SelectedIndex == 0)
                {
                    //买入
                    txtInt.SetBinding(Run.TextProperty, "BuyInt");
                    txtFloat.SetBinding(Run.TextProperty, "BuyFloat");

                    txt1.SetBinding(TextBox.TextProperty,"Buy");
                }
                else
                {
                    txtInt.SetBinding(Run.TextProperty, "SellInt");
                    txtFloat.SetBinding(Run.TextProperty, "SellFloat");
                    txt1.SetBinding(TextBox.TextProperty, "Sell");
                }

                SetNumber();

            }
        }

        private void cbProducts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // DataContext drives the price bindings, SetNumber and SetTextBlock. A selection that
            // leaves SelectedItem null makes SetNumber return without touching the ranges.
            this.DataContext = cbProducts.SelectedItem;
            SetNumber();
        }

        #region 止盈止损部份

        private void cb1_Click(object sender, RoutedEventArgs e)
        {
            // The target-price text follows the checkbox. SetTextBlock then fills or clears it and
            // re-evaluates OK.
            txtResult1.Visibility = cb1.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;   

            SetTextBlock();
        }

        private void cb2_Click(object sender, RoutedEventArgs e)
        {
            txtResult2.Visibility = cb2.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;  

            SetTextBlock();

        }

        /// <summary>
        /// Buy: profit ≥ |ProfitSize| and loss ≤ −|LossSize|. Sell: profit ≤ −|ProfitSize| and loss
        /// ≥ |LossSize|. Example, buy with ProfitSize converting to 0.5 and LossSize to 0.3: pips1
        /// defaults to 0.5 within [0.5, max] and pips2 to −0.3 within [min, −0.3].
        /// </summary>
        private void SetNumber()
        {
            var product = this.DataContext as ProductInfo;
            if (product == null) return;
            if (cbType.SelectedIndex == 0)
            {
                
                pips1MinValue = (decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips1MaxValue = decimal.MaxValue;

                pips2MaxValue = -(decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
                pips2MinValue = decimal.MinValue;

                // Bounds are assigned before the values, so any ValueChanged raised here validates
                // against the new range. Each default sits exactly on its inclusive bound, which
                // TestNumber accepts.
                pips1.Value = (decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips2.Value = -(decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
        
                txtrange1.Text="> "+pips1MinValue;
                txtrange3.Text = "< " + pips2MaxValue;
            }
            else
            {
                pips1MaxValue = -(decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips1MinValue = decimal.MinValue;

                pips2MinValue = (decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));
                pips2MaxValue = decimal.MaxValue;

        
                pips1.Value = -(decimal)Math.Abs(Converter.ToFloat(product.ProfitSize, 0.1f));
                pips2.Value = (decimal)Math.Abs(Converter.ToFloat(product.LossSize, 0.1f));

                //止盈位置  止损位置
                txtrange1.Text = "< " + pips1MaxValue;
                txtrange3.Text = "> " + pips2MinValue;

            }

            SetTextBlock();
            
        }

        /// <summary>
        /// Recomputes each checked offset's target as current price plus offset and shows it. OK is
        /// enabled only when the volume and each checked offset are valid and no target is
        /// negative. Example, buy at "1.2500" with profit offset 0.0050: target 1.2550, shown as "
        /// = 1.2550 ≥ 1.2500".
        /// </summary>
        private void SetTextBlock()
        {
            try
            {
                // The flags are reset on every call, so an unchecked offset never blocks the OK
                // button. Only isValidVolume, isValidProfit and isValidLoss carry state between
                // calls.
                profitValid = true;
                lossValid = true;
           
                if (cbType.SelectedIndex == 0) //买
                {
                    if (cb1.IsChecked == true)
                    {
                        // decimal.Parse throws on a null DataContext, unparsable price or
                        // unparsable offset text, and the catch then disables OK.
                        basePrice = decimal.Parse((this.DataContext as ProductInfo).Buy);
                        targetPrice = basePrice + Convert.ToDecimal(pips1.ContentText);
                        txtrange2.Text = " = " + targetPrice + " ≥ " + basePrice;

                        // Example, buy at 0.0020 with loss offset −0.0030 gives −0.0010, so the
                        // target fails even if the input passed TestNumber.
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
                        basePrice = decimal.Parse((this.DataContext as ProductInfo).Buy);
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

                    if (profitValid && lossValid && isValidVolume)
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
                    // The sell side mirrors the buy side but starts from the Sell price. The
                    // printed signs are reversed because a sell profit offset is negative and a
                    // loss offset is positive.
                    if (cb1.IsChecked == true)
                    {
                        basePrice = decimal.Parse((this.DataContext as ProductInfo).Sell);
                        targetPrice = basePrice + Convert.ToDecimal(pips1.ContentText);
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
                        basePrice = decimal.Parse((this.DataContext as ProductInfo).Sell);
                        targetPrice = basePrice + Convert.ToDecimal(pips2.ContentText);
                        txtrange4.Text = " = " + targetPrice + " ≥ " + basePrice;

                        if (targetPrice >= 0 && isValidLoss)
                            lossValid = true;
                        else
                            lossValid = false;
                    }
                    else
                    {
                        txtrange4.Text = "";
                    }

                    if (profitValid && lossValid && isValidVolume)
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
                // OK stays disabled until a later call gets through without an exception.
                btnOk.IsEnabled = false;
            }
           
        }

        /// <summary>
        /// Checks the stop-loss text against the range SetNumber set. Red marks a value outside it,
        /// too many decimals, or unparsable text.
        /// </summary>
        private void pips2_KeyUp(object sender, KeyEventArgs e)
        {
            isValidLoss = TestNumber(user.Scale, pips2.ContentText, pips2MaxValue, pips2MinValue);
            if (!isValidLoss)
                pips2.Foreground = Brushes.Red;
            else
                pips2.Foreground = Brushes.Black;

            SetTextBlock();
        }

        private void pips2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidLoss = TestNumber(user.Scale, pips2.Value.ToString(), pips2MaxValue, pips2MinValue);
            if (!isValidLoss)
                pips2.Foreground = Brushes.Red;
            else
                pips2.Foreground = Brushes.Black;

            SetTextBlock();
        }

        /// <summary>
        /// Checks the take-profit text the same way, against the pips1 bounds.
        /// </summary>
        private void pips1_KeyUp(object sender, KeyEventArgs e)
        {
            isValidProfit = TestNumber(user.Scale, pips1.ContentText, pips1MaxValue, pips1MinValue);
            if (!isValidProfit)
                pips1.Foreground = Brushes.Red;
            else
                pips1.Foreground = Brushes.Black;

            SetTextBlock();
        }

        private void pips1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidProfit = TestNumber(user.Scale, pips1.Value.ToString(), pips1MaxValue, pips1MinValue);
            if (!isValidProfit)
                pips1.Foreground = Brushes.Red;
            else
                pips1.Foreground = Brushes.Black;

            SetTextBlock();
        }

        #endregion

        /// <summary>
        /// KeyUp checks the typed text. ValueChanged checks the committed Value. Both write
        /// isValidVolume, so whichever fires last decides.
        /// </summary>
        private void volume_KeyUp(object sender, KeyEventArgs e)
        {
            // Volume must lie within user.MinVolume and user.MaxVolume, both bounds inclusive.
            isValidVolume = TestNumber(user.Scale,volume.ContentText, user.MaxVolume, user.MinVolume);
            if (!isValidVolume)
                volume.Foreground = Brushes.Red;
            else
                volume.Foreground = Brushes.Black;

            SetTextBlock();

        }

        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidVolume = TestNumber(user.Scale, volume.Value.ToString(), user.MaxVolume, user.MinVolume);
            if (!isValidVolume)
                volume.Foreground = Brushes.Red;
            else
                volume.Foreground = Brushes.Black;

            SetTextBlock();
        }

        /// <summary>
        /// Float overload: rejects empty text and any '-', then applies the decimal-place rule and
        /// the inclusive range. With scale 2, "1.25" passes the digit check and "1.234" fails. With
        /// scale 0 only zeros may follow the point, so "3.00" passes and "3.5" fails. A trailing
        /// point, as in "5.", fails for any scale.
        /// </summary>
        private bool TestNumber(int scale, string str, float max, float min)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            else if (str.Contains("-"))
            {
                return false; //不能填入负数
            }
            else if (str.Contains(".")) //填入有小数点时 判断位数是否正确
            {
                string fraction = str.Substring(str.IndexOf('.') + 1);
                int fractionLength = fraction.Length;
                if (fractionLength < 1)
                    return false;

                //如果精确度为0 小数点后面须全为零
                if (scale == 0)
                {
                    foreach (char c in fraction.ToCharArray())
                    {
                        if (c != '0')
                            return false;
                    }
                }
                //如果小数点后实际位数大于允许位数 返回false
                else if (fractionLength > scale)
                    return false;

                try
                {
                    parsedFloat = float.Parse(str);
                    if (parsedFloat >= min && parsedFloat <= max)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    // Text without a point goes straight to parsing. A parse failure returns false
                    // instead of throwing.
                    parsedFloat = float.Parse(str);
                    if (parsedFloat >= min && parsedFloat <= max)
                        return true;
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Decimal overload, used for the offsets: same rules as the float one except that '-' is
        /// allowed, since SetNumber gives offsets negative bounds. Example, sell with pips1 range
        /// [min, −0.5]: "-0.6" passes and "-0.4" fails the bound.
        /// </summary>
        private bool TestNumber(int scale,string str,decimal max,decimal min)
        {
            if (string.IsNullOrEmpty(str))
                return false;
            else if (str.Contains(".")) //填入有小数点时 判断位数是否正确
            {
                string fraction = str.Substring(str.IndexOf('.') + 1);
                int fractionLength = fraction.Length;
                if (fractionLength < 1)
                    return false;

                //如果精确度为0 小数点后面须全为零
                if(scale==0)
                {
                    foreach(char c in fraction.ToCharArray())
                    {
                        if(c!='0')
                            return false;
                    }
                }
                //如果小数点后实际位数大于允许位数 返回false
                else if(fractionLength>scale)
                    return false;

                try
                {
                    parsedDecimal = decimal.Parse(str);
                    if (parsedDecimal >= min && parsedDecimal <= max)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    parsedDecimal = decimal.Parse(str);
                    if (parsedDecimal >= min && parsedDecimal <= max)
                        return true;
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Re-evaluates targets on text changes, but only once a product is in DataContext.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var product = this.DataContext as ProductInfo;
            if (product == null)
                return;

            SetTextBlock();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Requires OwnerWindow to have been assigned.
            OwnerWindow.Close();
        }

        /// <summary>
        /// A checked offset of exactly zero is refused with a warning. Otherwise the createorder
        /// form fields are built and posted.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var product = this.DataContext as ProductInfo;
            if (product == null)
                return;


            if(cb1.IsChecked==true&&pips1.Value==0)
            {
               TALDETOR.Controls.PopupManager.ShowDialog("您已勾选止盈，则止盈值不能为0",PopupStyle.Warning,"提示");
            }
            else if(cb2.IsChecked==true&&pips2.Value==0)
            {
                TALDETOR.Controls.PopupManager.ShowDialog("您已勾选止损，则止损值不能为0", PopupStyle.Warning, "提示");
            }
            else
            {
                // deal is "true" for buy (index 0) and "false" otherwise. The same choice picks
                // Buy or Sell as both openprice and nowprice.
                string deal = "true";
                if (cbType.SelectedIndex == 1)
                    deal = "false";

            
                string ordercount = volume.Value.ToString();
                string pid = product.ProductId.ToString();
                string openprice = "";
                string nowprice="";
                string opentime = "";
            
                if (deal == "true")
                    nowprice=openprice = product.Buy;
                else
                    nowprice=openprice = product.Sell;

                opentime = product.Date.ToString();

                // profit and loss carry the offsets the user entered, not target prices, and are
                // added only when their checkbox is ticked.
                string profit=pips1.Value.ToString();
                string loss =pips2.Value.ToString();
                string ordertype = "1"; //市价委托

                NameValueCollection param = new NameValueCollection();
                param.Add("RequestType", "createorder");
                param.Add("nowprice", nowprice);
                param.Add("pid", pid);
                param.Add("deal", deal);
                param.Add("ordercount", ordercount);
                param.Add("openprice", openprice);
                param.Add("opentime", opentime);

                if (cb1.IsChecked == true)
                    param.Add("profit", profit);
                if (cb2.IsChecked == true)
                    param.Add("loss",loss);

                param.Add("ordertype", ordertype);

            

                // OK stays disabled while the request is pending, so a second click cannot send a
                // duplicate order. Each failure branch re-enables it, and success closes the
                // window instead.
                btnOk.IsEnabled = false;
                //post到服务端
                HttpHelper.DownloadStringAsync(param, (s, ev) =>
                {
                    if (HttpHelper.ExceptionOccur(ev))
                    {
                        TALDETOR.Controls.PopupManager.ShowDialog("订单创建失败", PopupStyle.Warning, "失败");
                        this.btnOk.IsEnabled = true;

                    }
                    else
                    {
                        // A null result is handled as a failure, and Success must equal the string
                        // "true" to count as success.
                        JsonResult jsonResult = JsonHelper.DeserializeResult(ev.Result);
                        if (jsonResult != null)
                        {
                            if (jsonResult.Success == "true")
                            {
                                TALDETOR.Controls.PopupManager.ShowDialog("订单创建成功", PopupStyle.Success, "成功");
                                OwnerWindow.Close();
                            }
                            else
                            {
                                TALDETOR.Controls.PopupManager.ShowDialog(jsonResult.Message, PopupStyle.Warning, "失败");
                                this.btnOk.IsEnabled = true;
                            }
                        }
                        else
                        {
                            TALDETOR.Controls.PopupManager.ShowDialog("订单创建失败！", PopupStyle.Warning, "失败");
                            this.btnOk.IsEnabled = true;
                        }

                    }
                });
            }
            
        }
    }
}
