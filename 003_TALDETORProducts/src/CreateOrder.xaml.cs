/*
 * A WPF window that hosts two order controls, order and enOrder, on a tab control. Each
 * constructor hands the window to both controls as their owner. The parameterised constructor also
 * selects a tab and passes the product to the matching control.
 */
using System.Windows;
using System.Windows.Controls;
namespace TALDETOR.Products
{
    /// <summary>
    /// 订单创建窗口
    /// </summary>
    public partial class CreateOrder : Window
    {
        /// <summary>
        /// 窗口构造器，不知道要初始化那个产品的订单，这里什么都不做
        /// </summary>
        public CreateOrder()
        {
            InitializeComponent();
            
            //设置窗口的拥有者
            order.OwnerWindow = this;
            enOrder.OwnerWindow = this;
        }

        /// <summary>
        /// 构造器：已知产品
        /// </summary>
        /// <param name="orderDir">订单方向:进行产品筛选</param>
        public CreateOrder(int orderType, int orderDir,int productid = 0, int enType = 0)
        {
            InitializeComponent();
            
            //设置窗口的拥有者
            order.OwnerWindow = this;
            // These assignments follow InitializeComponent, which creates order and enOrder.
            enOrder.OwnerWindow = this;

            //显示类型订单
            tabOrderType.SelectedIndex = orderType;
            // orderType 0 passes orderDir to order. Any other value passes enType to enOrder, so
            // orderDir goes unused.
            if(orderType == 0)
                order.SetParameters(orderDir, productid);
            else
                this.enOrder.SetParameters(enType, productid);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
