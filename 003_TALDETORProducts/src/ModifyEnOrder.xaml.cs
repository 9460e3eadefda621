/*
 * Window that edits an existing order: the parameterized constructor passes this window, the order
 * and a product id to the embedded order control, then shows the order number as the heading.
 */
using TALDETOR.Controls;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;

namespace TALDETOR.Products
{
    /// <summary>
    /// ModifyEnOrder.xaml 的交互逻辑
    /// </summary>
    public partial class ModifyEnOrder : Window
    {
        public ModifyEnOrder()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 修改委托订单
        /// </summary>
        public ModifyEnOrder(OrderInfo order, int productid)
        {
            // Must run first, because it creates enOrder and txtTitle from the XAML.
            InitializeComponent();
            // Set before SetParameters, so the control already has its owner window when it
            // receives the order.
            this.enOrder.OwnerWindow = this;
            this.enOrder.SetParameters(order, productid);
            this.txtTitle.Text = order.OrderNumber;
        }
    }
}
