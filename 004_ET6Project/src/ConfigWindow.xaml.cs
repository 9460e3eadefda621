/*
 * The servers held by HttpHelper are copied into a local collection that the grid edits, so adding
 * or removing rows changes only that collection. Saving empties the ServerList table and inserts
 * each remaining row that has an IP and a positive port.
 */
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using TALDETOR.DataModels;
using TALDETOR.Utils;

namespace ET6Project
{
    /// <summary>
    /// 编辑服务器列表（名称、IP、端口），保存到 sdata 的 ServerList 表
    /// </summary>
    public partial class ConfigWindow : Window
    {
        private ObservableCollection<ServerInfo> servers = new ObservableCollection<ServerInfo>();

        public ConfigWindow()
        {
            InitializeComponent();
            // When ServerList is null, the grid simply starts empty.
            if (HttpHelper.ServerList != null)
                foreach (ServerInfo server in HttpHelper.ServerList)
                    servers.Add(server);
            grid1.ItemsSource = servers;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Ends any cell edit still in progress, so the typed value reaches its item before the
            // rows are read.
            grid1.CommitEdit();
            // Deleting everything and then reinserting makes the table match the grid, minus rows
            // with an empty IP or a port of zero or less.
            SQLiteHelper.ExecuteNonQuery("delete from ServerList;", null);
            foreach (ServerInfo server in servers.Where(s => !string.IsNullOrEmpty(s.IP) && s.Port > 0))
                SQLiteHelper.ExecuteNonQuery("insert into ServerList(Name, IP, Port) values(@Name, @IP, @Port);",
                    new[] { new SQLiteParameter("@Name", server.Name), new SQLiteParameter("@IP", server.IP), new SQLiteParameter("@Port", server.Port) });
            DialogResult = true;
        }
    }
}
