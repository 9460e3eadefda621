/*
 * The inputs are checked locally first. Old and new passwords then go to the server in one
 * modifypwd request through HttpHelper. On a "true" success the password kept in
 * UserInfoProvider.User is updated and the window closes; any failure keeps it open with a
 * message.
 */
using System.Collections.Specialized;
using System.Windows;
using TALDETOR.Controls;
using TALDETOR.Utils;

namespace ET6Project
{
    /// <summary>
    /// 修改密码：两次新密码一致且不为空时发送到服务器
    /// </summary>
    public partial class ModifyPwd : Window
    {
        public ModifyPwd()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (txtOldPwd.Password == "" || txtNewPwd.Password == "")
            {
                PopupManager.ShowDialog("密码不能为空", PopupStyle.Warning, "提示");
                return;
            }
            // The first new password is already known to be non-empty, so an empty repeat box
            // fails here as a mismatch.
            if (txtNewPwd.Password != txtNewPwd2.Password)
            {
                PopupManager.ShowDialog("两次输入的新密码不一致", PopupStyle.Warning, "提示");
                return;
            }
            var paras = new NameValueCollection { { "RequestType", "modifypwd" }, { "oldpwd", txtOldPwd.Password }, { "newpwd", txtNewPwd.Password } };
            JsonResult jr = JsonHelper.DeserializeResult(HttpHelper.DownloadString(paras));
            if (jr == null || jr.Success != "true")
            {
                PopupManager.ShowDialog(jr != null ? jr.Message : "修改失败", PopupStyle.Warning, "失败");
                return;
            }
            UserInfoProvider.User.Pwd = txtNewPwd.Password;
            PopupManager.ShowDialog("密码修改成功", PopupStyle.Success, "成功");
            // Close is used rather than DialogResult, so a caller's ShowDialog does not get a true
            // result even after a success.
            Close();
        }
    }
}
