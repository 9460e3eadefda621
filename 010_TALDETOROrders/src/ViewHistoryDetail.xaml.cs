/*
 * Window shown for a single history order; the order it is given is the data its XAML binds.
 */
using TALDETOR.DataModels;
using TALDETOR.Products;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;

using System.Windows;

namespace TALDETOR.Orders {
    /// <summary>
    /// ViewHistoryDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ViewHistoryDetail : Window {
        public ViewHistoryDetail() {
            InitializeComponent();
        }
        /// <summary>
        /// HistoryOrder calls this with trade set to false.
        /// </summary>
        public ViewHistoryDetail(OrderInfo order, bool trade = true) {
            InitializeComponent();
            DataContext = order;
        }
    }
}
