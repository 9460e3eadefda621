/*
 * Observable collection of OrderInfo that notifies bound views of changes.
 */
using System.Collections.ObjectModel;
using TALDETOR.DataModels;

namespace TALDETOR.Orders
{
    public class OrderList : ObservableCollection<OrderInfo>
    {
        public OrderList()
            : base()
        {
        }
    }
}
