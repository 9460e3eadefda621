/*
 * A corner notice: a transparent Popup that stays open at an absolute position near the right edge
 * of the work area. It holds a PopupWindow whose opacity fades from 1 to 0 over five seconds. When
 * the fade ends, the notice closes, removes itself from PopupManager.PopupList and restacks the remaining
 * notices 81 units apart.
 */
using System; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Controls.Primitives; 
using System.Windows.Media.Animation; 

namespace TALDETOR.Controls
{
    public class PopupEx : Popup
    {
        public PopupEx() { }
        /// <summary>

        /// Popup自定义样式

        /// </summary>

        /// <param name="msg"></param>

        /// <param name="title"></param>

        /// <param name="popupStyle"></param>

        public PopupEx(string msg, string title = "", PopupStyle popupStyle = PopupStyle.Information)
        {
            this.AllowsTransparency = true;
            this.StaysOpen = true;
            this.Placement = PlacementMode.Absolute;
            // The content is 296 wide, so this leaves 3 units between the notice and the work
            // area's right edge.
            this.HorizontalOffset = SystemParameters.WorkArea.Width - 299;
            PopupWindow pw = new PopupWindow(msg, popupStyle, title);

            this.Child = pw;
            // 创建渐变效果 
            DoubleAnimation fadeAnimation = new DoubleAnimation(1, 0, TimeSpan.FromSeconds(5));
            //设定效果结束时执行的操作 

            fadeAnimation.Completed += fadeAnimation_Completed;
            // 执行动画 
            this.IsOpen = true;
            pw.BeginAnimation(OpacityProperty, fadeAnimation);
        }
        // 动画效果结束时从弹窗列表移除并重新排列其余弹窗 
        void fadeAnimation_Completed(object sender, EventArgs e)
        {
            try
            {
                this.IsOpen = false;
                PopupManager.PopupList.Remove(this);//无用移除已关闭弹窗

                int i = 0;

                foreach (PopupEx item in PopupManager.PopupList)
                {
                    if (item != null)
                    {
                        // Each slot is 81 high for a 78-high notice. For example, three remaining
                        // notices land at 3, 84 and 165.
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
}
