/*
 * Holds one server entry, with its ID, name, IP and port, as loaded from the ServerList table by
 * MainPage.GetUrl.
 */
namespace Update
{
    public class ServerInfo
    {
        int _ID;
        string _Name;
        int _Port;
        string _IP;

        public int ID { get => _ID; set => _ID = value; }
        public string Name { get => _Name; set => _Name = value; }
        public int Port { get => _Port; set => _Port = value; }
        public string IP { get => _IP; set => _IP = value; }
    }
}
