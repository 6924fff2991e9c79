/*
 * Reports whether code runs inside the designer: true with no entry assembly, in design-time
 * license mode, or when the process name matches.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace Core.Controls
{
    public static class DesignHelper
    {
        public static bool IsInDesignMode
        {
            get
            {
                if (Assembly.GetEntryAssembly() == null)
                    return true;

                var dModus = (LicenseManager.UsageMode == LicenseUsageMode.Designtime);
                if (dModus)
                {
                    return true;
                }
                // The process object is disposed as soon as its name has been read.
                using (var process = Process.GetCurrentProcess())
                {
                    return process.ProcessName.ToLowerInvariant().Contains("devenv");
                }
            }
        }
    }
}
