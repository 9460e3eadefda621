/*
 * Holds one tradable product and its live quote fields for list and detail views, with every field
 * but the id stored as a string. Each setter assigns its field and then raises PropertyChanged
 * with the property's name through the private OnPropertyChanged, so only the setters can announce
 * changes, and an unchanged value is announced too. Fields start with non-null defaults: "0" for
 * numbers, lowercase "red" for colours and "true" for the buy and sell flags, so a new product can
 * be bound before its first quote is set.
 */
using System.ComponentModel;


namespace TALDETOR.DataModels
{
    public class ProductInfo:INotifyPropertyChanged
    {
        /// <summary>
        /// ProductId is the only int here.
        /// </summary>
        private int productId = 0;
        
        public int ProductId
        {
            get { return productId; }
            set { productId = value; OnPropertyChanged("ProductId"); }
        }

        private string contractNumber = "";
        public string ContractNumber
        {
            get { return contractNumber; }
            set { contractNumber = value; OnPropertyChanged("ContractNumber"); }
        }

        private string productName = "";
        public string ProductName
        {
            get { return productName; }
            set { productName = value; OnPropertyChanged("ProductName"); }
        }


        private string productCode = "";
        public string ProductCode
        {
            get { return productCode; }
            set { productCode = value; OnPropertyChanged("ProductCode"); }
        }

        /// <summary>
        /// IsBuy and IsSell default to lowercase "true", whereas OrderInfo.IsSell defaults to
        /// "True"; a case-sensitive string compare treats the two as different.
        /// </summary>
        private string isBuy = "true";
        public string IsBuy
        {
            get { return isBuy; }
            set { isBuy = value; OnPropertyChanged("IsBuy"); }
        }

        private string isSell = "true";
        public string IsSell
        {
            get { return isSell; }
            set { isSell = value; OnPropertyChanged("IsSell"); }
        }
        

        private string high = "0";
        public string High
        {
            get { return high; }
            set { high = value; OnPropertyChanged("High"); }
        }

        private string low = "0";
        public string Low
        {
            get { return low; }
            set { low = value; OnPropertyChanged("Low"); }
        }

        private string fixedly = "0";
        public string Fixedly
        {
            get { return fixedly; }
            set { fixedly = value; OnPropertyChanged("Fixedly"); }
        }

        /// <summary>
        /// Sell and Buy are set by separate setters, so a quote change that sets both raises two
        /// events, and a handler that runs between them sees one new price and one old price.
        /// </summary>
        private string sell = "0";
        public string Sell
        {
            get { return sell; }
            set { sell = value; OnPropertyChanged("Sell"); }
        }

        private string buy = "0";
        public string Buy
        {
            get { return buy; }
            set { buy = value; OnPropertyChanged("Buy"); }
        }

        private string change = "0";
        public string Change
        {
            get { return change; }
            set { change = value; OnPropertyChanged("Change"); }
        }

        private string netProfit = "0";
        public string NetProfit
        {
            get { return netProfit; }
            set { netProfit = value; OnPropertyChanged("NetProfit"); }
        }

        private string changeRate = "0";
        public string ChangeRate
        {
            get { return changeRate; }
            set { changeRate = value; OnPropertyChanged("ChangeRate"); }
        }

        /// <summary>
        /// ColorTrade and Color are independent colour-name strings, both defaulting to "red".
        /// </summary>
        private string colorTrade = "red";
        public string ColorTrade
        {
            get { return colorTrade; }
            set { colorTrade = value; OnPropertyChanged("ColorTrade"); }
        }

        private string color = "red";
        public string Color
        {
            get { return color; }
            set { color = value; OnPropertyChanged("Color"); }
        }

        /// <summary>
        /// BuyInt, BuyFloat, SellInt and SellFloat are independent strings; nothing here derives
        /// them from Buy or Sell, so setting Buy leaves them unchanged.
        /// </summary>
        private string buyInt = "0";
        public string BuyInt
        {
            get { return buyInt; }
            set { buyInt = value; OnPropertyChanged("BuyInt"); }
        }

        private string buyFloat = "0";
        public string BuyFloat
        {
            get { return buyFloat; }
            set { buyFloat = value; OnPropertyChanged("BuyFloat"); }
        }

        private string sellInt = "0";
        public string SellInt
        {
            get { return sellInt; }
            set { sellInt = value; OnPropertyChanged("SellInt"); }
        }

        private string sellFloat = "0";
        public string SellFloat
        {
            get { return sellFloat; }
            set { sellFloat = value; OnPropertyChanged("SellFloat"); }
        }

        private string profitSize="0";

        public string ProfitSize
        {
            get { return profitSize; }
            set { profitSize = value; OnPropertyChanged("ProfitSize"); }
        }
        private string lossSize = "0";

        public string LossSize
        {
            get { return lossSize; }
            set { lossSize = value; OnPropertyChanged("LossSize"); }
        }
        private string date = "";

        public string Date
        {
            get { return date; }
            set { date = value; OnPropertyChanged("Date"); }
        }

        /// <summary>
        /// Scale defaults to the string "2", while UserInfo.Scale is an int that defaults to 2;
        /// nothing here keeps the two in step.
        /// </summary>
        private string scale = "2";

        public string Scale
        {
            get { return scale; }
            set { scale = value; OnPropertyChanged("Scale"); }
        }

        private string entrustSize = "0";

        public string EntrustSize
        {
            get { return entrustSize; }
            set { entrustSize = value; OnPropertyChanged("EntrustSize"); }
        }

        /// <summary>
        /// Arrow starts as the up-triangle character rather than empty, so a new product shows an
        /// up arrow until a value is set.
        /// </summary>
        private string arrow = "▲";
        public string Arrow
        {
            get { return arrow; }
            set { arrow = value; OnPropertyChanged("Arrow"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips raising when nothing is subscribed, which avoids a
        /// NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
