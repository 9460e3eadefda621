namespace ET6Project
{
    partial class ToolStripEx
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolStripEx));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbCursor = new System.Windows.Forms.ToolStripButton();
            this.tbGrid = new System.Windows.Forms.ToolStripButton();
            this.tbKLine = new System.Windows.Forms.ToolStripButton();
            this.tbAmerica = new System.Windows.Forms.ToolStripButton();
            this.tbLarge = new System.Windows.Forms.ToolStripButton();
            this.tbSmall = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton23 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton20 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton18 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropTechs = new System.Windows.Forms.ToolStripDropDownButton();
            this.ma = new System.Windows.Forms.ToolStripMenuItem();
            this.boll = new System.Windows.Forms.ToolStripMenuItem();
            this.pbx = new System.Windows.Forms.ToolStripMenuItem();
            this.mike = new System.Windows.Forms.ToolStripMenuItem();
            this.expma = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bias = new System.Windows.Forms.ToolStripMenuItem();
            this.macd = new System.Windows.Forms.ToolStripMenuItem();
            this.dmi = new System.Windows.Forms.ToolStripMenuItem();
            this.kdj = new System.Windows.Forms.ToolStripMenuItem();
            this.cci = new System.Windows.Forms.ToolStripMenuItem();
            this.rsi = new System.Windows.Forms.ToolStripMenuItem();
            this.brar = new System.Windows.Forms.ToolStripMenuItem();
            this.mtm = new System.Windows.Forms.ToolStripMenuItem();
            this.twr = new System.Windows.Forms.ToolStripMenuItem();
            this.fsl = new System.Windows.Forms.ToolStripMenuItem();
            this.dma = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.dropM1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropM5 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropM15 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropM30 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropH1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropH4 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropD1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropW1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dropMonth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolM1 = new System.Windows.Forms.ToolStripButton();
            this.toolM5 = new System.Windows.Forms.ToolStripButton();
            this.toolM15 = new System.Windows.Forms.ToolStripButton();
            this.toolM30 = new System.Windows.Forms.ToolStripButton();
            this.toolH1 = new System.Windows.Forms.ToolStripButton();
            this.toolH4 = new System.Windows.Forms.ToolStripButton();
            this.toolD1 = new System.Windows.Forms.ToolStripButton();
            this.toolW1 = new System.Windows.Forms.ToolStripButton();
            this.toolMonth = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(876, 3);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(876, 32);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(240, 238, 236);
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbCursor,
            this.tbGrid,
            this.tbKLine,
            this.tbAmerica,
            this.tbLarge,
            this.tbSmall,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton14,
            this.toolStripButton6,
            this.toolStripButton4,
            this.toolStripButton3,
            this.toolStripButton11,
            this.toolStripButton7,
            this.toolStripButton23,
            this.toolStripButton21,
            this.toolStripButton20,
            this.toolStripButton19,
            this.toolStripButton18,
            this.toolStripButton17,
            this.toolStripButton9,
            this.toolStripDropDownButton3,
            this.dropTechs,
            this.toolStripDropDownButton2,
            this.toolStripSeparator3,
            this.toolStripButton1,
            this.toolM1,
            this.toolM5,
            this.toolM15,
            this.toolM30,
            this.toolH1,
            this.toolH4,
            this.toolD1,
            this.toolW1,
            this.toolMonth});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(873, 29);
            this.toolStrip1.TabIndex = 0;
            // 
            // tbCursor
            // 
            this.tbCursor.AutoSize = false;
            this.tbCursor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCursor.Image = ((System.Drawing.Image)(resources.GetObject("tbCursor.Image")));
            this.tbCursor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbCursor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCursor.Name = "tbCursor";
            this.tbCursor.Size = new System.Drawing.Size(26, 26);
            this.tbCursor.Tag = "cursor";
            this.tbCursor.Text = "toolStripButton1";
            this.tbCursor.ToolTipText = "十字光标";
            this.tbCursor.Click += new System.EventHandler(this.func_Click);
            // 
            // tbGrid
            // 
            this.tbGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbGrid.Image = ((System.Drawing.Image)(resources.GetObject("tbGrid.Image")));
            this.tbGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbGrid.Name = "tbGrid";
            this.tbGrid.Size = new System.Drawing.Size(23, 26);
            this.tbGrid.Tag = "grid";
            this.tbGrid.Text = "toolStripButton13";
            this.tbGrid.ToolTipText = "显示网格";
            this.tbGrid.Click += new System.EventHandler(this.func_Click);
            // 
            // tbKLine
            // 
            this.tbKLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbKLine.Image = ((System.Drawing.Image)(resources.GetObject("tbKLine.Image")));
            this.tbKLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbKLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbKLine.Name = "tbKLine";
            this.tbKLine.Size = new System.Drawing.Size(23, 26);
            this.tbKLine.Tag = "kline";
            this.tbKLine.Text = "toolStripButton1";
            this.tbKLine.ToolTipText = "蜡烛线";
            this.tbKLine.Click += new System.EventHandler(this.func_Click);
            // 
            // tbAmerica
            // 
            this.tbAmerica.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAmerica.Image = ((System.Drawing.Image)(resources.GetObject("tbAmerica.Image")));
            this.tbAmerica.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbAmerica.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAmerica.Name = "tbAmerica";
            this.tbAmerica.Size = new System.Drawing.Size(23, 26);
            this.tbAmerica.Tag = "america";
            this.tbAmerica.Text = "toolStripButton1";
            this.tbAmerica.ToolTipText = "美国线";
            this.tbAmerica.Click += new System.EventHandler(this.func_Click);
            // 
            // tbLarge
            // 
            this.tbLarge.AutoSize = false;
            this.tbLarge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLarge.Image = ((System.Drawing.Image)(resources.GetObject("tbLarge.Image")));
            this.tbLarge.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbLarge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbLarge.Name = "tbLarge";
            this.tbLarge.Size = new System.Drawing.Size(26, 26);
            this.tbLarge.Tag = "large";
            this.tbLarge.Text = "toolStripButton1";
            this.tbLarge.ToolTipText = "放大";
            this.tbLarge.Click += new System.EventHandler(this.func_Click);
            // 
            // tbSmall
            // 
            this.tbSmall.AutoSize = false;
            this.tbSmall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSmall.Image = ((System.Drawing.Image)(resources.GetObject("tbSmall.Image")));
            this.tbSmall.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbSmall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSmall.Name = "tbSmall";
            this.tbSmall.Size = new System.Drawing.Size(26, 26);
            this.tbSmall.Tag = "small";
            this.tbSmall.Text = "toolStripButton1";
            this.tbSmall.ToolTipText = "缩小";
            this.tbSmall.Click += new System.EventHandler(this.func_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton2.Tag = "template";
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "图表模板";
            this.toolStripButton2.Click += new System.EventHandler(this.func_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.AutoSize = false;
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton14.Image")));
            this.toolStripButton14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(26, 26);
            this.toolStripButton14.Tag = "0";
            this.toolStripButton14.Text = "toolStripButton1";
            this.toolStripButton14.ToolTipText = "选定";
            this.toolStripButton14.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton6.Tag = "22";
            this.toolStripButton6.Text = "toolStripButton2";
            this.toolStripButton6.ToolTipText = "涨标记";
            this.toolStripButton6.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton4.Tag = "23";
            this.toolStripButton4.Text = "toolStripButton2";
            this.toolStripButton4.ToolTipText = "跌标记";
            this.toolStripButton4.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton3.Tag = "24";
            this.toolStripButton3.Text = "toolStripButton2";
            this.toolStripButton3.ToolTipText = "文本";
            this.toolStripButton3.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton11.Tag = "25";
            this.toolStripButton11.Text = "toolStripButton11";
            this.toolStripButton11.ToolTipText = "删除所有画线";
            this.toolStripButton11.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
            this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton7.Tag = "11";
            this.toolStripButton7.Text = "toolStripButton7";
            this.toolStripButton7.ToolTipText = "百分比线";
            this.toolStripButton7.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton23
            // 
            this.toolStripButton23.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton23.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton23.Image")));
            this.toolStripButton23.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton23.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton23.Name = "toolStripButton23";
            this.toolStripButton23.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton23.Tag = "1";
            this.toolStripButton23.Text = "toolStripButton1";
            this.toolStripButton23.ToolTipText = "线段";
            this.toolStripButton23.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton21.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton21.Image")));
            this.toolStripButton21.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton21.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton21.Tag = "3";
            this.toolStripButton21.Text = "toolStripButton1";
            this.toolStripButton21.ToolTipText = "箭头";
            this.toolStripButton21.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton20
            // 
            this.toolStripButton20.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton20.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton20.Image")));
            this.toolStripButton20.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton20.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton20.Name = "toolStripButton20";
            this.toolStripButton20.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton20.Tag = "4";
            this.toolStripButton20.Text = "toolStripButton1";
            this.toolStripButton20.ToolTipText = "射线";
            this.toolStripButton20.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton19.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton19.Image")));
            this.toolStripButton19.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton19.Tag = "5";
            this.toolStripButton19.Text = "toolStripButton1";
            this.toolStripButton19.ToolTipText = "价格通道线";
            this.toolStripButton19.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton18
            // 
            this.toolStripButton18.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton18.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton18.Image")));
            this.toolStripButton18.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton18.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton18.Name = "toolStripButton18";
            this.toolStripButton18.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton18.Tag = "6";
            this.toolStripButton18.Text = "toolStripButton1";
            this.toolStripButton18.ToolTipText = "平行直线";
            this.toolStripButton18.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton17.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton17.Image")));
            this.toolStripButton17.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton17.Tag = "7";
            this.toolStripButton17.Text = "toolStripButton1";
            this.toolStripButton17.ToolTipText = "圆弧";
            this.toolStripButton17.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton9.Image")));
            this.toolStripButton9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(23, 26);
            this.toolStripButton9.Tag = "15";
            this.toolStripButton9.Text = "toolStripButton7";
            this.toolStripButton9.ToolTipText = "线性回归带";
            this.toolStripButton9.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem14});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(29, 26);
            this.toolStripDropDownButton3.Text = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.ToolTipText = "画图工具";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem1.Tag = "8";
            this.toolStripMenuItem1.Text = "黄金价位线";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem2.Tag = "9";
            this.toolStripMenuItem2.Text = "黄金目标线";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
            this.toolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem3.Tag = "10";
            this.toolStripMenuItem3.Text = "黄金分割线";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem4.Image")));
            this.toolStripMenuItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem4.Tag = "11";
            this.toolStripMenuItem4.Text = "百分比线";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem5.Image")));
            this.toolStripMenuItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem5.Tag = "12";
            this.toolStripMenuItem5.Text = "波段线";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem6.Image")));
            this.toolStripMenuItem6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem6.Tag = "16";
            this.toolStripMenuItem6.Text = "周期线";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem7.Image")));
            this.toolStripMenuItem7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem7.Tag = "17";
            this.toolStripMenuItem7.Text = "斐波拉契线";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem8.Image")));
            this.toolStripMenuItem8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem8.Tag = "18";
            this.toolStripMenuItem8.Text = "江恩时间序列";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem9.Image")));
            this.toolStripMenuItem9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem9.Tag = "19";
            this.toolStripMenuItem9.Text = "速阻线";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem10.Image")));
            this.toolStripMenuItem10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem10.Tag = "20";
            this.toolStripMenuItem10.Text = "江恩角度线";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem11.Image")));
            this.toolStripMenuItem11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem11.Tag = "21";
            this.toolStripMenuItem11.Text = "矩形";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.draw_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem14.Image")));
            this.toolStripMenuItem14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItem14.Tag = "28";
            this.toolStripMenuItem14.Text = "自画线";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.draw_Click);
            // 
            // dropTechs
            // 
            this.dropTechs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dropTechs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ma,
            this.boll,
            this.pbx,
            this.mike,
            this.expma,
            this.toolStripSeparator2,
            this.bias,
            this.macd,
            this.dmi,
            this.kdj,
            this.cci,
            this.rsi,
            this.brar,
            this.mtm,
            this.twr,
            this.fsl,
            this.dma});
            this.dropTechs.Image = ((System.Drawing.Image)(resources.GetObject("dropTechs.Image")));
            this.dropTechs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.dropTechs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dropTechs.Name = "dropTechs";
            this.dropTechs.Size = new System.Drawing.Size(29, 26);
            this.dropTechs.Text = "toolStripDropDownButton1";
            this.dropTechs.ToolTipText = "技术指标";
            // 
            // ma
            // 
            this.ma.CheckOnClick = true;
            this.ma.Name = "ma";
            this.ma.Size = new System.Drawing.Size(229, 22);
            this.ma.Tag = "ma";
            this.ma.Text = "移动均线(MA)";
            this.ma.Click += new System.EventHandler(this.ma_Click);
            // 
            // boll
            // 
            this.boll.CheckOnClick = true;
            this.boll.Name = "boll";
            this.boll.Size = new System.Drawing.Size(229, 22);
            this.boll.Tag = "boll";
            this.boll.Text = "布林通道(BOLL)";
            this.boll.Click += new System.EventHandler(this.ma_Click);
            // 
            // pbx
            // 
            this.pbx.CheckOnClick = true;
            this.pbx.Name = "pbx";
            this.pbx.Size = new System.Drawing.Size(229, 22);
            this.pbx.Tag = "pbx";
            this.pbx.Text = "瀑布线(PBX)";
            this.pbx.Click += new System.EventHandler(this.ma_Click);
            // 
            // mike
            // 
            this.mike.CheckOnClick = true;
            this.mike.Name = "mike";
            this.mike.Size = new System.Drawing.Size(229, 22);
            this.mike.Tag = "mike";
            this.mike.Text = "麦克支撑压力(MIKE)";
            this.mike.Click += new System.EventHandler(this.ma_Click);
            // 
            // expma
            // 
            this.expma.CheckOnClick = true;
            this.expma.Name = "expma";
            this.expma.Size = new System.Drawing.Size(229, 22);
            this.expma.Tag = "expma";
            this.expma.Text = "指数平均线(EXPMA)";
            this.expma.Click += new System.EventHandler(this.ma_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(226, 6);
            this.toolStripSeparator2.Click += new System.EventHandler(this.ma_Click);
            // 
            // bias
            // 
            this.bias.CheckOnClick = true;
            this.bias.Name = "bias";
            this.bias.Size = new System.Drawing.Size(229, 22);
            this.bias.Tag = "bias";
            this.bias.Text = "乘离率(BIAS)";
            this.bias.Click += new System.EventHandler(this.ma_Click);
            // 
            // macd
            // 
            this.macd.CheckOnClick = true;
            this.macd.Name = "macd";
            this.macd.Size = new System.Drawing.Size(229, 22);
            this.macd.Tag = "macd";
            this.macd.Text = "平滑异动移动平均线(MACD)";
            this.macd.Click += new System.EventHandler(this.ma_Click);
            // 
            // dmi
            // 
            this.dmi.CheckOnClick = true;
            this.dmi.Name = "dmi";
            this.dmi.Size = new System.Drawing.Size(229, 22);
            this.dmi.Tag = "dmi";
            this.dmi.Text = "动向指标(DMI)";
            this.dmi.Click += new System.EventHandler(this.ma_Click);
            // 
            // kdj
            // 
            this.kdj.CheckOnClick = true;
            this.kdj.Name = "kdj";
            this.kdj.Size = new System.Drawing.Size(229, 22);
            this.kdj.Tag = "kdj";
            this.kdj.Text = "随机震荡指标(KDJ)";
            this.kdj.Click += new System.EventHandler(this.ma_Click);
            // 
            // cci
            // 
            this.cci.CheckOnClick = true;
            this.cci.Name = "cci";
            this.cci.Size = new System.Drawing.Size(229, 22);
            this.cci.Tag = "cci";
            this.cci.Text = "顺势指标(CCI)";
            this.cci.Click += new System.EventHandler(this.ma_Click);
            // 
            // rsi
            // 
            this.rsi.CheckOnClick = true;
            this.rsi.Name = "rsi";
            this.rsi.Size = new System.Drawing.Size(229, 22);
            this.rsi.Tag = "rsi";
            this.rsi.Text = "相对强弱指标(RSI)";
            this.rsi.Click += new System.EventHandler(this.ma_Click);
            // 
            // brar
            // 
            this.brar.CheckOnClick = true;
            this.brar.Name = "brar";
            this.brar.Size = new System.Drawing.Size(229, 22);
            this.brar.Tag = "brar";
            this.brar.Text = "情绪指标(BRAR)";
            this.brar.Click += new System.EventHandler(this.ma_Click);
            // 
            // mtm
            // 
            this.mtm.CheckOnClick = true;
            this.mtm.Name = "mtm";
            this.mtm.Size = new System.Drawing.Size(229, 22);
            this.mtm.Tag = "mtm";
            this.mtm.Text = "动量指标(MTM)";
            this.mtm.Click += new System.EventHandler(this.ma_Click);
            // 
            // twr
            // 
            this.twr.CheckOnClick = true;
            this.twr.Name = "twr";
            this.twr.Size = new System.Drawing.Size(229, 22);
            this.twr.Tag = "twr";
            this.twr.Text = "宝塔线指标(TWR)";
            this.twr.Click += new System.EventHandler(this.ma_Click);
            // 
            // fsl
            // 
            this.fsl.CheckOnClick = true;
            this.fsl.Name = "fsl";
            this.fsl.Size = new System.Drawing.Size(229, 22);
            this.fsl.Tag = "fsl";
            this.fsl.Text = "分水岭指标(FSL)";
            this.fsl.Click += new System.EventHandler(this.ma_Click);
            // 
            // dma
            // 
            this.dma.CheckOnClick = true;
            this.dma.Name = "dma";
            this.dma.Size = new System.Drawing.Size(229, 22);
            this.dma.Tag = "dma";
            this.dma.Text = "平行线差指标(DMA)";
            this.dma.Click += new System.EventHandler(this.ma_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropM1,
            this.dropM5,
            this.dropM15,
            this.dropM30,
            this.dropH1,
            this.dropH4,
            this.dropD1,
            this.dropW1,
            this.dropMonth});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(29, 26);
            this.toolStripDropDownButton2.Text = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.ToolTipText = "数据周期";
            // 
            // dropM1
            // 
            this.dropM1.CheckOnClick = true;
            this.dropM1.Name = "dropM1";
            this.dropM1.Size = new System.Drawing.Size(114, 22);
            this.dropM1.Tag = "01MINUTE";
            this.dropM1.Text = "1分钟";
            this.dropM1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropM5
            // 
            this.dropM5.CheckOnClick = true;
            this.dropM5.Name = "dropM5";
            this.dropM5.Size = new System.Drawing.Size(114, 22);
            this.dropM5.Tag = "05MINUTE";
            this.dropM5.Text = "5分钟";
            this.dropM5.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropM15
            // 
            this.dropM15.CheckOnClick = true;
            this.dropM15.Name = "dropM15";
            this.dropM15.Size = new System.Drawing.Size(114, 22);
            this.dropM15.Tag = "15MINUTE";
            this.dropM15.Text = "15分钟";
            this.dropM15.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropM30
            // 
            this.dropM30.CheckOnClick = true;
            this.dropM30.Name = "dropM30";
            this.dropM30.Size = new System.Drawing.Size(114, 22);
            this.dropM30.Tag = "30MINUTE";
            this.dropM30.Text = "30分钟";
            this.dropM30.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropH1
            // 
            this.dropH1.CheckOnClick = true;
            this.dropH1.Name = "dropH1";
            this.dropH1.Size = new System.Drawing.Size(114, 22);
            this.dropH1.Tag = "01HOUR";
            this.dropH1.Text = "1小时";
            this.dropH1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropH4
            // 
            this.dropH4.CheckOnClick = true;
            this.dropH4.Name = "dropH4";
            this.dropH4.Size = new System.Drawing.Size(114, 22);
            this.dropH4.Tag = "04HOUR";
            this.dropH4.Text = "4小时";
            this.dropH4.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropD1
            // 
            this.dropD1.CheckOnClick = true;
            this.dropD1.Name = "dropD1";
            this.dropD1.Size = new System.Drawing.Size(114, 22);
            this.dropD1.Tag = "01DAILY";
            this.dropD1.Text = "1天";
            this.dropD1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropW1
            // 
            this.dropW1.CheckOnClick = true;
            this.dropW1.Name = "dropW1";
            this.dropW1.Size = new System.Drawing.Size(114, 22);
            this.dropW1.Tag = "01WEEKLY";
            this.dropW1.Text = "1周";
            this.dropW1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // dropMonth
            // 
            this.dropMonth.CheckOnClick = true;
            this.dropMonth.Name = "dropMonth";
            this.dropMonth.Size = new System.Drawing.Size(114, 22);
            this.dropMonth.Tag = "01MONTHLY";
            this.dropMonth.Text = "1个月";
            this.dropMonth.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(33, 26);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "分时";
            this.toolStripButton1.Visible = false;
            // 
            // toolM1
            // 
            this.toolM1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolM1.Image = ((System.Drawing.Image)(resources.GetObject("toolM1.Image")));
            this.toolM1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolM1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolM1.Name = "toolM1";
            this.toolM1.Size = new System.Drawing.Size(33, 26);
            this.toolM1.Tag = "01MINUTE";
            this.toolM1.Text = "toolStripButton1";
            this.toolM1.ToolTipText = "1分钟";
            this.toolM1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolM5
            // 
            this.toolM5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolM5.Image = ((System.Drawing.Image)(resources.GetObject("toolM5.Image")));
            this.toolM5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolM5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolM5.Name = "toolM5";
            this.toolM5.Size = new System.Drawing.Size(33, 26);
            this.toolM5.Tag = "05MINUTE";
            this.toolM5.Text = "toolStripButton1";
            this.toolM5.ToolTipText = "5分钟";
            this.toolM5.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolM15
            // 
            this.toolM15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolM15.Image = ((System.Drawing.Image)(resources.GetObject("toolM15.Image")));
            this.toolM15.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolM15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolM15.Name = "toolM15";
            this.toolM15.Size = new System.Drawing.Size(33, 26);
            this.toolM15.Tag = "15MINUTE";
            this.toolM15.Text = "toolStripButton1";
            this.toolM15.ToolTipText = "15分钟";
            this.toolM15.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolM30
            // 
            this.toolM30.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolM30.Image = ((System.Drawing.Image)(resources.GetObject("toolM30.Image")));
            this.toolM30.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolM30.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolM30.Name = "toolM30";
            this.toolM30.Size = new System.Drawing.Size(33, 26);
            this.toolM30.Tag = "30MINUTE";
            this.toolM30.Text = "toolStripButton1";
            this.toolM30.ToolTipText = "30分钟";
            this.toolM30.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolH1
            // 
            this.toolH1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolH1.Image = ((System.Drawing.Image)(resources.GetObject("toolH1.Image")));
            this.toolH1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolH1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolH1.Name = "toolH1";
            this.toolH1.Size = new System.Drawing.Size(33, 26);
            this.toolH1.Tag = "01HOUR";
            this.toolH1.Text = "toolStripButton1";
            this.toolH1.ToolTipText = "1小时";
            this.toolH1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolH4
            // 
            this.toolH4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolH4.Image = ((System.Drawing.Image)(resources.GetObject("toolH4.Image")));
            this.toolH4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolH4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolH4.Name = "toolH4";
            this.toolH4.Size = new System.Drawing.Size(33, 26);
            this.toolH4.Tag = "04HOUR";
            this.toolH4.Text = "toolStripButton1";
            this.toolH4.ToolTipText = "4小时";
            this.toolH4.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolD1
            // 
            this.toolD1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolD1.Image = ((System.Drawing.Image)(resources.GetObject("toolD1.Image")));
            this.toolD1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolD1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolD1.Name = "toolD1";
            this.toolD1.Size = new System.Drawing.Size(33, 26);
            this.toolD1.Tag = "01DAILY";
            this.toolD1.Text = "toolStripButton1";
            this.toolD1.ToolTipText = "1天";
            this.toolD1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolW1
            // 
            this.toolW1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolW1.Image = ((System.Drawing.Image)(resources.GetObject("toolW1.Image")));
            this.toolW1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolW1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolW1.Name = "toolW1";
            this.toolW1.Size = new System.Drawing.Size(33, 20);
            this.toolW1.Tag = "01WEEKLY";
            this.toolW1.Text = "toolStripButton1";
            this.toolW1.ToolTipText = "1周";
            this.toolW1.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // toolMonth
            // 
            this.toolMonth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolMonth.Image = ((System.Drawing.Image)(resources.GetObject("toolMonth.Image")));
            this.toolMonth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolMonth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolMonth.Name = "toolMonth";
            this.toolMonth.Size = new System.Drawing.Size(33, 20);
            this.toolMonth.Tag = "01MONTHLY";
            this.toolMonth.Text = "toolStripButton1";
            this.toolMonth.ToolTipText = "1个月";
            this.toolMonth.Click += new System.EventHandler(this.timeTick_Click);
            // 
            // ToolStripEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Enabled = false;
            this.Name = "ToolStripEx";
            this.Size = new System.Drawing.Size(876, 32);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbCursor;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
        private System.Windows.Forms.ToolStripButton tbLarge;
        private System.Windows.Forms.ToolStripButton tbSmall;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton23;
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripButton toolStripButton20;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        private System.Windows.Forms.ToolStripButton toolStripButton18;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton tbKLine;
        private System.Windows.Forms.ToolStripButton tbAmerica;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton dropTechs;
        private System.Windows.Forms.ToolStripMenuItem ma;
        private System.Windows.Forms.ToolStripMenuItem boll;
        private System.Windows.Forms.ToolStripMenuItem pbx;
        private System.Windows.Forms.ToolStripMenuItem expma;
        private System.Windows.Forms.ToolStripButton tbGrid;
        private System.Windows.Forms.ToolStripButton toolM1;
        private System.Windows.Forms.ToolStripButton toolM5;
        private System.Windows.Forms.ToolStripButton toolM15;
        private System.Windows.Forms.ToolStripButton toolM30;
        private System.Windows.Forms.ToolStripButton toolH1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem dropM1;
        private System.Windows.Forms.ToolStripMenuItem dropM5;
        private System.Windows.Forms.ToolStripMenuItem dropM15;
        private System.Windows.Forms.ToolStripMenuItem dropM30;
        private System.Windows.Forms.ToolStripMenuItem dropH1;
        private System.Windows.Forms.ToolStripMenuItem dropH4;
        private System.Windows.Forms.ToolStripMenuItem dropD1;
        private System.Windows.Forms.ToolStripMenuItem dropW1;
        private System.Windows.Forms.ToolStripMenuItem dropMonth;
        private System.Windows.Forms.ToolStripButton toolH4;
        private System.Windows.Forms.ToolStripButton toolD1;
        private System.Windows.Forms.ToolStripButton toolW1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem bias;
        private System.Windows.Forms.ToolStripMenuItem macd;
        private System.Windows.Forms.ToolStripMenuItem dmi;
        private System.Windows.Forms.ToolStripMenuItem kdj;
        private System.Windows.Forms.ToolStripMenuItem cci;
        private System.Windows.Forms.ToolStripMenuItem rsi;
        private System.Windows.Forms.ToolStripMenuItem brar;
        private System.Windows.Forms.ToolStripMenuItem mtm;
        private System.Windows.Forms.ToolStripMenuItem twr;
        private System.Windows.Forms.ToolStripMenuItem fsl;
        private System.Windows.Forms.ToolStripMenuItem dma;
        private System.Windows.Forms.ToolStripMenuItem mike;
        private System.Windows.Forms.ToolStripButton toolMonth;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
    }
}
