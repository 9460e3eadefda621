/*
 * Holds one price bar as plain doubles for open, high, low, close, volume, amount and previous
 * close, plus a code string. Clone returns a separate object, so a caller can change the copy
 * without affecting the original. The Serializable attribute lets binary serialization store bars.
 */
using System;

namespace TALDETOR.DataModels
{
    [Serializable]
    public class StockModel
    {
        /// <summary>
        /// OpenTime as a double and OpenTimeDT as a DateTime are stored separately; setting one
        /// leaves the other unchanged, so each has to be set on its own.
        /// </summary>
        double openTime;

        public double OpenTime
        {
            get { return openTime; }
            set { openTime = value; }
        }
        DateTime openTimeDT;

        public DateTime OpenTimeDT
        {
            get { return openTimeDT; }
            set { openTimeDT = value; }
        }
        double low;

        public double Low
        {
            get { return low; }
            set { low = value; }
        }
        double open;

        public double Open
        {
            get { return open; }
            set { open = value; }
        }
        double close;

        public double Close
        {
            get { return close; }
            set { close = value; }
        }
        double high;

        public double High
        {
            get { return high; }
            set { high = value; }
        }
        string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        double volume;

        public double Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        double amount;

        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        double lastClose;

        public double LastClose
        {
            get { return lastClose; }
            set { lastClose = value; }
        }

        /// <summary>
        /// Builds a new StockModel and copies fields one by one; every copied member is a value
        /// type or an immutable string, so later changes to either object do not affect the other.
        /// </summary>
        public StockModel Clone()
        {
            StockModel model = new StockModel();
            model.OpenTimeDT = OpenTimeDT;
            model.OpenTime = OpenTime;
            model.Open = Open;
            model.High = High;
            model.Low = Low;
            model.Close = Close;
            model.Volume = Volume;
            model.Amount = Amount;
            model.LastClose = LastClose;
            model.Code = Code;
            return model;
        }
    }
}
