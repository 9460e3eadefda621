using System.Windows;

namespace Update
{
    /// <summary>
    /// 更新程序：启动 MainPage
    /// </summary>
    public partial class App : Application
    {
    }
}
