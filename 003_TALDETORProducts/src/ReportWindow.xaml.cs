/*
 * Shows an account summary and a paged, date-filtered order list, and exports both into an Excel
 * workbook copied from a template. Each constructor sets a seven-day date range ending today,
 * hooks pager page changes to GetData, then loads account info asynchronously into grid and the
 * current page of orders synchronously into grid1. GetData builds its request from orderType, the
 * two date pickers and the pager, appends a totals row and sets pager.PageCount. Export calls
 * GetData with export set to get every row in the range, then formats them with the five style
 * fields, which InitializeStyles must fill for that workbook first. The orderType field picks the
 * column labels, the source of the OccupyFunds value, the template file and the last exported
 * column.
 */
using System.Windows;
using System.Windows.Input;
using TALDETOR.DataModels;
using TALDETOR.Utils;
using System.Collections.Generic;
using TALDETOR.Controls;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO;
using System.Windows.Controls;
using System.Collections.Specialized;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace TALDETOR.Products
{
    public partial class ReportWindow
    {
        /// <summary>
        /// Runs with orderType left at its field value of 1, and leaves runType and the grid1
        /// column headers as the markup declares them.
        /// </summary>
        public ReportWindow()
        {
            InitializeComponent();
            tpEndDate.Value = DateTime.Now;
            // AddDays(-6) plus today makes seven calendar days: with today the 10th, the start is
            // the 4th, and GetData widens this to the 4th 00:00:00 through the 10th 23:59:59.
            tpStartDate.Value = DateTime.Now.AddDays(-6);
            // Hooked before the first GetData, so every later page change made through the pager
            // reloads grid1.
            pager.PageIndexChanged += pager_PageIndexChanged;

            // GetAccountInfo returns at once and fills its panel when the response arrives.
            // GetData below blocks until its response, so the order grid can fill before the
            // account panel.
            GetAccountInfo();

            GetData();
        }

        private UserInfo user = UserInfoProvider.User;

        /// <summary>
        /// Sent to the server as the orderType parameter. The code compares it only with 1 (in
        /// GetData and export) and 3 (here). So a value of 2 would get the in-hand labels but read
        /// NowPrice into OccupyFunds and show "-" as its total.
        /// </summary>
        private int orderType = 1;
        /// <summary>
        /// orderType is stored before GetData runs because it goes into the request and decides how
        /// each row's OccupyFunds is filled.
        /// </summary>
        public ReportWindow(int orderType)
        {
            InitializeComponent();
            this.orderType = orderType;
            if (orderType == 3)
            {
                runType.Text = "(历史订单)";
                // Headers are matched by their exact text. Only the first match changes because of
                // the break, and if no column matches, nothing changes.
                foreach (System.Windows.Controls.DataGridColumn item in grid1.Columns)
                {
                    if (item.Header.ToString() == "占用保证金")
                    {
                        // For history orders this column shows OccupyFunds, which GetData fills
                        // from NowPrice whenever orderType is not 1.
                        item.Header = "平仓价";
                        break;
                    }
                }
            }
            else
            {
                runType.Text = "(在手订单)";
                foreach (System.Windows.Controls.DataGridColumn item in grid1.Columns)
                {
                    if (item.Header.ToString() == "平仓时间")
                    {
                        item.Visibility = Visibility.Hidden;
                        break;
                    }
                }
            }
            tpEndDate.Value = DateTime.Now;
            tpStartDate.Value = DateTime.Now.AddDays(-6);
            pager.PageIndexChanged += pager_PageIndexChanged;

            GetAccountInfo();
            GetData();
        }

        /// <summary>
        /// Fired by the pager after PageIndex changes, so GetData sends the new page number.
        /// </summary>
        private void pager_PageIndexChanged(PageParameters pageParameters)
        {
            GetData();
        }

        private void GetAccountInfo()
        {
            // Same request as the one export sends, but this one is asynchronous and only feeds
            // the on-screen panel.
            NameValueCollection par = new NameValueCollection();
            par.Add("RequestType", "getaccountinfo");
            HttpHelper.DownloadStringAsync(par, (s, args) =>
            {
                // On a transport error the callback does nothing, and the panel keeps whatever
                // DataContext it had.
                if (HttpHelper.ExceptionOccur(args)) return;

                JsonResult res = JsonHelper.DeserializeResult(args.Result);
                // Success is compared as the string "true", so any other text, or a null result
                // from deserializing, leaves the panel unchanged.
                if (res != null && res.Success == "true")
                {
                    JToken content = res.Content;
                    if (content == null) return;
                    // Appending "" turns each JToken into a string. A key missing from a JObject
                    // yields null, and null + "" gives "", so absent fields show as blank rather
                    // than throwing.
                    var info = new
                    {
                        Account = content["Account"] + "",
                        AccountMoney = content["AccountMoney"] + "",
                        OpenTime = content["OpenTime"] + "",
                        Name = content["Name"] + "",
                        AccountType = content["AccountType"] + "",
                        LastLoginTime = content["LastLoginTime"] + "",
                        AccountBeginMoney = content["AccountBeginMoney"] + "",
                        IntoMoney = content["IntoMoney"] + "",
                        OutMoney = content["OutMoney"] + "",
                        GiveMoney = content["GiveMoney"] + "",
                        ProfitAndLossMoney = content["ProfitAndLossMoney"] + "",
                        DepositMoney = content["DepositMoney"] + "",
                        InterestMoney = content["InterestMoney"] + "",
                        BonusMoney = content["BonusMoney"] + "",
                        NetAccount = content["NetAccount"] + "",
                        ProfitAndLoss = content["ProfitAndLoss"] + "",
                        Deposit = content["Deposit"] + "",
                        Interest = content["Interest"] + "",
                        NetProfit = content["NetProfit"] + "",
                        OccupyFunds = content["OccupyFunds"] + "",
                        AvailableOccupyFunds = content["AvailableOccupyFunds"] + "",
                        LossWarnRate = content["LossWarnRate"] + ""
                    };
                    // The XAML bindings find these anonymous-type properties by name, so renaming
                    // a property here breaks the matching binding without a compile error.
                    grid.DataContext = info;
                }
            });
        }

        /// <summary>
        /// Loads one page of orders into grid1, appends a totals row and recalculates the pager's
        /// page count. With export set, no page parameters are sent, so the whole date range comes
        /// back, and grid1 keeps the page it shows. Returns null
        /// when the request fails or has no content; the caller must handle that.
        /// </summary>
        private List<OrderInfo> GetData(bool export = false)
        {
            NameValueCollection par = new NameValueCollection();
            par.Add("RequestType", "orderinfo");
            par.Add("orderType", orderType.ToString());
            // ToShortDateString uses the current culture's short date format, so the text the
            // server receives depends on the machine's regional settings.
            par.Add("startdate", tpStartDate.Value.ToShortDateString() + " 00:00:00");
            par.Add("enddate", tpEndDate.Value.ToShortDateString() + " 23:59:59");
            if (!export)
            {
                par.Add("pagesize", pager.PageSize.ToString());
                // The same page number that Button_Click resets to 1 is sent here, so page
                // numbering starts at 1.
                par.Add("pagenum", pager.PageIndex + "");
            }
            // The call waits for the response on the calling thread, which is the UI thread for
            // the constructors, the pager and the buttons.
            string data = HttpHelper.DownloadString(par);
            JsonResult res = JsonHelper.DeserializeResult(data);
            if (res != null && res.Success == "true")
            {
                if (res.Content == null)
                    return null;
                // The orders are in the "content" array inside Content, and the total row count
                // for paging is in "allnum" beside it.
                var orderContent = res.Content["content"];
                if (orderContent == null)
                    return null;

                List<OrderInfo> list = new List<OrderInfo>();
                OrderInfo info = null;
                // Each element becomes one OrderInfo whose fields stay strings; numbers are parsed
                // only for the totals.
                foreach (var item in orderContent)
                {
                    info = new OrderInfo();
                    info.OrderNumber = item["OrderNum"] + "";
                    info.OpenTime = item["OpenTime"] + "";
                    info.ProductName = item["ProductName"] + "";
                    info.OrderCount = item["OrderCount"] + "";
                    // The comparison ignores case, so "True" or "true" gives "买". Any other value,
                    // including a missing field that becomes "", gives "卖".
                    info.Deal = ((item["Deal"] + "").ToLower() == "true" ? "买" : "卖");
                    info.OpenPrice = item["OpenPrice"] + "";
                    info.Deposit = item["Deposit"] + "";
                    // Only for orderType 1 does the column hold occupied funds. For every other
                    // value the same field carries NowPrice, matching the header renamed to "平仓价".
                    if (orderType == 1)
                        info.OccupyFunds = item["OccupyFunds"] + "";
                    else
                        info.OccupyFunds = item["NowPrice"] + "";
                    info.Interest = item["Interest"] + "";
                    info.ProfitAndLoss = item["ProfitAndLoss"] + "";
                    info.NetProfit = item["NetProfit"] + "";
                    info.UpdateTime = item["UpdateTime"] + "";

                    list.Add(info);
                }
                // The totals row is appended as the last list element. grid1 shows it as a normal
                // row, and export recognises it only by its position at index Count - 1.
                info = new OrderInfo();
                // list.Count is read before the totals row is added, so three orders give "合计：3单".
                info.OrderNumber = "合计："+list.Count+"单";
                info.Deal = "-";
                info.ProductName = "-";
                info.OpenPrice = "-";
                info.OpenTime = "-";
                float orderCountSum = 0, occupyFundsSum = 0, depositSum = 0, interestSum = 0, profitAndLossSum = 0, netProfitSum = 0;
                // This runs before the totals row joins the list, so the "-" placeholders are
                // never passed to Converter.ToFloat.
                foreach (var item in list)
                {
                    orderCountSum += Converter.ToFloat(item.OrderCount);
                    occupyFundsSum += Converter.ToFloat(item.OccupyFunds);
                    depositSum += Converter.ToFloat(item.Deposit);
                    interestSum += Converter.ToFloat(item.Interest);
                    profitAndLossSum += Converter.ToFloat(item.ProfitAndLoss);
                    netProfitSum += Converter.ToFloat(item.NetProfit);
                }
                info.OrderCount = orderCountSum + "";
                // When the column holds prices, adding them up would be meaningless, so the totals
                // cell shows "-".
                if (orderType==1) info.OccupyFunds = occupyFundsSum + "";  else info.OccupyFunds = "-";
                info.Deposit = depositSum + "";
                info.Interest = interestSum + "";
                info.ProfitAndLoss = profitAndLossSum + "";
                info.NetProfit = netProfitSum + "";
                list.Add(info);

                // During export, grid1 keeps its current page, but PageCount below is still
                // recalculated from the same total.
                if (!export) grid1.ItemsSource = list;
                // allnum counts every order in the range, not just this page. PageSize must be
                // positive for the division below.
                int total = Converter.ToInt(res.Content["allnum"]);
                // This is a ceiling division. A total of 45 with page size 20 leaves remainder 5,
                // giving 3 pages. A total of 40 gives exactly 2, and 0 gives 0.
                int remainder = total % pager.PageSize;
                if (remainder > 0)
                    pager.PageCount = total / pager.PageSize + 1;
                else
                    pager.PageCount = total / pager.PageSize;
                return list;
            }
            else
                return null;
        }

        /// <summary>
        /// A Tag of "2" toggles row2 between 320 and 55; any other Tag toggles row1 between 110 and
        /// 45. The arrow shows ▲ when expanded and ▼ when collapsed.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock t = sender as TextBlock;
            if (t.Tag.ToString() == "2")
            {
                // Only an exact height of 320 counts as expanded. Any other current height, such
                // as one set in markup, expands to 320 on the first click.
                if (row2.Height.Value == 320)//展开
                {
                    row2.Height = new GridLength(55);
                    t.Text = "▼";
                }
                else
                {
                    row2.Height = new GridLength(320);
                    t.Text = "▲";
                }
            }
            else
            {
                if (row1.Height.Value == 110)//展开
                {
                    row1.Height = new GridLength(45);
                    t.Text = "▼";
                }
                else
                {
                    row1.Height = new GridLength(110);
                    t.Text = "▲";
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button is identified by its caption text. "查询" reloads the list, and any other
            // caption runs the export.
            string caption = (sender as Button).Content.ToString();
            if (caption == "查询")
            {
                // Setting PageIndex to 1 is relied on to raise PageIndexChanged, whose handler
                // calls GetData. When already on page 1, the reload is called directly instead.
                if (pager.PageIndex == 1)
                {
                    GetData();
                }
                else
                    pager.PageIndex = 1;
            }
            else
            {
                #region 导出订单数据
                try
                {
                    // Keeps a second export from starting while this one runs. It is re-enabled on
                    // the missing-template return, at the end of the try and in the catch.
                    btnOk.IsEnabled = false;
                    //先从导出模板获取信息
                    string templatePath = Environment.CurrentDirectory + "/Templates/report" + orderType + ".xlsx";
                    if (!File.Exists(templatePath))
                    {
                        PopupManager.ShowDialog("导出失败：数据导出模板丢失或已删除！", PopupStyle.Warning, "失败");
                        btnOk.IsEnabled = true;
                        return;
                    }
                    System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                    saveDialog.Filter = "Excel文件|*.xlsx";
                    saveDialog.DefaultExt = "xlsx";
                    saveDialog.AddExtension = true;
                    // If the dialog is cancelled, the code skips straight to re-enabling the
                    // button and writes nothing.
                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
                    {
                        string path = saveDialog.FileName;
                        // The chosen file is overwritten with a copy of the template, read into
                        // memory and closed, then rewritten in full by the FileMode.Create stream
                        // at the end.
                        File.Copy(templatePath, path, true);
                        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                        if (fs == null) return;
                        XSSFWorkbook workbook = new XSSFWorkbook(fs);
                        fs.Close();
                        if (workbook == null) return;
                        // The sheet is looked up by its name, so the template must contain a sheet
                        // called "sheet1".
                        ISheet sheet = workbook.GetSheet("sheet1");

                        //初始化输出样式
                        InitializeStyles(workbook);

                        //获取账户信息
                        IRow row = null;
                        ICell cell = null;

                        NameValueCollection par = new NameValueCollection();
                        par.Add("RequestType", "getaccountinfo");
                        // This fetch is synchronous, so the account values are ready before the
                        // summary cells are written.
                        string data = HttpHelper.DownloadString(par);
                        JsonResult res = JsonHelper.DeserializeResult(data);

                        ReportAccuont account = null;
                        if (res != null && res.Success == "true")
                        {
                            var content = res.Content;
                            if (content != null)
                            {
                                account = new ReportAccuont()
                                { 
                                    Account = content["Account"] + "",
                                    AccountMoney = content["AccountMoney"] + "",
                                    OpenTime = content["OpenTime"] + "",
                                    Name = content["Name"] + "",
                                    AccountType = content["AccountType"] + "",
                                    LastLoginTime = content["LastLoginTime"] + "",
                                    AccountBeginMoney = content["AccountBeginMoney"] + "",
                                    IntoMoney = content["IntoMoney"] + "",
                                    OutMoney = content["OutMoney"] + "",
                                    GiveMoney = content["GiveMoney"] + "",
                                    ProfitAndLossMoney = content["ProfitAndLossMoney"] + "",
                                    DepositMoney = content["DepositMoney"] + "",
                                    InterestMoney = content["InterestMoney"] + "",
                                    BonusMoney = content["BonusMoney"] + "",
                                    NetAccount = content["NetAccount"] + "",
                                    ProfitAndLoss = content["ProfitAndLoss"] + "",
                                    Deposit = content["Deposit"] + "",
                                    Interest = content["Interest"] + "",
                                    NetProfit = content["NetProfit"] + "",
                                    OccupyFunds = content["OccupyFunds"] + "",
                                    AvailableOccupyFunds = content["AvailableOccupyFunds"] + "",
                                    LossWarnRate = content["LossWarnRate"] + ""
                                };
                            }
                        }
                        // If the account request fails or returns no content, the summary area
                        // keeps the template's own cell values and the export still writes the
                        // orders.
                        if (account != null)
                        {
                            // Indices are zero-based, so GetRow(2).GetCell(2) is sheet cell C3.
                            // These rows and cells are read with GetRow and GetCell rather than
                            // created, so the template must already contain them.
                            row = sheet.GetRow(2);
                            cell = row.GetCell(2);
                            cell.SetCellValue(account.Account);
                            cell = row.GetCell(6);
                            cell.SetCellValue(account.AccountMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.OpenTime);

                            row = sheet.GetRow(3);
                            cell = row.GetCell(2);
                            cell.SetCellValue(account.Name);
                            cell = row.GetCell(6);
                            cell.SetCellValue(account.AccountType);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.LastLoginTime);

                            // AccountMoney is written into three places: row 2 column 6, row 7
                            // column 10 and row 15 column 5.
                            row = sheet.GetRow(7);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.AccountBeginMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.AccountMoney);

                            row = sheet.GetRow(8);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.IntoMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.NetAccount);

                            row = sheet.GetRow(9);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.OutMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.ProfitAndLoss);

                            row = sheet.GetRow(10);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.GiveMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.Deposit);

                            row = sheet.GetRow(11);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.ProfitAndLossMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.Interest);

                            row = sheet.GetRow(12);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.DepositMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.NetProfit);

                            row = sheet.GetRow(13);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.InterestMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.OccupyFunds);

                            row = sheet.GetRow(14);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.BonusMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.AvailableOccupyFunds);

                            row = sheet.GetRow(15);
                            cell = row.GetCell(5);
                            cell.SetCellValue(account.AccountMoney);
                            cell = row.GetCell(10);
                            cell.SetCellValue(account.LossWarnRate);
                        }

                        //导出订单数据
                        var orders = GetData(true);
                        // Zero-based row 19 is the header row of the order table. Cells 1 to 11
                        // get the header style, and cell 11's caption follows orderType; for other
                        // values it keeps the template text.
                        row = sheet.GetRow(19);
                        for (int c = 1; c < 12; c++)
                        {
                            row.GetCell(c).CellStyle = styleLeftBorder_White;
                            if (c == 11)
                            {
                                if (orderType == 1)
                                    row.GetCell(c).SetCellValue("开仓时间");
                                else if (orderType == 3)
                                    row.GetCell(c).SetCellValue("平仓时间");
                            }
                        }
                        // Data starts at zero-based row 20. Rows beyond the template are created,
                        // and the loop includes the totals row as its last pass.
                        for(int r = 0; r < orders.Count; r++)
                        {
                            row = sheet.GetRow(20 + r);
                            if (row == null)
                                row = sheet.CreateRow(20 + r);
                            row.HeightInPoints = 20;
                            for(int c = 0; c < 12; c++)
                            {
                                //行索引
                                int remainder = r % 2;
                                // CreateCell puts a new cell in place of any template cell at that
                                // column. Column 0 gets an empty cell with no style set.
                                cell = row.CreateCell(c, NPOI.SS.UserModel.CellType.String);
                                if (c > 0)
                                {
                                    // Inner rows get styles with only left and right borders, so
                                    // stacked rows form continuous columns. The last row, the
                                    // totals, gets a bottom border that closes the table.
                                    if (r != orders.Count - 1)
                                    {
                                        if (remainder == 0)
                                            cell.CellStyle = styleBothBorder_Tan;
                                        else
                                            cell.CellStyle = styleBothBorder_White;
                                    }
                                    else
                                    {
                                        if (remainder == 0)
                                            cell.CellStyle = styleThreeBorder_Tan;
                                        else
                                            cell.CellStyle = styleThreeBorder_White;
                                    }
                                    switch (c)
                                    {
                                        case 1:
                                            cell.SetCellValue(orders[r].OrderNumber);
                                            break;
                                        case 2:
                                            cell.SetCellValue(orders[r].Deal);
                                            break;
                                        case 3:
                                            cell.SetCellValue(orders[r].ProductName);
                                            break;
                                        case 4:
                                            cell.SetCellValue(orders[r].OrderCount);
                                            break;
                                        case 5:
                                            cell.SetCellValue(orders[r].OpenPrice);
                                            break;
                                        case 6:
                                            cell.SetCellValue(orders[r].OccupyFunds);
                                            break;
                                        case 7:
                                            cell.SetCellValue(orders[r].Deposit);
                                            break;
                                        case 8:
                                            cell.SetCellValue(orders[r].Interest);
                                            break;
                                        case 9:
                                            cell.SetCellValue(orders[r].ProfitAndLoss);
                                            break;
                                        case 10:
                                            cell.SetCellValue(orders[r].NetProfit);
                                            break;
                                        case 11:
                                            // Matches the header caption: opening time for
                                            // orderType 1, otherwise UpdateTime.
                                            cell.SetCellValue(orderType==1?orders[r].OpenTime: orders[r].UpdateTime);
                                            break;
                                    }
                                }
                            }
                        }

                        // FileMode.Create truncates the copied template and replaces it with the
                        // filled workbook held in memory.
                        FileStream fsWriter = new FileStream(path, FileMode.Create);
                        workbook.Write(fsWriter);
                        fsWriter.Close();
                        fsWriter.Dispose();
                        PopupManager.ShowDialog("导出成功！", PopupStyle.Success, "成功");
                    }
                    btnOk.IsEnabled = true;
                }
                catch (Exception ex)
                {
                    // Any exception during the export, including a failed request or a missing
                    // template row, ends up here and shows its message.
                    PopupManager.ShowDialog("导出失败：" + ex.Message, PopupStyle.Warning, "失败");
                    btnOk.IsEnabled = true;
                }
                #endregion
            }
        }
        /// <summary>
        /// Builds one small font shared by all five styles and creates each style on the given
        /// workbook. It is called once per export, after the workbook is loaded and before any row
        /// uses the fields.
        /// </summary>
        private void InitializeStyles(XSSFWorkbook workbook)
        {
            var fontSum = (XSSFFont)workbook.CreateFont();
            fontSum.FontHeightInPoints = 8;//文字大小
            fontSum.Color = 0x3F;
            fontSum.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.None;//不加粗

            #region 奇数行 Tan 底 加边框
            // Used only for the header row. It has top, left and right borders but no bottom
            // border set.
            styleLeftBorder_White = workbook.CreateCellStyle() as XSSFCellStyle;
            styleLeftBorder_White.FillPattern = FillPattern.SolidForeground;
            styleLeftBorder_White.FillForegroundColor = 0x9;//白底
            styleLeftBorder_White.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleLeftBorder_White.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleLeftBorder_White.SetFont(fontSum);
            styleLeftBorder_White.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            styleLeftBorder_White.LeftBorderColor = 0x16;//边框颜色
            styleLeftBorder_White.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            styleLeftBorder_White.RightBorderColor = 0x16;
            styleLeftBorder_White.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
            styleLeftBorder_White.TopBorderColor = 0x16;


            //样式10:白底，有边框
            styleBothBorder_White = workbook.CreateCellStyle() as XSSFCellStyle;
            styleBothBorder_White.FillPattern = FillPattern.SolidForeground;
            styleBothBorder_White.FillForegroundColor = 0x9;
            styleBothBorder_White.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleBothBorder_White.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleBothBorder_White.SetFont(fontSum);
            styleBothBorder_White.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            styleBothBorder_White.LeftBorderColor = 0x16;
            styleBothBorder_White.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            styleBothBorder_White.RightBorderColor = 0x16;
            styleBothBorder_White.BorderTop = NPOI.SS.UserModel.BorderStyle.None;
            styleBothBorder_White.BorderBottom = NPOI.SS.UserModel.BorderStyle.None;

            //样式5:Tan底，有边框
            styleBothBorder_Tan = workbook.CreateCellStyle() as XSSFCellStyle;
            styleBothBorder_Tan.FillPattern = FillPattern.SolidForeground;
            styleBothBorder_Tan.FillForegroundColor = 0x2F;
            styleBothBorder_Tan.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleBothBorder_Tan.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleBothBorder_Tan.SetFont(fontSum);
            styleBothBorder_Tan.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            styleBothBorder_Tan.LeftBorderColor = 0x16;
            styleBothBorder_Tan.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            styleBothBorder_Tan.RightBorderColor = 0x16;
            styleBothBorder_Tan.BorderTop = NPOI.SS.UserModel.BorderStyle.None;
            styleBothBorder_Tan.BorderBottom = NPOI.SS.UserModel.BorderStyle.None;

            //样式6:Tan底，有边框
            styleThreeBorder_Tan = workbook.CreateCellStyle() as XSSFCellStyle;
            styleThreeBorder_Tan.FillPattern = FillPattern.SolidForeground;
            styleThreeBorder_Tan.FillForegroundColor = 0x2F;
            styleThreeBorder_Tan.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleThreeBorder_Tan.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleThreeBorder_Tan.SetFont(fontSum);
            styleThreeBorder_Tan.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_Tan.LeftBorderColor = 0x16;
            styleThreeBorder_Tan.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_Tan.RightBorderColor = 0x16;
            styleThreeBorder_Tan.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_Tan.BottomBorderColor = 0x16;
            styleThreeBorder_Tan.BorderTop = NPOI.SS.UserModel.BorderStyle.None;

            //样式10:白底，有边框
            styleThreeBorder_White = workbook.CreateCellStyle() as XSSFCellStyle;
            styleThreeBorder_White.FillPattern = FillPattern.SolidForeground;
            styleThreeBorder_White.FillForegroundColor = 0x9;
            styleThreeBorder_White.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            styleThreeBorder_White.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            styleThreeBorder_White.SetFont(fontSum);
            styleThreeBorder_White.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_White.LeftBorderColor = 0x16;
            styleThreeBorder_White.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_White.RightBorderColor = 0x16;
            styleThreeBorder_White.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            styleThreeBorder_White.BottomBorderColor = 0x16;
            styleThreeBorder_White.BorderTop = NPOI.SS.UserModel.BorderStyle.None;

            #endregion


        }

        /// <summary>
        /// Each style field stays null until InitializeStyles assigns it from an as-cast to
        /// XSSFCellStyle for the current workbook.
        /// </summary>
        ICellStyle styleLeftBorder_White = null;

        ICellStyle styleBothBorder_White = null;
        ICellStyle styleBothBorder_Tan = null;

        ICellStyle styleThreeBorder_Tan = null;
        ICellStyle styleThreeBorder_White = null;

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Closes the window; the handler is bound to a TextBlock click rather than a button.
            Close();
        }
    }
}
