/*
 * Declares callback signatures that pass a changed user, a product or order list or a single item,
 * or one StockModel bar, plus parameterless notifications for server connection, line drawing and
 * chart updates.
 */
using System.Collections.Generic;

namespace TALDETOR.DataModels
{
    public delegate void UserInfoChangedHandler(UserInfo user);
    public delegate void UpdateProductListHandler(List<ProductInfo> productList);

    public delegate void UpdateProductDetail(ProductInfo product);

    public delegate void UpdateOrderListHandler(List<OrderInfo> orderList);

    public delegate void UpdateOrderDetailHandler(OrderInfo order);

    public delegate void RemoteServerConnectHandler();

    public delegate void DrawLineHandler();

    public delegate void ModifyLastOneHandler(StockModel model);

    public delegate void UpdateChartHandler();
}
