/*
 * Drives the TStock chart through the calls a stock page makes: clear, bulk load, set the left
 * bar, append and replace single bars, clear again, then set indicator names. Each drawing step is
 * checked by counting pixels of the positive colour in the PictureBox image the chart draws into.
 * A count above 100 shows that a line was drawn, not exactly what it looks like.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CStock;
using Xunit;

namespace TALDETOR.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Scans every column x and counts the rows y whose pixel matches. Comparing ToArgb values
        /// is needed because Color equality also compares names, so a pixel read back as plain ARGB
        /// would never equal Color.Red.
        /// </summary>
        private static int LinePixels(PictureBox panel, Color color)
        {
            var image = (Bitmap)panel.Image;
            return Enumerable.Range(0, image.Width).Sum(x => Enumerable.Range(0, image.Height).Count(y => image.GetPixel(x, y).ToArgb() == color.ToArgb()));
        }

        [Fact]
        public void TStockKeepsAndClearsTheBarsThatStockPageHandsIt()
        {
            var panel = new PictureBox { Width = 200, Height = 100 };
            var chart = new TStock { DrawPanel = panel, BackColor = Color.Black, PosColor = Color.Red };
            double[] close = { 1, 3, 2, 5, 5 };
            // As StockPage.UpdateData loads a series, then Modify replaces the last bar.
            chart.K_cleardataAll();
            chart.AddAll("date", new double[] { 1, 2, 3, 4, 4 }, 5, false);
            chart.AddAll("close", close, 5, true);
            chart.SetLeftBar();
            Assert.True(LinePixels(panel, Color.Red) > 100);
            // With five bars, the chart starts from the first bar.
            Assert.Equal(0, chart.GS[0].LeftBar);

            // StockPage hands the chart a clone of its last cached bar, amount included.
            Assert.Equal(7, new TALDETOR.DataModels.StockModel { Close = 5, Amount = 7 }.Clone().Amount);
            chart.AddOne("close", 9, true, false);
            chart.AddOne("close", 0, false, true);
            Assert.True(LinePixels(panel, Color.Red) > 100);

            chart.K_cleardataAll();
            // Clearing must also redraw the panel, since the image is left with no red pixels at
            // all.
            Assert.Equal(0, LinePixels(panel, Color.Red));

            chart.SetTechs(new System.Collections.Generic.List<string> { "boll", "expma" });
            // The names come back in the order they were set.
            Assert.Equal(new[] { "boll", "expma" }, chart.GetTechNames());
        }
    }
}
