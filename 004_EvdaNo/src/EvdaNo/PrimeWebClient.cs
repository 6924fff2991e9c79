/*
 * Extends WebClient so that every request it creates carries a configurable timeout in
 * milliseconds. It also adds a download helper that reports progress to a BackgroundWorker, scaled
 * into a caller-chosen band.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;

namespace EvdaNo
{
    public class PrimeWebClient : WebClient
    {
        private int _min;

        private int _max;

        private BackgroundWorker _backgroundWorker;

        // Timeout in milliSeconds
        private int _timeout;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrimeWebClient()
        {
            // The default timeout is 4000 ms.
            Timeout = 4000;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrimeWebClient(int timeout)
        {
            Timeout = timeout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadFileProgress(string from, string to, BackgroundWorker backgroundWorker, int min, int max)
        {
            _min = min;
            _max = max;
            _backgroundWorker = backgroundWorker;
            DownloadProgressChanged += ProgressChanged;
            DownloadFile(from, to);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Maps 0–100 % onto min..min+max, so max is a span, not an end. With min 20 and max
            // 50, 50 % reports 20 + 2500/100 = 45 and 100 % reports 70. Multiplying before
            // dividing keeps integer precision.
            _backgroundWorker.ReportProgress(_min + e.ProgressPercentage * _max / 100);
        }

        public int Timeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _timeout;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _timeout = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            // Applied to each request as it is built, so changing Timeout affects later requests.
            if (result != null) result.Timeout = Timeout;
            return result;
        }
    }
}
