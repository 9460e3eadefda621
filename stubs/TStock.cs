/*
 * Stand-in for CStock.TStock, the WinForms chart control that draws quotes through a native
 * charting library that cannot be had here. It is a plain renderer: it keeps the series handed
 * to it by name and paints the close values as a line on DrawPanel, nothing more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CStock
{
    public class TStock : UserControl
    {
        public class Pane
        {
            public int LeftBar;
        }

        private readonly Dictionary<string, List<double>> series = new Dictionary<string, List<double>>();
        private List<string> techs = new List<string> { "ma1" };
        private string interval = "";
        private int shownBars = 100;

        public EventHandler TimerStripClick;
        public EventHandler FuncStripClick;
        public EventHandler TechStripClick;
        public Pane[] GS = { new Pane() };
        public PictureBox DrawPanel;
        public bool ShowCursor, ShowGridLines, ShowPriceLine, IsPosEmpty, IsNagEmpty, IsAmerica;
        public Color GridLineColor, XisColor, CursorColor, PosColor, NagColor, TickColor;

        // isNew appends a value; otherwise the last value is replaced.
        public void AddOne(string name, double value, bool isNew, bool redraw)
        {
            List<double> values;
            if (!series.TryGetValue(name, out values))
                series[name] = values = new List<double>();
            if (!isNew && values.Count > 0)
                values[values.Count - 1] = value;
            else
                values.Add(value);
            if (redraw) Draw(0);
        }

        public void AddAll(string name, double[] values, int count, bool redraw)
        {
            series[name] = values.Take(count).ToList();
            if (redraw) Draw(0);
        }

        public void K_cleardataAll()
        {
            series.Clear();
            Draw(0);
        }

        public void SetLeftBar()
        {
            GS[0].LeftBar = Math.Max(0, Count("close") - shownBars);
            Draw(0);
        }

        public void SetCheckedInterval(string period)
        {
            interval = period;
            Draw(0);
        }

        public void Enlarge()
        {
            shownBars = Math.Max(10, shownBars / 2);
            SetLeftBar();
        }

        public void Narrow()
        {
            shownBars *= 2;
            SetLeftBar();
        }

        public void SetTechs(List<string> names)
        {
            techs = new List<string>(names);
        }

        public List<string> GetTechNames()
        {
            return new List<string>(techs);
        }

        private int Count(string name)
        {
            return series.ContainsKey(name) ? series[name].Count : 0;
        }

        // Paints the shown close values as one line into the panel's image.
        public void Draw(int tool)
        {
            if (DrawPanel == null || DrawPanel.Width < 1 || DrawPanel.Height < 1) return;
            var image = new Bitmap(DrawPanel.Width, DrawPanel.Height);
            using (var g = Graphics.FromImage(image))
            {
                g.Clear(BackColor);
                if (ShowGridLines)
                    using (var pen = new Pen(GridLineColor))
                        for (int y = image.Height / 4; y < image.Height; y += image.Height / 4)
                            g.DrawLine(pen, 0, y, image.Width, y);
                using (var brush = new SolidBrush(XisColor))
                    g.DrawString(interval, Font, brush, 2, 2);
                var close = series.ContainsKey("close") ? series["close"].Skip(GS[0].LeftBar).Take(shownBars).ToList() : new List<double>();
                if (close.Count > 1)
                {
                    double min = close.Min(), range = Math.Max(close.Max() - min, 1e-9);
                    var points = close.Select((v, i) => new PointF(i * (image.Width - 1f) / (close.Count - 1),
                        (float)((image.Height - 1) * (1 - (v - min) / range)))).ToArray();
                    using (var pen = new Pen(PosColor))
                        g.DrawLines(pen, points);
                }
            }
            var old = DrawPanel.Image;
            DrawPanel.Image = image;
            if (old != null) old.Dispose();
        }
    }
}
