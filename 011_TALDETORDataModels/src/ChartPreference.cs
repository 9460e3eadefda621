/*
 * Holds chart display settings as public fields with fixed defaults, plus DataItem, a pair of two
 * strings. Neither class raises change events, so code that uses the settings has to read the
 * fields again after an edit.
 */
using System.Drawing;

namespace TALDETOR.DataModels
{
    public class DataItem
    {
        private string field1;

        public string Field1
        {
            get { return field1; }
            set { field1 = value; }
        }
        private string field2;

        public string Field2
        {
            get { return field2; }
            set { field2 = value; }
        }
    }
    public class ChartPreference
    {
        public bool ShowGridLines = false;
        public bool ShowCursor = true;
        public bool ShowPriceLine = true;

        public Color Background = Color.Black;
        public Color GridLineColor = Color.FromArgb(46,46,46);

        public Color PriceLineColor = Color.Red;

        public Color XisColor=Color.FromArgb(192,192,192);
        public Color CursorColor = Color.White;

        public Color PosColor = Color.FromArgb(222, 0, 0);

        /// <summary>
        /// The four-argument FromArgb takes alpha first, so this colour is partly transparent at
        /// 220 of 255, unlike the opaque three-argument colours above.
        /// </summary>
        public Color NagColor = Color.FromArgb(220, 0, 201, 0);

        public Color TickColor = Color.White;

        public bool IsPosLineEmpty = false;
        public bool IsNagLineEmpty = false;

        public bool IsAmerica = false;
    }

}
