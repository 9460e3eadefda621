/*
 * Opens each report template in the client project's Templates folder for order types 1 and 3, and
 * checks that every cell the export writes already exists. NPOI's GetRow and GetCell return null
 * for rows or cells the file never created.
 */
using System;
using System.IO;
using NPOI.XSSF.UserModel;
using Xunit;

namespace TALDETOR.Tests
{
    public class ReportTemplateTests
    {
        // ReportWindow's export writes into these cells with GetRow/GetCell and fails on any that the template lacks.
        [Theory]
        [InlineData(1)]
        [InlineData(3)]
        public void TheReportTemplateHoldsEveryCellTheExportWrites(int orderType)
        {
            // Climbs five folders from the test binary's directory, so the path depends on how
            // deep the build output sits; the file name is "report" plus the order type.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../004_ET6Project/src/Templates/report" + orderType + ".xlsx");
            using (var fs = File.OpenRead(path))
            {
                var sheet = new XSSFWorkbook(fs).GetSheet("sheet1");
                // Indexes are zero-based: rows 2 and 3 are sheet rows 3 and 4, and columns 2, 6
                // and 10 are C, G and K.
                foreach (int r in new[] { 2, 3 })
                    foreach (int c in new[] { 2, 6, 10 })
                        Assert.NotNull(sheet.GetRow(r).GetCell(c));
                for (int r = 7; r <= 15; r++)
                {
                    Assert.NotNull(sheet.GetRow(r).GetCell(5));
                    Assert.NotNull(sheet.GetRow(r).GetCell(10));
                }
                // Row 19 (sheet row 20), columns B to L, must already hold non-empty text.
                for (int c = 1; c < 12; c++)
                    Assert.NotEmpty(sheet.GetRow(19).GetCell(c).StringCellValue);
            }
        }
    }
}
