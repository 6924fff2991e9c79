/*
 * Restart of the program for the data layer (UnitOfWork.SetCloudConfig); the program itself uses
 * Core.Utilities.AppExitFactory.
 */
using System;
using System.Windows.Forms;

namespace DataAccess.Utilities
{
    internal static class AppExitFactory
    {
        /// <summary>
        /// Starts a new instance; with force the current process ends at once, else the message
        /// loops are closed.
        /// </summary>
        public static void ApplicationRestart(bool force)
        {
            Application.Restart();
            if (force)
                Environment.Exit(0);
        }
    }
}
