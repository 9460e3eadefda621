/*
 * Window that shows one product's details, filled in one of two ways depending on the constructor.
 * Given an id, it posts an asynchronous request with RequestType getproductsinfo, deserializes the
 * reply into a JsonResult and, if the reply succeeded and has content, turns twelve fields into
 * label/value rows for grid1. Given a ProductInfo, it sends no request and sets the object as
 * DataContext for the XAML bindings.
 */
using TALDETOR.DataModels;
using TALDETOR.Utils;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;

namespace TALDETOR.Products {
    /// <summary>
    /// ViewProductInfo.xaml 的交互逻辑
    /// </summary>
    public partial class ViewProductInfo : Window {
        public ViewProductInfo() {
            InitializeComponent();
        }

        public ViewProductInfo(int productid) {
            InitializeComponent();
            // GetData returns before the request finishes, so the grid fills later, inside the
            // completion callback.
            GetData(productid);
        }

        public ViewProductInfo(ProductInfo product) {
            InitializeComponent();
            DataContext = product;
        }

        private void GetData(int productid) {
            // A zero or negative id sends no request and leaves the window empty.
            if(productid <= 0) {
                return;
            }
            NameValueCollection col = new NameValueCollection();
            col.Add("id", productid.ToString());
            col.Add("RequestType", "getproductsinfo");
            HttpHelper.DownloadStringAsync(col, (object sender, System.Net.DownloadStringCompletedEventArgs e) => {
                // When HttpHelper.ExceptionOccur reports a failure, the callback stops and the
                // grid stays empty.
                if(HttpHelper.ExceptionOccur(e)) {
                    return;
                }
                JsonResult result = JsonHelper.DeserializeResult(e.Result);
                // Success is compared as an exact string, so any value other than "true" leaves
                // the grid unfilled.
                if(result != null && result.Success == "true") {
                    JToken jt = result.Content;
                    if(jt == null) {
                        return;
                    }

                    List<DataItem> items = new List<DataItem>();
                    // Appending "" turns each token into text, and a key missing from the content
                    // becomes an empty string instead of null.
                    items.Add(new DataItem { Field1 = "产品名称", Field2 = jt["ProductName"] + "" });
                    items.Add(new DataItem { Field1 = "产品代码", Field2 = jt["ProductCode"] + "" });
                    items.Add(new DataItem { Field1 = "合约数", Field2 = jt["ContractNumber"] + "" });
                    items.Add(new DataItem { Field1 = "交易点差", Field2 = jt["Fixedly"] + "" });
                    items.Add(new DataItem { Field1 = "止盈距离", Field2 = jt["ProfitSize"] + "" });
                    items.Add(new DataItem { Field1 = "止损距离", Field2 = jt["LossSize"] + "" });
                    items.Add(new DataItem { Field1 = "挂单距离", Field2 = jt["EntrustSize"] + "" });
                    items.Add(new DataItem { Field1 = "保证金", Field2 = jt["OccupyFunds"] + "" });
                    items.Add(new DataItem { Field1 = "买仓息", Field2 = jt["BuyInterest"] + "" });
                    items.Add(new DataItem { Field1 = "卖仓息", Field2 = jt["SellInterest"] + "" });
                    items.Add(new DataItem { Field1 = "开仓加工费", Field2 = jt["OpenDeposit"] + "" });
                    items.Add(new DataItem { Field1 = "平仓加工费", Field2 = jt["CloseDeposit"] + "" });

                    // The list order sets the row order, and assigning ItemsSource replaces any
                    // rows shown before.
                    this.grid1.ItemsSource = items;
                }
            });
        }
    }
}
