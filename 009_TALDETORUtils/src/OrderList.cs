/*
 * Collection of OrderInfo that raises change notifications for bound views.
 */
using System.Collections.ObjectModel;
using TALDETOR.DataModels;

namespace TALDETOR.Utils
{
    public class OrderList : ObservableCollection<OrderInfo>
    {
        public OrderList()
        { }
    }
}
