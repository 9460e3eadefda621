/*
 * Lets the user choose which columns of a DataGrid are shown. One CheckBox is built per column,
 * with the column kept in its Tag. The two top buttons tick all boxes or invert them, and OK
 * copies each box's state onto its column's Visibility and then closes. Nothing on the grid
 * changes until OK is pressed, so closing the window any other way leaves the columns as they
 * were.
 */
using System.Windows; 
using System.Windows.Controls; 

namespace TALDETOR.Controls
{
    /// <summary>

    /// ColumnSet.xaml 的交互逻辑

    /// </summary>

    public partial class ColumnSet : Window
    {
        #region 构造
        public ColumnSet()
        {
            InitializeComponent();
        }
        /// <summary>

        /// 动态根据数据控件的列信息产生CheckBox

        /// </summary>

        /// <param name="dgv"></param>

        public ColumnSet(DataGrid dgv)
        {
            InitializeComponent();

            //设置窗体启动位置在主窗体中央

            this.Owner = Application.Current.MainWindow;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            //取得数据表格

            this.dgv = dgv;
            Thickness margin = new Thickness(5, 10, 5, 0);

            // A column starts ticked only when it is Visible, so Hidden and Collapsed columns both
            // start unticked.
            foreach (DataGridColumn col in dgv.Columns)
            {
                CheckBox ck = new CheckBox();
                ck.Content = col.Header.ToString();
                // The Tag link lets OK find the column again without matching on header text.
                ck.Tag = col;
                ck.Margin = margin;
                if (col.Visibility == Visibility.Visible)
                    ck.IsChecked = true;
                panel.Children.Add(ck);
            }
        }
        #endregion

        private DataGrid dgv;

        #region 全选,反选
        /// <summary>
        /// Both top buttons share this handler. The select-all caption ticks every box, and any
        /// other caption inverts each box.
        /// </summary>
        private void SetCheckStatus(object sender, RoutedEventArgs e)
        {
            string caption = (sender as Button).Content.ToString();
            CheckBox ck;
            if (caption == "全选")
            {
                foreach (var item in panel.Children)
                {
                    ck = (CheckBox)item;
                    ck.IsChecked = true;
                }
            }
            else//反选

            {
                foreach (var item in panel.Children)
                {
                    ck = (CheckBox)item;
                    ck.IsChecked = !ck.IsChecked;
                }
            }
        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DataGridColumn col;
            foreach (CheckBox ck in panel.Children)
            {
                col = ck.Tag as DataGridColumn;
                if (col != null)
                {
                    if (ck.IsChecked == true)
                    {
                        col.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Collapsed rather than Hidden, so an unticked column also gives up its
                        // width in the grid.
                        col.Visibility = Visibility.Collapsed;
                    }
                }
            }
            this.Close();
        }
    }
}
