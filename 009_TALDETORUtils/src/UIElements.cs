/*
 * Static slots holding window-level mouse handlers and the stock, product and order panels, so
 * other code can reach them; each panel stays null until something assigns it.
 */
using System.Windows.Controls;
using System.Windows;
using TALDETOR.DataModels;
namespace TALDETOR.Utils
{
    public static class UIElements
    {

        public static System.Windows.Input.MouseButtonEventHandler SizingButtonClicked;
        public static System.Windows.Input.MouseButtonEventHandler CloseButtonClicked;

        public static TabControl StockPanel = null;

        public static Grid ProductPanel = null;

        public static TabControl OrderPanel = null;
    }
}
