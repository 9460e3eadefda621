/*
 * The content of a corner notice. The constructor fills the title and message, picks a title icon
 * brush and a background brush by style, and plays a sound when the config switch allows it. The
 * brushes are looked up once from application resources when the type is first used, so those keys
 * must already exist in Application.Current before any notice is created. The × mark closes the
 * enclosing PopupEx and restacks the remaining notices the same way the fade handler does.
 */
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Input; 
using System.Windows.Media; 

namespace TALDETOR.Controls
{
    /// <summary>

    /// PopupWindow.xaml 的交互逻辑

    /// </summary>

    public partial class PopupWindow : UserControl
    {
        /// <summary>

        /// 定时器，保证用户能够看到弹出信息

        /// </summary>

        private System.Timers.Timer timer;
        private static ImageBrush BrushDlgInfo = Application.Current.FindResource("BrushDlgInfo") as ImageBrush;
        private static ImageBrush BrushIconInfo = Application.Current.FindResource("BrushIconInfo") as ImageBrush;
        private static ImageBrush BrushSuccess = Application.Current.FindResource("BrushSuccess") as ImageBrush;
        private static ImageBrush BrushIconSuccess = Application.Current.FindResource("BrushIconSuccess") as ImageBrush;
        private static ImageBrush BrushWarn = Application.Current.FindResource("BrushWarn") as ImageBrush;
        private static ImageBrush BrushIconWarn = Application.Current.FindResource("BrushIconWarn") as ImageBrush;

        public PopupWindow()
        {
            InitializeComponent();
        }

        #region 根据类型给各种字段赋值
        public PopupWindow(string message, PopupStyle popupStyle = PopupStyle.Information, string title = "")
        {
            InitializeComponent();
            // Information and Success play the same information sound, while Warning plays a
            // different one. A style value outside these three cases leaves both texts and brushes
            // unset.
            switch (popupStyle)
            {
                case PopupStyle.Information:
                    txtTitle.Text = title;
                    txtTitle.Background = BrushIconInfo;
                    txtMsg.Text = message;
                    borderBg.Background = BrushDlgInfo;
                    if (TALDETOR.Utils.Config.EnableVoice)
                        TALDETOR.Utils.SoundHelper.PlaySound(TALDETOR.Utils.SoundType.Information);
                    break;
                case PopupStyle.Success:
                    txtTitle.Text = title;
                    txtTitle.Background = BrushIconSuccess;
                    txtMsg.Text = message;
                    borderBg.Background = BrushSuccess;
                    if (TALDETOR.Utils.Config.EnableVoice)
                        TALDETOR.Utils.SoundHelper.PlaySound(TALDETOR.Utils.SoundType.Information);
                    break;
                case PopupStyle.Warning:
                    txtTitle.Text = title;
                    txtTitle.Background = BrushIconWarn;
                    txtMsg.Text = message;
                    borderBg.Background = BrushWarn;
                    if (TALDETOR.Utils.Config.EnableVoice)
                        TALDETOR.Utils.SoundHelper.PlaySound(TALDETOR.Utils.SoundType.CallNextID);
                    break;
            }
        }
        #endregion

        #region  右上角关闭按钮
        private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Parent is a PopupEx only when this control is that popup's Child, as the PopupEx
            // constructor arranges; otherwise the click does nothing.
            var popupParent = this.Parent as PopupEx;
            if (popupParent != null)
            {
                // The notice is closed first, then removed from the list, and the rest are
                // restacked at 81-unit steps starting from 3. For example, closing the top notice
                // of three moves the other two to 3 and 84.
                popupParent.IsOpen = false;

                try
                {
                    

                    PopupManager.PopupList.Remove(popupParent);//无用移除已关闭弹窗

                    int i = 0;

                    foreach (PopupEx item in PopupManager.PopupList)
                    {
                        if (item != null)
                        {
                            item.VerticalOffset = 81 * i + 3;
                            i++;
                        }
                    }
                }
                catch
                {

                }
            }
        }
        #endregion

 
    }
}
