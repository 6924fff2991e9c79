/*
 * WebClient whose requests give up after the timeout given in milliseconds (Core's copy of the
 * class EvdaNo has too).
 */
using System;
using System.Net;

namespace Core.IO
{
    public class PrimeWebClient : System.Net.WebClient
    {
        public PrimeWebClient(int timeout)
        {
            Timeout = timeout;
        }

        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            if (result != null) result.Timeout = Timeout;
            return result;
        }
    }
}
