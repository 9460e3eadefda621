/*
 * A WinForms toolbar bound to one StockPage that keeps its check marks in step with the chart and
 * sends clicks back to it. Assigning StockChart enables the control, hooks the chart's strip-click
 * events to the same handlers the toolbar items use, and then calls SetParas to copy the chart's
 * state into the items. Each handler dispatches on the clicked item's Tag: period strings go to
 * timeTick_Click, function words to func_Click, numeric strings to draw_Click, and indicator names
 * to ma_Click. With no chart attached, every handler returns at once and the control is disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TALDETOR.Orders;
using TALDETOR.Utils;
using TALDETOR.Products;
using TALDETOR.News;
using TALDETOR.DataModels;
using System.Windows;

namespace ET6Project
{
    /// <summary>
    /// 工具条
    /// </summary>
    public partial class ToolStripEx : UserControl
    {
        public StockPage StockChart
        {
            get
            {
                return stockChart;
            }

            set
            {
                stockChart = value;

                // Assigning null disables the toolbar and returns before any event hookup or state
                // sync.
                if (stockChart == null)
                {
                    this.Enabled = false;
                    return;
                }
                else
                    this.Enabled = true;

                // Each handler is added only when the chart's delegate is null, so assigning the
                // same chart again does not subscribe twice; a chart that already has a subscriber
                // keeps it and gains none from this toolbar.
                if (stockChart.StockChart.TimerStripClick == null)
                    stockChart.StockChart.TimerStripClick += timeTick_Click;

                if (stockChart.StockChart.FuncStripClick == null)
                    stockChart.StockChart.FuncStripClick += func_Click;

                if (stockChart.StockChart.TechStripClick == null)
                    stockChart.StockChart.TechStripClick += ma_Click;

                // Runs after the hookups so the items show the newly assigned chart's cursor,
                // grid, line style, period and indicators.
                SetParas();
            }
        }

        StockPage stockChart;


        /// <summary>
        /// Parallel lists of menu items and buttons holding the same nine periods in the same
        /// order, used to clear and check both sets together.
        /// </summary>
        List<ToolStripMenuItem> dropTickList = new List<ToolStripMenuItem>();
        List<ToolStripButton> btnTickList = new List<ToolStripButton>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ToolStripEx()
        {
            InitializeComponent();
            dropTickList.Add(dropM1);
            dropTickList.Add(dropM5);
            dropTickList.Add(dropM15);
            dropTickList.Add(dropM30);
            dropTickList.Add(dropH1);
            dropTickList.Add(dropH4);
            dropTickList.Add(dropD1);
            dropTickList.Add(dropW1);
            dropTickList.Add(dropMonth);

            btnTickList.Add(toolM1);
            btnTickList.Add(toolM5);
            btnTickList.Add(toolM15);
            btnTickList.Add(toolM30);
            btnTickList.Add(toolH1);
            btnTickList.Add(toolH4);
            btnTickList.Add(toolD1);
            btnTickList.Add(toolW1);
            btnTickList.Add(toolMonth);
        }

        /// <summary>
        /// Copies the chart's current flags onto the buttons; the page's Interval is upper-cased
        /// before it is compared with the Tags, so "01hour" checks dropH1 and toolH1, and a value
        /// with no matching Tag leaves every period item unchecked.
        /// </summary>
        void SetParas()
        {
            if (stockChart == null)
                return;

            tbCursor.Checked = stockChart.StockChart.ShowCursor;
            tbGrid.Checked = stockChart.StockChart.ShowGridLines;

            tbKLine.Checked = !stockChart.StockChart.IsAmerica;
            tbAmerica.Checked = stockChart.StockChart.IsAmerica;

            string period = stockChart.Interval.ToUpper();

            foreach (ToolStripMenuItem item in dropTickList)
            {
                item.Checked = false;
                // Appending "" turns a null Tag into an empty string, so the comparison does not
                // throw.
                if (item.Tag + "" == period)
                    item.Checked = true;
            }

            foreach (ToolStripButton item in btnTickList)
            {
                item.Checked = false;

                if (item.Tag + "" == period)
                    item.Checked = true;
            }

            SetCheckedTechs();
        }

        /// <summary>
        /// Shared by the period menu items, the period buttons and the chart's TimerStripClick
        /// event, so the sender must be a ToolStripItem; it checks only the items whose Tag equals
        /// the chosen period, normally one menu item and one button.
        /// </summary>
        private void timeTick_Click(object sender, EventArgs e)
        {
            if (stockChart == null)
                return;

            string period = ((ToolStripItem)sender).Tag + "";

            foreach (ToolStripMenuItem item in dropTickList)
            {
                item.Checked = false;

                if (item.Tag + "" == period)
                    item.Checked = true;
            }

            foreach (ToolStripButton item in btnTickList)
            {
                item.Checked = false;

                if (item.Tag + "" == period)
                    item.Checked = true;
            }

            // The chart is switched first, and then the page's Interval is stored, which is the
            // value SetParas reads later.
            stockChart.StockChart.SetCheckedInterval(period);
            stockChart.Interval = period;

            // The parent is read as a WPF TabItem, whose header becomes the product name plus a
            // period label, e.g. "01HOUR" gives "<name>-1小时"; a period outside these nine cases
            // leaves the header unchanged.
            var tab = stockChart.Parent as System.Windows.Controls.TabItem;
            switch (period)
            {
                case "01MINUTE":
                    tab.Header = stockChart.ProductName + "-1分钟";
                    break;

                case "05MINUTE":
                    tab.Header = stockChart.ProductName + "-5分钟";
                    break;

                case "15MINUTE":
                    tab.Header = stockChart.ProductName + "-15分钟";
                    break;

                case "30MINUTE":
                    tab.Header = stockChart.ProductName + "-30分钟";
                    break;

                case "01HOUR":
                    tab.Header = stockChart.ProductName + "-1小时";
                    break;

                case "04HOUR":
                    tab.Header = stockChart.ProductName + "-4小时";
                    break;

                case "01DAILY":
                    tab.Header = stockChart.ProductName + "-1天";
                    break;

                case "01WEEKLY":
                    tab.Header = stockChart.ProductName + "-1周";
                    break;

                case "01MONTHLY":
                    tab.Header = stockChart.ProductName + "-1个月";
                    break;
            }
        }

        /// <summary>
        /// After flipping the cursor or grid flag, the handler writes the chart's resulting value
        /// back to the button, so the check mark follows the chart rather than the click; kline and
        /// america always set opposite states on the two buttons.
        /// </summary>
        private void func_Click(object sender, EventArgs e)
        {
            if (stockChart == null)
                return;

            ToolStripItem btn = sender as ToolStripItem;
            string tag = btn.Tag + "";
            switch (tag)
            {
                case "template":
                    // Opens the template window as a modal WPF dialog centred on the main window;
                    // this call blocks until the dialog closes and changes no chart state here.
                    var window = new TALDETOR.Products.ChartTemplate();
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    window.ShowDialog();
                    break;

                case "cursor":
                    stockChart.StockChart.ShowCursor = !stockChart.StockChart.ShowCursor;
                    tbCursor.Checked = stockChart.StockChart.ShowCursor;
                    break;

                case "large":
                    stockChart.StockChart.Enlarge();
                    break;

                case "small":
                    stockChart.StockChart.Narrow();
                    break;

                case "grid":
                    stockChart.StockChart.ShowGridLines = !stockChart.StockChart.ShowGridLines;
                    tbGrid.Checked = stockChart.StockChart.ShowGridLines;
                    break;

                case "kline":
                    tbKLine.Checked = true;
                    tbAmerica.Checked = false;
                    stockChart.StockChart.IsAmerica = false;
                    break;

                case "america":
                    tbAmerica.Checked = true;
                    tbKLine.Checked = false;
                    stockChart.StockChart.IsAmerica = true;
                    break;
            }
        }

        private void draw_Click(object sender, EventArgs e)
        {
            if (stockChart == null)
                return;

            ToolStripItem btn = sender as ToolStripItem;
            // The Tag must be an integer string, such as "0" for 选定 or "25" for 删除所有画线, and it is
            // passed unchanged to Draw; a non-numeric Tag makes int.Parse throw a FormatException.
            int tag = int.Parse(btn.Tag.ToString());

            stockChart.Draw(tag);
        }

        /// <summary>
        /// Because the items use CheckOnClick, the clicked item has already toggled when this runs,
        /// so the handler rebuilds the full list of checked indicators from the owning drop-down
        /// instead of adding or removing one name.
        /// </summary>
        private void ma_Click(object sender, EventArgs e)
        {
            if (stockChart == null)
                return;

            ToolStripMenuItem btn = sender as ToolStripMenuItem;
            ToolStripDropDownItem drop = btn.OwnerItem as ToolStripDropDownItem;
            if (drop == null)
                return;

            // If none of the first five items (the overlay group ma to expma) is checked, "ma1" is
            // put at the front of the list.
            List<string> techs = new List<string>();

            //防止所有均线都不取
            if (!(drop.DropDownItems[0] as ToolStripMenuItem).Checked &&
                 !(drop.DropDownItems[1] as ToolStripMenuItem).Checked &&
                  !(drop.DropDownItems[2] as ToolStripMenuItem).Checked &&
                   !(drop.DropDownItems[3] as ToolStripMenuItem).Checked &&
                    !(drop.DropDownItems[4] as ToolStripMenuItem).Checked)
            {
                techs.Add("ma1");
            }

            // Items that are not menu items, such as the separator, become null and are skipped.
            foreach (ToolStripItem item in drop.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;

                if (menuItem != null && menuItem.Checked)
                    techs.Add(item.Tag.ToString());
            }

            stockChart.StockChart.SetTechs(techs);

            // Checks are rebuilt from whatever the chart now reports, so the menu matches the
            // chart's accepted set.
            SetCheckedTechs();
        }

        /// <summary>
        /// Clears every indicator check and then, for each name the chart returns, checks the first
        /// item whose Tag equals the lower-cased name (e.g. "MACD" checks macd); names with no
        /// matching Tag check nothing. Both callers make sure stockChart is set before calling.
        /// </summary>
        private void SetCheckedTechs()
        {
            List<string> techs = stockChart.StockChart.GetTechNames();

            foreach (ToolStripItem item in dropTechs.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                    menuItem.Checked = false;
            }

            foreach (string tech in techs)
            {
                foreach (ToolStripItem item in dropTechs.DropDownItems)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem != null && menuItem.Tag.ToString() == tech.ToLower())
                    {
                        menuItem.Checked = true;
                        break;
                    }
                }
            }
        }
    }
}
