/*
 * Carries one account report as public string fields, with no properties and no change events, so
 * nothing is announced when a field changes; amounts such as AccountMoney and NetAccount are text,
 * not numbers, and must be parsed before any arithmetic.
 */
namespace TALDETOR.DataModels
{
    public class ReportAccuont
    {
        public string Account;
        public string AccountMoney;
        public string OpenTime;
        public string Name;
        public string AccountType;
        public string LastLoginTime;
        public string AccountBeginMoney;
        public string IntoMoney;
        public string OutMoney;
        public string GiveMoney;
        public string ProfitAndLossMoney;
        public string DepositMoney;
        public string InterestMoney;
        public string BonusMoney;
        public string NetAccount;
        public string ProfitAndLoss;
        public string Deposit;
        public string Interest;
        public string NetProfit;
        public string OccupyFunds;
        public string AvailableOccupyFunds;
        public string LossWarnRate;
    }
}
