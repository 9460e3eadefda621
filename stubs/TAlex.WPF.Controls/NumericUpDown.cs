/*
 * Stand-in for NumericUpDown of TAlex.WPF.Controls, which no registry here serves: a text box
 * with up and down buttons. Value keeps what it is given within Minimum..Maximum and steps by
 * Increment; it is shown with the current DecimalPlaces, and ContentText is the text the control shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TAlex.WPF.Controls
{
    public class NumericUpDown : UserControl
    {
        private readonly TextBox text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private decimal value, minimum = decimal.MinValue, maximum = decimal.MaxValue;
        private int decimalPlaces;

        public event RoutedPropertyChangedEventHandler<decimal> ValueChanged;

        public decimal Increment { get; set; } = 1;
        public string ContentText { get { return text.Text; } }

        public NumericUpDown()
        {
            var up = new RepeatButton { Content = "▲", FontSize = 7, Width = 16 };
            var down = new RepeatButton { Content = "▼", FontSize = 7, Width = 16 };
            up.Click += (s, e) => Step(Increment);
            down.Click += (s, e) => Step(-Increment);
            var buttons = new UniformGrid { Rows = 2, Children = { up, down } };
            DockPanel.SetDock(buttons, Dock.Right);
            Content = new DockPanel { Children = { buttons, text } };
            text.LostFocus += (s, e) => Commit();
            text.KeyDown += (s, e) => { if (e.Key == Key.Enter) Commit(); };
            ShowValue();
        }

        public decimal Value
        {
            get { return value; }
            set
            {
                decimal old = this.value;
                this.value = Math.Min(Math.Max(value, minimum), maximum);
                ShowValue();
                if (old != this.value && ValueChanged != null)
                    ValueChanged(this, new RoutedPropertyChangedEventArgs<decimal>(old, this.value));
            }
        }

        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; if (this.value < value) Value = value; }
        }

        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; if (this.value > value) Value = value; }
        }

        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; ShowValue(); }
        }

        private void Step(decimal by)
        {
            Commit();
            Value = value + by;
        }

        private void Commit()
        {
            decimal typed;
            if (text.Text != Format() && decimal.TryParse(text.Text, out typed))
                Value = typed;
            ShowValue();
        }

        private string Format()
        {
            return value.ToString("F" + decimalPlaces);
        }

        private void ShowValue()
        {
            text.Text = Format();
        }
    }
}
