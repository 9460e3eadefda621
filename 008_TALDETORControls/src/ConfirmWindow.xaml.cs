/*
 * A borderless yes/no dialog owned by the main window. OK sets DialogResult to true, while Cancel
 * and the × mark set it to false. Pressing the left mouse button anywhere on the border drags the
 * window. When the window is opened with ShowDialog, setting DialogResult closes it and becomes
 * that call's return value.
 */
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Input; 

namespace TALDETOR.Controls
{
    /// <summary>

    /// ConfirmWindow.xaml 的交互逻辑

    /// </summary>

    public partial class ConfirmWindow : Window
    {
        #region 构造函数
        public ConfirmWindow()
        {
            InitializeComponent();
        }
        public ConfirmWindow(string msg, string title = "提示")
        {
            InitializeComponent();
            //设置窗体的所有者为主窗体

            this.Owner = Application.Current.MainWindow;
            txtTitle.Text = title;
            txtMsg.Text = msg;
        }
        #endregion

        #region 拖动窗口
        /// <summary>
        /// DragMove needs the left button to be held down, and this handler only runs on a
        /// left-button press.
        /// </summary>
        private void popup_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #endregion

        #region 按钮点击事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion

        #region 右上角关闭按鈕
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion


    }
}
