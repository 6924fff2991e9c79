/*
 * Ends or restarts the program. Both first close the message loops and windows (Application.Exit,
 * which runs the forms' closing handlers); with force the process then ends at once, so no later
 * code of the caller runs. IsExit tells the start and timer code that an end was asked for.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class AppExitFactory
    {
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);
        private static bool _isExit = false;

        public static bool IsExit()
        {
            return _isExit;
        }

        public static void ApplicationExit(bool force)
        {
            _isExit = true;
            _log.Info("ApplicationExit");
            Application.Exit();
            if (force)
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Starts a new instance with the same arguments, then ends this one.
        /// </summary>
        public static void ApplicationRestart(bool force)
        {
            _isExit = true;
            _log.Info("ApplicationRestart");
            Application.Restart();
            if (force)
            {
                Environment.Exit(0);
            }
        }
    }
}
