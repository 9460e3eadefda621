/*
 * Provides an order-entry control that either creates a new order or edits an existing one for a
 * product picked from the buyable product list. Choosing an order type or a product runs
 * SetNumber. SetNumber derives the allowed price, take-profit and stop-loss ranges from the
 * product's quote strings and resets the inputs. Each KeyUp or ValueChanged handler then re-checks
 * one input with TestNumber, colors it, and calls SetTextBlock, which computes target prices and
 * enables btnOk only when every validity flag holds. btnOk_Click posts the values as a name/value
 * request and closes OwnerWindow on success. Limits and flags are shared fields, so a check is
 * only as current as the last SetNumber run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using TAlex.WPF.Controls;

namespace TALDETOR.Products
{
    /// <summary>
    /// 下单用户控件
    /// </summary>
    public partial class EnOrderItem
    {
        /// <summary>
        /// 当前交易用户
        /// </summary>
        UserInfo user = TALDETOR.Utils.UserInfoProvider.User;

        /// <summary>
        /// 父窗体
        /// </summary>
        public Window OwnerWindow;

        /// <summary>
        /// Mirrors cbType.SelectedIndex; SetNumber, SetTextBlock and btnOk_Click all branch on it.
        /// </summary>
        int enType = 0;//0 开空，1 开多，2 卖出,3 买入

        /// <summary>
        /// Allowed take-profit offset range: one end comes from the product's ProfitSize and the
        /// other is left at decimal.MinValue or decimal.MaxValue, depending on direction.
        /// </summary>
        decimal pips1MinValue = new decimal();//止盈点数 
        decimal pips1MaxValue = new decimal();

        /// <summary>
        /// Allowed stop-loss offset range, built from LossSize the same way as the take-profit
        /// range but on the opposite side.
        /// </summary>
        decimal pips2MinValue=new decimal();//止损点数
        decimal pips2MaxValue= new decimal();

        /// <summary>
        /// Entry price bounds: types 0 and 3 compute the maximum from a quote minus EntrustSize,
        /// and types 1 and 2 compute the minimum from a quote plus EntrustSize.
        /// </summary>
        decimal priceMaxValue;
        decimal priceMinValue;

        /// <summary>
        /// 需要修改的订单
        /// </summary>
        OrderInfo currentOrder = null;

        /// <summary>
        /// Scratch value in SetTextBlock holding entry price plus an offset; it is reused for both
        /// the take-profit and the stop-loss check.
        /// </summary>
        decimal targetPrice = 0;
        /// <summary>
        /// Results of SetTextBlock's target checks, combined with the isValid flags to decide
        /// btnOk.
        /// </summary>
        bool profitValid = true;
        bool lossValid = true;
        /// <summary>
        /// Inputs as read by SetTextBlock, taken from typed text when there is any and from the
        /// control Value otherwise.
        /// </summary>
        decimal profitOffset;
        decimal lossOffset;
        decimal enteredPrice;
        float parsedFloat;
        decimal parsedDecimal;

        /// <summary>
        /// Per-input TestNumber results, written by the KeyUp and ValueChanged handlers; all start
        /// true, so nothing blocks btnOk before the first check.
        /// </summary>
        bool isValidVolume = true;
        bool isValidProfit = true;
        bool isValidLoss = true;
        bool isValidPrice = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public EnOrderItem()
        {
            InitializeComponent();

            //设置 最大手数
            volume.Maximum = decimal.MaxValue;
            // Control limits are left at the widest values so the controls do not clamp input;
            // real ranges are enforced by TestNumber in the handlers, which mark bad input red and
            // disable btnOk.
            volume.Minimum = decimal.MinValue;

            //设置点数控件范围
            pips1.Maximum = decimal.MaxValue;
            pips1.Minimum = decimal.MinValue;
            pips2.Maximum = decimal.MaxValue;
            pips2.Minimum = decimal.MinValue;
            price.Maximum = decimal.MaxValue;

            //设置手数
            volume.Value = (decimal)user.MinVolume;
            // All inputs share the user's Scale, the same scale TestNumber enforces on typed
            // decimals.
            volume.DecimalPlaces = pips1.DecimalPlaces = pips2.DecimalPlaces = user.Scale;
            volume.Increment = pips1.Increment = pips2.Increment = Converter.GetIncrement(user.Scale);

            // These two elements bind to the user, while the rest of the control binds to the
            // selected product through DataContext.
            txtDead.DataContext = user;
            range.DataContext = user;

            // Runs last because selecting the first product triggers cbProducts_SelectionChanged,
            // which calls SetNumber on the controls configured above.
            BindCombobox();
        }

        private void BindCombobox()
        {
           // Only products whose IsBuy string is exactly "True" are offered; the comparison is
           // case-sensitive.
           List<ProductInfo> products = TALDETOR.Utils.DataProvider.ProductList.Where(p => p.IsBuy == "True").ToList();

           cbProducts.DisplayMemberPath = "ProductName";
           // SelectedValue is the ProductId, which lets the SetParameters overloads select a
           // product by id.
           cbProducts.SelectedValuePath = "ProductId";

           cbProducts.ItemsSource = products;
           cbProducts.SelectedIndex = 0;
        }

        /// <summary>
        /// 设置交易类型和品种
        /// </summary>
        /// <param name="orderType"></param>
        /// <param name="productid"></param>
        public void SetParameters(int orderType, int productid)
        {
            // The index uses the enType codes; setting the product afterwards lets its selection
            // change rerun SetNumber against that product.
            cbType.SelectedIndex = orderType;
            cbProducts.SelectedValue = productid;
        }

        // 修改订单
        public void SetParameters(OrderInfo order, int productid)
        {
            // Kept so btnOk_Click sends an edit carrying this order's OrderID instead of creating
            // a new order.
            currentOrder = order;
            cbProducts.SelectedValue = productid;
            // The product of an existing order cannot be changed.
            cbProducts.IsEnabled = false;
            // Computes limits for the current type so priceMinValue exists as the default price
            // below; selecting the type may rerun it.
            SetNumber();   

            // Maps the order back to a type index: a buy with EntrustType 限价交易 gives 3, other buys
            // give 1, such a sell gives 2, and other sells give 0. This is the same split
            // btnOk_Click uses when it sends EntrustType "0" for types 2 and 3.
            if (order.Deal == "买")
            {   // 买入
                if (order.EntrustType == "限价交易")
                {
                    cbType.SelectedIndex = 3;
                }
                else
                {
                    cbType.SelectedIndex = 1;
                }
            }
            else
            { 
                if (order.EntrustType == "限价交易")
                {
                    cbType.SelectedIndex = 2;
                }
                else
                {
                    cbType.SelectedIndex = 0;
                }
             }

            // Assigned only after the type is set, because a type change reruns SetNumber, which
            // resets the price and pip inputs; the minimum volume and priceMinValue are passed as
            // defaults for unreadable fields.
            volume.Value = Converter.ToDecimal(order.OrderCount, (decimal)user.MinVolume);
            price.Value = Converter.ToDecimal(order.OpenPrice, priceMinValue);

            decimal profit = Converter.ToDecimal(order.Profit, 0.0M);
            // A stored take-profit of 0 means none, so the box stays unchecked; otherwise the
            // handler is called directly to validate the loaded value and refresh the result text.
            if (profit != 0)
            {
                cb1.IsChecked = true;
                pips1.Value = profit;
                txtResult1.Visibility = System.Windows.Visibility.Visible;
                pips1_ValueChanged(null, null);
            }


            decimal loss = Converter.ToDecimal(order.Loss, 0.0M);
            // A stop-loss of 0 is treated as none, like the take-profit above.
            if (loss!=0)
            {
                cb2.IsChecked = true;
                pips2.Value = loss;
                txtResult2.Visibility = System.Windows.Visibility.Visible;
                pips2_ValueChanged(null, null);
            }
        }



        /// <summary>
        /// 交易类型改变
        /// </summary>
        private void cbType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // enType must change before SetNumber, which branches on it.
            enType = cbType.SelectedIndex;
            // DataContext is the selected product; without one there is no source to bind the
            // quote displays to.
            if (DataContext != null)
            {
                // Types 0 and 2 show the product's Sell quote, and types 1 and 3 show its Buy
                // quote.
                if (cbType.SelectedIndex == 0 || cbType.SelectedIndex == 2)
                {
                    txtInt.SetBinding(Run.TextProperty, "SellInt");
                    txtFloat.SetBinding(Run.TextProperty, "SellFloat");

                    txt1.SetBinding(TextBox.TextProperty, "Sell");
                }
                else
                {
                    txtInt.SetBinding(Run.TextProperty, "BuyInt");
                    txtFloat.SetBinding(Run.TextProperty, "BuyFloat");

                    txt1.SetBinding(TextBox.TextProperty, "Buy");
                }
            }
            SetNumber();
        }

        /// <summary>
        /// 设置数值
        /// </summary>
        private void SetNumber()
        {
            // Quote strings are parsed with decimal.Parse, so a non-numeric quote throws here;
            // with no product selected nothing changes.
            ProductInfo p = cbProducts.SelectedItem as ProductInfo;

            if (p == null) return;

            //设置小数点
            price.DecimalPlaces = pips1.DecimalPlaces = pips2.DecimalPlaces = user.Scale;

            //卖出 得到最大值 当前价 - 挂单差价
            if (enType == 0 || enType == 3)
            {
                // Type 0: the entry price is at most Sell minus EntrustSize. For example, Sell
                // 100.50 and EntrustSize 0.20 give a maximum of 100.30, where the price starts.
                // The take-profit offset is at most -|ProfitSize| and the stop-loss offset at
                // least |LossSize|, so profit lies below entry and loss above.
                if (enType == 0)
                {
                    priceMaxValue = decimal.Parse(p.Sell) - decimal.Parse(p.EntrustSize);
                    priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    // A negative maximum is replaced by the minimum; for example, Sell 0.10 with
                    // EntrustSize 0.20 gives -0.10, so the range shrinks to the single value
                    // priceMinValue.
                    if (priceMaxValue < 0) priceMaxValue = priceMinValue;

                    price.Value = priceMaxValue;

                    range1.Text = "< " + priceMaxValue;

                    pips1MaxValue = -Math.Abs(decimal.Parse(p.ProfitSize));
                    pips1MinValue = decimal.MinValue;
                    txtrange1.Text = "< " + pips1MaxValue.ToString("F" + user.Scale);
                    pips1.Value = pips1MaxValue;

                    pips2MinValue = Math.Abs(decimal.Parse(p.LossSize));
                    pips2MaxValue = decimal.MaxValue;
                    txtrange3.Text = "> " + pips2MinValue.ToString("F" + user.Scale);
                    pips2.Value = pips2MinValue;
                }
                else
                {
                    // Type 3 takes its upper bound from the Buy quote and reverses the offsets:
                    // take-profit at least |ProfitSize| above entry, stop-loss at least |LossSize|
                    // below.
                    priceMaxValue = decimal.Parse(p.Buy) - decimal.Parse(p.EntrustSize);
                    priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    if (priceMaxValue < 0) priceMaxValue = priceMinValue;

                    price.Value = priceMaxValue;

                    range1.Text = "< " + priceMaxValue;

                    txtInt.Text = p.BuyInt;
                    txtFloat.Text = p.BuyFloat;

                    pips1MinValue = Math.Abs(decimal.Parse(p.ProfitSize));
                    pips1MaxValue = decimal.MaxValue;
                    txtrange1.Text = "> " + pips1MinValue.ToString("F" + user.Scale);
                    pips1.Value = pips1MinValue;

                    pips2MaxValue = -Math.Abs(decimal.Parse(p.LossSize));
                    pips2MinValue = decimal.MinValue;
                    txtrange3.Text = "< " + pips2MaxValue.ToString("F" + user.Scale);
                    pips2.Value = pips2MaxValue;
                }
            }
            else if (enType == 1 || enType == 2)
            {
                //买进 得到最小值 当前价 + 挂单差价
                if (enType == 2)
                {
                    // Type 2: the entry price is at least Sell plus EntrustSize with no upper
                    // bound; for example, Sell 100.50 and EntrustSize 0.20 give a minimum of
                    // 100.70. The offsets follow type 0, with profit below entry and loss above.
                    priceMinValue = decimal.Parse(p.Sell) + decimal.Parse(p.EntrustSize);
                    priceMaxValue = decimal.MaxValue;

                    // Only a negative sum is replaced; a sum of exactly 0 is kept as the minimum.
                    if (priceMinValue < 0) priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    price.Value = priceMinValue;

                    range1.Text = "> " + priceMinValue;


                    pips1MaxValue = -Math.Abs(decimal.Parse(p.ProfitSize));
                    pips1MinValue = decimal.MinValue;
                    txtrange1.Text = "< " + pips1MaxValue.ToString("F" + user.Scale);
                    pips1.Value = pips1MaxValue;

                    pips2MinValue = Math.Abs(decimal.Parse(p.LossSize));
                    pips2MaxValue = decimal.MaxValue;
                    txtrange3.Text = " > " + pips2MinValue.ToString("F" + user.Scale);
                    pips2.Value = pips2MinValue;
                }
                else
                {
                    // Type 1 takes its lower bound from the Buy quote and uses the offsets of type
                    // 3.
                    priceMinValue = decimal.Parse(p.Buy) + decimal.Parse(p.EntrustSize);
                    priceMaxValue = decimal.MaxValue;

                    if (priceMinValue < 0) priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    price.Value = priceMinValue;

                    range1.Text = "> " + priceMinValue;

                    pips1MinValue = Math.Abs(decimal.Parse(p.ProfitSize));
                    pips1MaxValue = decimal.MaxValue;
                    txtrange1.Text = "> " + pips1MinValue.ToString("F" + user.Scale);
                    pips1.Value = pips1MinValue;

                    pips2MaxValue = -Math.Abs(decimal.Parse(p.LossSize));
                    pips2MinValue = decimal.MinValue;
                    txtrange3.Text = "< " + pips2MaxValue.ToString("F" + user.Scale);
                    pips2.Value = pips2MaxValue;
                }
            }
           


            // Revalidates the reset price from the control Value when no text is typed, and from
            // the typed text otherwise.
            if (string.IsNullOrEmpty(price.ContentText))
                price_ValueChanged(null, null);
            else
                price_KeyUp(null, null);
        }


        /// <summary>
        /// Unlike SetNumber, this recomputes only the price bounds and the range1 label from the
        /// current quote and leaves the price and pip inputs unchanged, then revalidates the price
        /// against the new bounds.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            ProductInfo p = cbProducts.SelectedItem as ProductInfo;

            if (p == null) return;

            price.DecimalPlaces = pips1.DecimalPlaces = pips2.DecimalPlaces = user.Scale;


            //卖出 得到最大值 当前价 - 挂单差价
            if (enType == 0 || enType == 3)
            {
                if (enType == 0)
                {
                    priceMaxValue = decimal.Parse(p.Sell) - decimal.Parse(p.EntrustSize);
                    priceMinValue = Converter.GetIncrement(price.DecimalPlaces);
                    if (priceMaxValue < 0) priceMaxValue = priceMinValue;
                    range1.Text = "< " + priceMaxValue;
                }
                else
                {
                    priceMaxValue = decimal.Parse(p.Buy) - decimal.Parse(p.EntrustSize);
                    priceMinValue = Converter.GetIncrement(price.DecimalPlaces);
                    if (priceMaxValue < 0) priceMaxValue = priceMinValue;
                    range1.Text = "< " + priceMaxValue;
                }
            }
            else if (enType == 1 || enType == 2)//买进 得到最小值 当前价 + 挂单差价
            {
                if (enType == 2)
                {
                    priceMinValue = decimal.Parse(p.Sell) + decimal.Parse(p.EntrustSize);
                    priceMaxValue = decimal.MaxValue;

                    if (priceMinValue < 0) priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    range1.Text = "> " + priceMinValue;
                }
                else
                {
                    priceMinValue = decimal.Parse(p.Buy) + decimal.Parse(p.EntrustSize);
                    priceMaxValue = decimal.MaxValue;

                    if (priceMinValue < 0) priceMinValue = Converter.GetIncrement(price.DecimalPlaces);

                    range1.Text = "> " + priceMinValue;
                }
            }


            if (string.IsNullOrEmpty(price.ContentText))
                price_ValueChanged(null, null);
            else
                price_KeyUp(null, null);
        }


        private void cbProducts_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Making the product the DataContext lets the Sell/Buy bindings chosen in
            // cbType_SelectionChanged resolve against it before SetNumber resets the inputs.
            DataContext = cbProducts.SelectedItem;
            SetNumber();
        }



        private void cb1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null IsChecked counts as unchecked.
            txtResult1.Visibility = cb1.IsChecked.GetValueOrDefault() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            SetTextBlock();
        }

        /// <summary>
        /// Same as cb1_Click, but for the stop-loss result line.
        /// </summary>
        private void cb2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            txtResult2.Visibility = cb2.IsChecked.GetValueOrDefault() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            SetTextBlock();
        }

        /// <summary>
        /// For the current type, computes each checked target as entry price plus its offset and
        /// shows it with the side it should fall on. btnOk is enabled only when both targets are
        /// positive and all four isValid flags hold. Unchecked boxes clear their text and count as
        /// valid, and any exception disables btnOk.
        /// </summary>
        private void SetTextBlock()
        {
            try
            {
                // Unparsable text falls back to 0, which then fails the targetPrice <= 0 check when used.
                enteredPrice = string.IsNullOrEmpty(price.ContentText) ? price.Value : Converter.ToDecimal(price.ContentText, 0);
                profitOffset = string.IsNullOrEmpty(pips1.ContentText) ? pips1.Value : Converter.ToDecimal(pips1.ContentText, 0);
                lossOffset = string.IsNullOrEmpty(pips2.ContentText) ? pips2.Value : Converter.ToDecimal(pips2.ContentText, 0);

                if (enType == 0)
                {   // 开空
                    profitValid = true;
                    lossValid = true;
                    if (cb1.IsChecked.GetValueOrDefault())
                    {   // 止盈
                        // For example, entry 100.30 and offset -0.50 give 99.80, shown as " =
                        // 99.80 ≤ 100.30"; the symbol is only displayed, and validity depends on
                        // targetPrice > 0 and isValidProfit.
                        targetPrice = enteredPrice + profitOffset;
                        txtrange2.Text = " = " + targetPrice + " ≤ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidProfit) profitValid = false;
                    }
                    else
                    {
                        profitValid = true;
                        txtrange2.Text = "";
                    }
                    if (cb2.IsChecked.GetValueOrDefault())
                    {   // 止损
                        // For example, entry 100.30 and offset 0.40 give 100.70; a target of 0 or
                        // less makes lossValid false.
                        targetPrice = enteredPrice + lossOffset;
                        txtrange4.Text = " = " + targetPrice + " ≥ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidLoss) lossValid = false;
                    }
                    else
                    {
                        lossValid = true;
                        txtrange4.Text = "";
                    }
                    // All four input flags feed in, so an invalid volume or price disables btnOk
                    // even when neither box is checked.
                    if (!profitValid || !lossValid || !isValidVolume || !isValidPrice)
                    {
                        btnOk.IsEnabled = false;
                    }
                    else
                    {
                        btnOk.IsEnabled = true;
                    }
                }
                else if (enType == 1)
                {   // 开多
                    profitValid = true;
                    lossValid = true;
                    if (cb1.IsChecked.GetValueOrDefault())
                    {   // 止盈
                        // Long types put take-profit above entry and stop-loss below, so the
                        // displayed symbols are the reverse of type 0.
                        targetPrice = enteredPrice + profitOffset;
                        txtrange2.Text = " = " + targetPrice + " ≥ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidProfit) profitValid = false;
                    }
                    else
                    {
                        profitValid = true;
                        txtrange2.Text = "";
                    }
                    if (cb2.IsChecked.GetValueOrDefault())
                    {   // 止损
                        targetPrice = enteredPrice + lossOffset;
                        txtrange4.Text = " = " + targetPrice + " ≤ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidLoss) lossValid = false;
                    }
                    else
                    {
                        lossValid = true;
                        txtrange4.Text = "";
                    }
                    if (!profitValid || !lossValid || !isValidVolume || !isValidPrice)
                    {
                        btnOk.IsEnabled = false;
                    }
                    else
                    {
                        btnOk.IsEnabled = true;
                    }
                }
                else if (enType == 2)
                {   // 卖出
                    profitValid = true;
                    lossValid = true;
                    if (cb1.IsChecked.GetValueOrDefault())
                    {   // 止盈
                        // Type 2 shows the same sides as type 0.
                        targetPrice = enteredPrice + profitOffset;
                        txtrange2.Text = " = " + targetPrice + " ≤ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidProfit) profitValid = false;
                    }
                    else
                    {
                        profitValid = true;
                        txtrange2.Text = "";
                    }
                    if (cb2.IsChecked.GetValueOrDefault())
                    {   // 止损
                        targetPrice = enteredPrice + lossOffset;
                        txtrange4.Text = " = " + targetPrice + " ≥ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidLoss) lossValid = false;
                    }
                    else
                    {
                        lossValid = true;
                        txtrange4.Text = "";
                    }
                    if (!profitValid || !lossValid || !isValidVolume || !isValidPrice)
                    {
                        btnOk.IsEnabled = false;
                    }
                    else
                    {
                        btnOk.IsEnabled = true;
                    }
                }
                else if (enType == 3)
                {
                    // Type 3 shows the same sides as type 1.
                    profitValid = true;
                    lossValid = true;
                    if (cb1.IsChecked.GetValueOrDefault())
                    {   // 止盈
                        targetPrice = enteredPrice + profitOffset;
                        txtrange2.Text = " = " + targetPrice + " ≥ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidProfit) profitValid = false;
                    }
                    else 
                    {
                        txtrange2.Text = "";
                        profitValid = true;
                    }
                    if (cb2.IsChecked.GetValueOrDefault())
                    {   // 止损
                        targetPrice = enteredPrice + lossOffset;
                        txtrange4.Text = " = " + targetPrice + " ≤ " + enteredPrice;
                        if (targetPrice <= 0 || !isValidLoss) lossValid = false;
                    }
                    else
                    {
                        lossValid = true;
                        txtrange4.Text = "";
                    }
                    if (!profitValid || !lossValid || !isValidVolume || !isValidPrice)
                    {
                        btnOk.IsEnabled = false;
                    }
                    else
                    {
                        btnOk.IsEnabled = true;
                    }
                }

            }
            catch (Exception)
            {
                // Any failure leaves the order button disabled rather than in its previous state.
                btnOk.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns true only for non-empty text with no minus sign, decimals that fit the scale,
        /// and a float value in [min, max] with both ends inclusive. With a dot, at least one digit
        /// must follow, so "1." fails. At scale 0 only zeros may follow, so "5.00" passes and
        /// "5.10" fails; otherwise "1.234" fails at scale 2. Parse errors return false.
        /// </summary>
        private bool TestNumber(int scale, string str, float max, float min)
        {
            if (string.IsNullOrEmpty(str)) return false;

            if (str.Contains("-")) return false;

            if (str.Contains("."))
            {
                string end = str.Substring(str.IndexOf('.') + 1);
                int len = end.Length;
                if (len < 1) return false;
                if (scale == 0)
                {
                    char[] chars = end.ToCharArray();
                    foreach (char c in chars)
                    {
                        if (c != '0')
                            return false;
                    }
                }
                else if (len > scale) return false;
                try
                {
                    parsedFloat = float.Parse(str);
                    return parsedFloat >= min && parsedFloat <= max;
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
                    parsedFloat = float.Parse(str);
                    return parsedFloat >= min && parsedFloat <= max;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same rules as the float version, but it parses as decimal and accepts a minus sign,
        /// which the negative pip ranges need; for example, "-0.50" passes when the range runs from
        /// decimal.MinValue to -0.50.
        /// </summary>
        private bool TestNumber(int scale, string str, decimal max, decimal min)
        {
            if (string.IsNullOrEmpty(str)) return false;

            if (str.Contains("."))
            {
                string end = str.Substring(str.IndexOf('.') + 1);
                int len = end.Length;
                if (len < 1) return false;
                if (scale == 0)
                {
                    char[] chars = end.ToCharArray();
                    foreach (char c in chars)
                    {
                        if (c != '0')
                            return false;
                    }
                }
                else if (len > scale) return false;
                try
                {
                    parsedDecimal = decimal.Parse(str);
                    return parsedDecimal >= min && parsedDecimal <= max;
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
                    return parsedDecimal >= min && parsedDecimal <= max;
                }
                catch
                {
                    return false;
                }
            }
        }

        private void volume_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Checks the typed text; ValueChanged below checks the committed value, so both paths
            // keep isValidVolume current.
            isValidVolume = TestNumber(user.Scale, volume.ContentText, user.MaxVolume, user.MinVolume);
            // Invalid input turns red but is kept; only btnOk's disabled state blocks submission.
            volume.Foreground = isValidVolume ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }


        private void volume_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<decimal> e)
        {
            // Checks the committed value against the user's minimum and maximum volume, both
            // inclusive.
            isValidVolume = TestNumber(user.Scale, volume.Value.ToString(), user.MaxVolume, user.MinVolume);
            volume.Foreground = isValidVolume ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock(); 
        }

        private void price_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Uses the bounds last set by SetNumber or TextBox_TextChanged, so one of them must
            // have run for the current type and quote.
            isValidPrice = TestNumber(user.Scale, price.ContentText, priceMaxValue, priceMinValue);
            price.Foreground = isValidPrice ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }

        private void price_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidPrice = TestNumber(user.Scale, price.Value.ToString(), priceMaxValue, priceMinValue);
            price.Foreground = isValidPrice ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }

        private void pips1_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<decimal> e)
        {
            // For a short with ProfitSize 0.5, the range is up to -0.50, so -0.50 passes and -0.40
            // fails.
            isValidProfit = TestNumber(user.Scale, pips1.Value.ToString(), pips1MaxValue, pips1MinValue);
            pips1.Foreground = isValidProfit ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }

        private void pips1_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            isValidProfit = TestNumber(user.Scale, pips1.ContentText, pips1MaxValue, pips1MinValue);
            pips1.Foreground = isValidProfit ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }


        private void pips2_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The stop-loss range mirrors take-profit; for a short it starts at |LossSize| and has
            // no upper bound.
            isValidLoss = TestNumber(user.Scale, pips2.ContentText, pips2MaxValue, pips2MinValue);
            pips2.Foreground = isValidLoss ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }

        private void pips2_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<decimal> e)
        {
            isValidLoss = TestNumber(user.Scale, pips2.Value.ToString(), pips2MaxValue, pips2MinValue);
            pips2.Foreground = isValidLoss ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
            SetTextBlock();
        }


        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // OwnerWindow must be assigned by the host before this or the success path runs.
            OwnerWindow.Close();
        }

        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // These checks read the control Value, not the typed text; a zero offset with its box
            // checked is refused before any request is built.
            if (cb1.IsChecked.GetValueOrDefault() && pips1.Value == 0)
            {   // 止盈
                PopupManager.ShowDialog("您已勾选止盈，则止盈值不能为0", PopupStyle.Warning, "提示");
                return;
            }
            if (cb2.IsChecked.GetValueOrDefault() && pips2.Value == 0)
            {   // 止损
                PopupManager.ShowDialog("您已勾选止损，则止损值不能为0", PopupStyle.Warning, "提示");
                return;
            }

            // DataContext holds the selected product, set in cbProducts_SelectionChanged.
            ProductInfo p = DataContext as ProductInfo;

            if (p == null) return;


            decimal priceValue = price.Value;

            string deal = "true";

            // deal is "true" for types 1 and 3 and "false" for types 0 and 2.
            if (enType == 1 || enType == 3)
                deal = "true";
            else
                deal = "false";

            string orderCount = volume.Value.ToString();
            string productId = p.ProductId.ToString();


            string openPrice = "";
            string nowPrice = "";
            // Both branches send the entered price; only nowPrice differs, taking the Buy quote
            // for deal "true" and the Sell quote otherwise.
            if (deal == "true")
            {
                openPrice = priceValue.ToString();
                nowPrice = p.Buy;
            }
            else
            {
                openPrice = priceValue.ToString();
                nowPrice = p.Sell;
            }



            string profit = pips1.Value.ToString();
            string loss = pips2.Value.ToString();

            // orderType is always "0"; EntrustType is "1" for types 0 and 1 and "0" for types 2
            // and 3.
            string orderType = "0";

            string entrustType = "1";

            if (enType == 2 || enType == 3)
                entrustType = "0";

            NameValueCollection values = new NameValueCollection();
            // With an order to edit, the request is an edit carrying its OrderID; otherwise it is
            // a create.
            if (currentOrder != null)
            {   // 修改订单
                values.Add("RequestType", "editorder");
                values.Add("OrderId", currentOrder.OrderID);
            }
            else values.Add("RequestType", "createorder");

            values.Add("nowprice", nowPrice);
            values.Add("pid", productId);
            values.Add("deal", deal);
            values.Add("ordercount", orderCount);
            values.Add("priceValue", openPrice);
            
            values.Add("opentime", user.EntrustDeadLineDate);

            // Profit and loss are sent only when their boxes are checked, so an unchecked offset
            // never reaches the request.
            if (cb1.IsChecked.GetValueOrDefault())
                values.Add("profit", profit);
            if (cb2.IsChecked.GetValueOrDefault())
                values.Add("loss", loss);
            values.Add("ordertype", orderType);
            values.Add("EntrustType", entrustType);

            // Disabled while the request runs so it cannot be sent twice; each failure path below
            // enables it again.
            btnOk.IsEnabled = false;
            TALDETOR.Utils.HttpHelper.DownloadStringAsync(values, (s, ev) =>
            {

                // A transport error shows a failure message worded for an edit or a create.
                if (TALDETOR.Utils.HttpHelper.ExceptionOccur(ev))
                {
                    if (currentOrder != null) PopupManager.ShowDialog("订单修改失败！", PopupStyle.Warning, "失败");
                    else PopupManager.ShowDialog("订单创建失败", PopupStyle.Warning, "失败");

                    btnOk.IsEnabled = true;
                    return;
                }
                JsonResult jr = TALDETOR.Utils.JsonHelper.DeserializeResult(ev.Result);

                if(jr != null)
                {
                    // Success is compared as the string "true"; any other value shows the Message
                    // from the reply.
                    if (jr.Success == "true")
                    {
                        if (currentOrder != null) PopupManager.ShowDialog("订单修改成功", PopupStyle.Success, "成功");
                        else PopupManager.ShowDialog("订单创建成功", PopupStyle.Success, "成功");
                        OwnerWindow.Close();
                    }
                    else
                    {
                        PopupManager.ShowDialog(jr.Message, PopupStyle.Warning, "失败");
                        btnOk.IsEnabled = true;
                    }
                }
                else
                {
                    // A reply that cannot be read as a result counts as a failure.
                    if (currentOrder != null) PopupManager.ShowDialog("订单修改失败！", PopupStyle.Warning, "失败");
                    else PopupManager.ShowDialog("订单创建失败！", PopupStyle.Warning, "失败");

                    btnOk.IsEnabled = true;
                }

            });
        }


    }
}
