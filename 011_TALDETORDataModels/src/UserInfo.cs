/*
 * Holds a user's identity, session token, trade limits, permissions and account totals, and
 * announces every change so bound views refresh. Each setter stores the value and then raises
 * PropertyChanged through OnPropertyChanged with the property's name, without comparing it to the
 * old value. Money figures are strings, volume limits are floats, permissions are bools that start
 * false, and Scale is an int that starts at 2. Nothing here checks ranges or keeps related figures
 * consistent.
 */
using System.ComponentModel;

namespace TALDETOR.DataModels
{
    public class UserInfo : INotifyPropertyChanged
    {
        private int id;

        public int ID
        {
            get { return id; }
            set { id = value; OnPropertyChanged("ID"); }
        }
        private string pwd;

        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; OnPropertyChanged("Pwd"); }
        }
        private string entrustDeadLine;

        public string EntrustDeadLine
        {
            get { return entrustDeadLine; }
            set { entrustDeadLine = value; OnPropertyChanged("EntrustDeadLine"); }
        }

        private string account;

        public string Account
        {
            get { return account; }
            set { account = value; OnPropertyChanged("Account"); }
        }
        /// <summary>
        /// Token is replaced as a whole and announced like any other property; nothing here checks
        /// it for null or empty.
        /// </summary>
        private string token;

        public string Token
        {
            get { return token; }
            set { token = value; OnPropertyChanged("Token"); }
        }
        /// <summary>
        /// MaxVolume and MinVolume are set independently, with no check that MinVolume is not above
        /// MaxVolume.
        /// </summary>
        private float maxVolume;

        public float MaxVolume
        {
            get { return maxVolume; }
            set { maxVolume = value; OnPropertyChanged("MaxVolume"); }
        }

        private float minVolume;

        public float MinVolume
        {
            get { return minVolume; }
            set { minVolume = value; OnPropertyChanged("MinVolume"); }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }
        private string accountType;

        public string AccountType
        {
            get { return accountType; }
            set { accountType = value; OnPropertyChanged("AccountType"); }
        }
        /// <summary>
        /// AccountMoney, AccountNet, MarginOccupied and AvailableOccupied are separate strings;
        /// none is computed from another, so each has to be updated on its own.
        /// </summary>
        private string accountMoney;

        public string AccountMoney
        {
            get { return accountMoney; }
            set { accountMoney = value; OnPropertyChanged("AccountMoney"); }
        }
        private string accountNet;

        public string AccountNet
        {
            get { return accountNet; }
            set { accountNet = value; OnPropertyChanged("AccountNet"); }
        }

        private string marginOccupied;

        public string MarginOccupied
        {
            get { return marginOccupied; }
            set { marginOccupied = value; OnPropertyChanged("MarginOccupied"); }
        }
        private string availableOccupied;

        public string AvailableOccupied
        {
            get { return availableOccupied; }
            set { availableOccupied = value; OnPropertyChanged("AvailableOccupied"); }
        }
        private string lossWarnRate;

        public string LossWarnRate
        {
            get { return lossWarnRate; }
            set { lossWarnRate = value; OnPropertyChanged("LossWarnRate"); }
        }

        private string profitAndLoss;

        public string ProfitAndLoss
        {
            get { return profitAndLoss; }
            set { profitAndLoss = value; OnPropertyChanged("ProfitAndLoss"); }
        }

        private string profitAndLossNet;

        public string ProfitAndLossNet
        {
            get { return profitAndLossNet; }
            set { profitAndLossNet = value; OnPropertyChanged("ProfitAndLossNet"); }
        }

        /// <summary>
        /// OnlineOrder and EntrustOrder are strings, so any counts shown there are stored as text.
        /// </summary>
        private string onlineOrder;

        public string OnlineOrder
        {
            get { return onlineOrder; }
            set { onlineOrder = value; OnPropertyChanged("OnlineOrder"); }
        }

        private string entrustOrder;

        public string EntrustOrder
        {
            get { return entrustOrder; }
            set { entrustOrder = value; OnPropertyChanged("EntrustOrder"); }
        }

        private string riskColor;

        public string RiskColor
        {
            get { return riskColor; }
            set { riskColor = value; OnPropertyChanged("RiskColor"); }
        }

        private string entrustDeadLineDate;

        public string EntrustDeadLineDate
        {
            get { return entrustDeadLineDate; }
            set { entrustDeadLineDate = value; OnPropertyChanged("EntrustDeadLineDate"); }
        }

        private string riskLevel;

        public string RiskLevel
        {
            get { return riskLevel; }
            set { riskLevel = value; OnPropertyChanged("RiskLevel"); }
        }

        /// <summary>
        /// The three permission flags default to false, so each reads false until it is set
        /// explicitly.
        /// </summary>
        private bool allowTrade = false;

        public bool AllowTrade
        {
            get { return allowTrade; }
            set { allowTrade = value; OnPropertyChanged("AllowTrade"); }
        }

        private bool allowThunderTrade = false;

        public bool AllowThunderTrade
        {
            get { return allowThunderTrade; }
            set { allowThunderTrade = value; OnPropertyChanged("AllowThunderTrade"); }
        }

        private bool allowBulkWare = false;

        public bool AllowBulkWare
        {
            get { return allowBulkWare; }
            set { allowBulkWare = value;  OnPropertyChanged("AllowBulkWare"); }
        }

        /// <summary>
        /// Scale is an int here, defaulting to 2, while ProductInfo.Scale is the string "2".
        /// </summary>
        private int scale = 2;

        public int Scale
        {
            get { return scale; }
            set { scale = value; OnPropertyChanged("Scale"); }
        }

        /// <summary>
        /// Handlers run synchronously inside each setter, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising when nothing is subscribed, which avoids a
        /// NullReferenceException; protected access lets subclasses raise the event for their own
        /// properties.
        /// </summary>
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }


    }
}
