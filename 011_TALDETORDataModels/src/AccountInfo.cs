/*
 * Holds one saved login entry as plain get/set properties with no validation and no change events;
 * the last login time is kept as a string and the account type as an int.
 */
namespace TALDETOR.DataModels
{
    public class AccountInfo
    {
        private string account;

        public string Account
        {
            get { return account; }
            set { account = value; }
        }
        private string pwd;

        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; }
        }
        private string lastLoginTime;

        public string LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }
        private int accountType;

        public int AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }
    }
}
