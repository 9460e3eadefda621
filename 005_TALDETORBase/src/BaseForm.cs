/*
 * Gives WPF windows a frameless base whose own mouse handlers do moving and resizing. The
 * constructor removes the standard frame and built-in resizing, then wires the three mouse
 * handlers. MouseMove picks a sizing cursor from the pointer's distance to the right and bottom
 * edges. MouseDown either drags the window from the 30-unit top strip or, when CanResize is true,
 * hands an edge resize to the system through user32 calls.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Windows.Interop;
namespace TALDETOR.Base
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseForm : Window
    {
        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        private bool isMouseLeftButtonDown = false;
        /// <summary>
        /// 是否允许调整大小
        /// </summary>
        private bool canResize = true;
        /// <summary>
        /// 允许调整大小
        /// </summary>
        public bool CanResize
        {
            get
            {
                return canResize;
            }
            set
            {
                // Only read inside the mouse handlers, so a change takes effect on the next move
                // or press.
                canResize = value;
            }
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SetCapture(IntPtr hwnd);

        public const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// 去除显示阴影
        /// </summary>
        private const int CS_DropSHADOW = 0x20000;

        /// <summary>
        /// Windows Style
        /// </summary>
        private const int GCL_STYLE = -26;

        /// <summary>
        /// Sending WM_SYSCOMMAND with one of the WMSZ_ values below lets the system run its own
        /// sizing loop, which lasts until the button is released.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Key移动
        /// </summary>
        public const int SC_MOVE = 0xF010;

        /// <summary>
        /// Key移动
        /// </summary>
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Each value is passed as the WM_SYSCOMMAND wParam to pick the edge or corner being sized.
        /// </summary>
        public const int WMSZ_LEFT = 0xF001;
        public const int WMSZ_RIGHT = 0xF002;
        public const int WMSZ_TOP = 0xF003;
        public const int WMSZ_TOPLEFT = 0xF004;
        public const int WMSZ_TOPRIGHT = 0xF005;
        public const int WMSZ_BOTTOM = 0xF006;
        public const int WMSZ_BOTTOMLEFT = 0xF007;
        public const int WMSZ_BOTTOMRIGHT = 0xF008;

        #region 构造函数/鼠标事件
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseForm()
        {
            this.WindowStyle = System.Windows.WindowStyle.None;
            // Turns off the frame's built-in resize border, so resizing comes only from the edge
            // checks in the mouse handlers.
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            // The top padding of 30 keeps content below the strip that MouseDown treats as the
            // drag area, and the 10 on the right and bottom matches the 10-unit edge bands.
            this.Padding = new Thickness(10, 30, 10, 10);
            base.MouseDown += new MouseButtonEventHandler(BaseForm_MouseDown);
            base.MouseMove += new MouseEventHandler(BaseForm_MouseMove);
            base.MouseUp += new MouseButtonEventHandler(BaseForm_MouseUp);
        }

        private void BaseForm_MouseUp(object sender, MouseButtonEventArgs e)
        {
            isMouseLeftButtonDown = false;
        }

        private void BaseForm_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!CanResize)
                return;
            Point p = e.GetPosition(this);
            // The corner is tested first because a corner point also passes each single-edge test;
            // with Width 400 and Height 300, (395, 295) gives SizeNWSE, (395, 100) SizeWE and
            // (100, 295) SizeNS.
            if (p.Y >= (this.Height - 10) && p.X >= (this.Width - 10))
            {
                this.Cursor = System.Windows.Input.Cursors.SizeNWSE;
            }
            else if (p.X >= (this.Width - 10))
            {
                this.Cursor = System.Windows.Input.Cursors.SizeWE;
            }
            else if (p.Y >= (this.Height - 10))
            {
                this.Cursor = System.Windows.Input.Cursors.SizeNS;
            }
            else
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// 当前位置
        /// </summary>
        Point currentPoint;
        private void BaseForm_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this);
            // Handled before the CanResize check, so dragging by the top strip still works when
            // resizing is switched off; with resizing on, the strip's part of the right edge band
            // resizes, as its cursor shows.
            if (p.Y < 30 && !(CanResize && p.X >= (this.Width - 10)))//头部
            {
                if (e.ChangedButton == MouseButton.Left)
                    this.DragMove();//拖放
                return;
            }

            if (CanResize && e.ChangedButton == MouseButton.Left)
            {
                IntPtr handle = new WindowInteropHelper(this).Handle;
                if (p.Y >= (this.Height - 10) && p.X >= (this.Width - 10))
                {
                    // WPF's mouse capture is released first so the system's sizing loop can take
                    // over the mouse.
                    ReleaseCapture();
                    SendMessage(handle, WM_SYSCOMMAND, WMSZ_BOTTOMRIGHT, 0);
                }
                else if (p.X >= (this.Width - 10))
                {
                    ReleaseCapture();
                    SendMessage(handle, WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                }
                else if (p.Y >= (this.Height - 10))
                {
                    ReleaseCapture();
                    SendMessage(handle, WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                }
                else
                {
                    isMouseLeftButtonDown = true;
                    currentPoint.X = p.X;
                    currentPoint.Y = p.Y;
                }
            }

        }
        #endregion


        /// <summary>
        /// Declares the user32 function that writes a window-class value at index nIndex for hwnd's
        /// class and returns the previous value.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);

    }
}
