/*
 * The constructor copies six flags of Config.DefaultChartPreference into the checkboxes. The OK
 * handler sets the same six flags on the object that property returns, then ends the dialog with a
 * true result.
 */
using System.Windows;
using TALDETOR.DataModels;
using TALDETOR.Utils;

namespace TALDETOR.Products
{
    /// <summary>
    /// 编辑 Config.DefaultChartPreference，之后打开的走势图按它显示
    /// </summary>
    public partial class ChartTemplate : Window
    {
        public ChartTemplate()
        {
            InitializeComponent();
            ChartPreference p = Config.DefaultChartPreference;
            cbGridLines.IsChecked = p.ShowGridLines;
            cbCursor.IsChecked = p.ShowCursor;
            cbPriceLine.IsChecked = p.ShowPriceLine;
            cbPosEmpty.IsChecked = p.IsPosLineEmpty;
            cbNagEmpty.IsChecked = p.IsNagLineEmpty;
            cbAmerica.IsChecked = p.IsAmerica;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ChartPreference p = Config.DefaultChartPreference;
            // A checkbox that is unchecked or indeterminate (IsChecked false or null) is stored as
            // false.
            p.ShowGridLines = cbGridLines.IsChecked == true;
            p.ShowCursor = cbCursor.IsChecked == true;
            p.ShowPriceLine = cbPriceLine.IsChecked == true;
            p.IsPosLineEmpty = cbPosEmpty.IsChecked == true;
            p.IsNagLineEmpty = cbNagEmpty.IsChecked == true;
            p.IsAmerica = cbAmerica.IsChecked == true;
            // WPF allows this only in a window opened with ShowDialog, and throws otherwise;
            // setting it also closes the window.
            DialogResult = true;
        }
    }
}
