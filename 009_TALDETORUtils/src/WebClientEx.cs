/*
 * WebClient whose GetWebRequest override applies TimeOut, in milliseconds and 5000 unless changed,
 * to every request it creates; changing TimeOut affects only requests made afterwards.
 */
using System;
using System.Net;

namespace TALDETOR.Utils
{
    public class WebClientEx : WebClient
    {
        private int timeOut = 5000;

        public int TimeOut
        {
            get { return timeOut; }
            set
            {
                timeOut = value;
            }
        }
        protected override WebRequest GetWebRequest(Uri address)
        {

            var result= base.GetWebRequest(address);
            result.Timeout = timeOut;
            return result;

        }
    }
}
