/*
 * The static Config values are loaded into the controls, and on OK they are written back before
 * the dialog closes with a true result.
 */
using System.Windows;
using TALDETOR.Utils;

namespace ET6Project
{
    /// <summary>
    /// 编辑 Config 中的系统设置
    /// </summary>
    public partial class SystemConfig : Window
    {
        public SystemConfig()
        {
            InitializeComponent();
            cbVoice.IsChecked = Config.EnableVoice;
            cbAnnounce.IsChecked = Config.ShowAnnounceOnSetup;
            cbLock.IsChecked = Config.EnableLock;
            // The two numbers appear as plain text, so anything can be typed until OK passes it to
            // Converter.ToInt together with the current value.
            txtLockTick.Text = Config.LockTick + "";
            txtChartCount.Text = Config.MaxChartCount + "";
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Unchecked and indeterminate boxes are both saved as false.
            Config.EnableVoice = cbVoice.IsChecked == true;
            Config.ShowAnnounceOnSetup = cbAnnounce.IsChecked == true;
            Config.EnableLock = cbLock.IsChecked == true;
            Config.LockTick = Converter.ToInt(txtLockTick.Text, Config.LockTick);
            Config.MaxChartCount = Converter.ToInt(txtChartCount.Text, Config.MaxChartCount);
            DialogResult = true;
        }
    }
}
