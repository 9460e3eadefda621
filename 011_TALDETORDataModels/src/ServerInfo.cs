/*
 * Holds one server entry, an int ID and Port and a string Name and IP, with plain setters that
 * accept any value, including ports outside 0 to 65535.
 */
namespace TALDETOR.DataModels
{
   public  class ServerInfo
    {
        private int id;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private int port;

        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        private string ip;

        public string IP
        {
            get { return ip; }
            set { ip = value; }
        }

    }
}
