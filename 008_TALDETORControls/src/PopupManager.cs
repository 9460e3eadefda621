/*
 * Keeps a shared static list of notices and opens each new notice below the ones already listed.
 */
using TALDETOR.Controls; 
using System.Collections.Generic; 
using System.Windows; 

namespace TALDETOR.Controls
{
    public class PopupManager
    {
        public static List<PopupEx> PopupList = new List<PopupEx>();

        #region 弹窗
        /// <summary>

        /// 弹出信息窗口

        /// </summary>

        /// <param name="message"></param>

        /// <param name="popupStyle"></param>

        /// <param name="title"></param>

       public static void ShowDialog(string message, PopupStyle popupStyle=PopupStyle.Information, string title = "")
        {             
            // The offset grows by 81 per listed notice. For example, two notices in the list put
            // the third at 162.
            double offset = 0;
            
            foreach (PopupEx item in PopupList)
            {
                if (item!=null)
                {
                    offset = offset + 81;
                }
            }
            PopupEx pp = new PopupEx(message, title, popupStyle);
            // The notice is added to the list so that the fade handler and the close mark can
            // later remove it and restack the others.
            PopupList.Add(pp);
            pp.VerticalOffset = offset;
            pp.IsOpen = true;
        }
        #endregion
    }
}
