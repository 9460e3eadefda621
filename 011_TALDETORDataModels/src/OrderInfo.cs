/*
 * Represents one order row for list and detail views, and keeps every value, prices and profit
 * included, as a string exactly as assigned. Most setters store the value and then call
 * notifyPropertyChanged with the property's own name, which raises PropertyChanged so bound views
 * refresh; OrderID and IdPidTypeId store without raising it. No setter compares the old and new
 * values, so assigning the same value still raises the event. The colour, arrow and side fields
 * start with preset strings, so a new order has usable text before any update.
 */
using System.ComponentModel;

namespace TALDETOR.DataModels
{
    public class OrderInfo : INotifyPropertyChanged
    {
        #region Property

        /// <summary>
        /// Each notifying setter assigns the field before raising the event, so a handler that
        /// reads the property back sees the new value.
        /// </summary>
        private string productID;

        public string ProductID
        {
            get { return productID; }
            set { productID = value; notifyPropertyChanged("ProductID"); }
        }
        private string productCode;

        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; notifyPropertyChanged("ProductCode"); }
        }
        private string orderID;

        /// <summary>
        /// Setting OrderID raises no PropertyChanged, so a view bound to it keeps the old text
        /// until it reads the object again.
        /// </summary>
        public string OrderID
        {
            get { return orderID; }
            set { orderID = value; }
        }
        private string orderType;

        public string OrderType
        {
            get { return orderType; }
            set { orderType = value; notifyPropertyChanged("OrderType"); }
        }
        private string orderNumber;

        public string OrderNumber
        {
            get { return orderNumber; }
            set { orderNumber = value; notifyPropertyChanged("OrderNumber"); }
        }
        private string openTime;

        public string OpenTime
        {
            get { return openTime; }
            set { openTime = value; notifyPropertyChanged("OpenTime"); }
        }
        private string productName;

        public string ProductName
        {
            get { return productName; }
            set { productName = value; notifyPropertyChanged("ProductName"); }
        }
        /// <summary>
        /// Counts are strings too, so "10" and "10.0" are different values, and any arithmetic
        /// needs parsing first.
        /// </summary>
        private string orderCount;

        public string OrderCount
        {
            get { return orderCount; }
            set { orderCount = value; notifyPropertyChanged("OrderCount"); }
        }
        private string deal;

        public string Deal
        {
            get { return deal; }
            set { deal = value; notifyPropertyChanged("Deal"); }
        }
        private string openPrice;

        public string OpenPrice
        {
            get { return openPrice; }
            set { openPrice = value; notifyPropertyChanged("OpenPrice"); }
        }
        private string profit;

        public string Profit
        {
            get { return profit; }
            set { profit = value; notifyPropertyChanged("Profit"); }
        }
        private string loss;

        public string Loss
        {
            get { return loss; }
            set { loss = value; notifyPropertyChanged("Loss"); }
        }
        private string deposit;

        public string Deposit
        {
            get { return deposit; }
            set { deposit = value; notifyPropertyChanged("Deposit"); }
        }
        private string occupyFunds;

        public string OccupyFunds
        {
            get { return occupyFunds; }
            set { occupyFunds = value; notifyPropertyChanged("OccupyFunds"); }
        }
        private string interest;

        public string Interest
        {
            get { return interest; }
            set { interest = value; notifyPropertyChanged("Interest"); }
        }
        private string point;

        public string Point
        {
            get { return point; }
            set { point = value; notifyPropertyChanged("Point"); }
        }
        /// <summary>
        /// ProfitAndLoss, NetProfit, Profit and Loss are independent strings; no setter derives one
        /// from another, so each has to be assigned on its own.
        /// </summary>
        private string profitAndLoss;

        public string ProfitAndLoss
        {
            get { return profitAndLoss; }
            set { profitAndLoss = value; notifyPropertyChanged("ProfitAndLoss"); }
        }
        private string netProfit;

        public string NetProfit
        {
            get { return netProfit; }
            set { netProfit = value; notifyPropertyChanged("NetProfit"); }
        }
        private string allowTwoWayTrade;

        public string AllowTwoWayTrade
        {
            get { return allowTwoWayTrade; }
            set { allowTwoWayTrade = value; notifyPropertyChanged("AllowTwoWayTrade"); }
        }
        private string allowOneWayTrade;

        public string AllowOneWayTrade
        {
            get { return allowOneWayTrade; }
            set { allowOneWayTrade = value; notifyPropertyChanged("AllowOneWayTrade"); }
        }
        private string lastClose;

        public string LastClose
        {
            get { return lastClose; }
            set { lastClose = value; notifyPropertyChanged("LastClose"); }
        }
        /// <summary>
        /// The four colour properties start as the text "Red"; they are strings, not Color values,
        /// so any name assigned is stored unchecked.
        /// </summary>
        private string colorClose = "Red";

        public string ColorClose
        {
            get { return colorClose; }
            set { colorClose = value; notifyPropertyChanged("ColorClose"); }
        }
        private string colorProfit = "Red";

        public string ColorProfit
        {
            get { return colorProfit; }
            set { colorProfit = value; notifyPropertyChanged("ColorProfit"); }
        }
        private string colorPoint = "Red";

        public string ColorPoint
        {
            get { return colorPoint; }
            set { colorPoint = value; notifyPropertyChanged("ColorPoint"); }
        }
        private string colorNet = "Red";

        public string ColorNet
        {
            get { return colorNet; }
            set { colorNet = value; notifyPropertyChanged("ColorNet"); }
        }
        /// <summary>
        /// NowPrice and UpdateTime have separate setters, so setting a new price and then a new
        /// time raises two PropertyChanged events, one for each name.
        /// </summary>
        private string nowPrice;

        public string NowPrice
        {
            get { return nowPrice; }
            set { nowPrice = value; notifyPropertyChanged("NowPrice"); }
        }
        private string updateTime;

        public string UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; notifyPropertyChanged("UpdateTime"); }
        }
        private string entrustType;

        public string EntrustType
        {
            get { return entrustType; }
            set { entrustType = value; notifyPropertyChanged("EntrustType"); }
        }
        private string distance;

        public string Distance
        {
            get { return distance; }
            set { distance = value; notifyPropertyChanged("Distance"); }
        }
        private string leverage;

        public string Leverage
        {
            get { return leverage; }
            set { leverage = value; notifyPropertyChanged("Leverage"); }
        }
        private string lossPoint;//止损点

        public string LossPoint
        {
            get { return lossPoint; }
            set { lossPoint = value; notifyPropertyChanged("LossPoint"); }
        }
        private string profitPoint;//止盈点

        public string ProfitPoint
        {
            get { return profitPoint; }
            set { profitPoint = value; notifyPropertyChanged("ProfitPoint"); }
        }

        /// <summary>
        /// Like OrderID, IdPidTypeId is stored without raising PropertyChanged, so bindings are not
        /// told when it changes.
        /// </summary>
        private string idPidTypeId;

        public string IdPidTypeId
        {
            get { return idPidTypeId; }
            set { idPidTypeId = value; }
        }

        /// <summary>
        /// Arrow starts as an empty string rather than null, so string operations on it before the
        /// first update do not meet a null.
        /// </summary>
        private string arrow = "";

        public string Arrow
        {
            get { return arrow; }
            set { arrow = value; notifyPropertyChanged("Arrow"); }
        }

        /// <summary>
        /// IsSell is text that defaults to "True" with a capital T; a case-sensitive compare treats
        /// "true" and "True" as different values.
        /// </summary>
        private string isSell = "True";

        public string IsSell
        {
            get { return isSell; }
            set { isSell = value; notifyPropertyChanged("IsSell"); }
        }

        #endregion

        /// <summary>
        /// Handlers run synchronously on the setter's thread before the setter returns, so a slow
        /// handler slows every assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code outside the class can raise the event for any name without setting a
        /// value. The null check skips the call when nothing is subscribed, because invoking a null
        /// event would throw NullReferenceException.
        /// </summary>
        public void notifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Each call builds a new PropertyChangedEventArgs that carries only the name
                // passed in.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

    
}
