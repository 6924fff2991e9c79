/*
 * Starts the desktop application: registers the component license, sets up Windows Forms, global
 * exception handlers, logging, culture and the splash screen, and checks directory permissions. It
 * then reads command-line switches into static flags used by the database and login code. An
 * update check can end startup; otherwise the main form runs until closed.
 */
using Core.Controls;
using Core.Forms;
using Core.Login;
using Core.Update;
using Core.Utilities;
using DataAccess.DAL;
using Syncfusion.Licensing;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Startup;

namespace Startup
{
    internal static class Program
    {
        private static LogFactory log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Main(string[] args)
        {
            SyncfusionLicenseProvider.RegisterLicense(Text.CryptoHelper.DecodeResourceString(0xDEA));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This must run before any form is created, the splash screen included, or Windows
            // Forms throws. CatchException routes UI-thread exceptions to the ThreadException
            // handler wired below.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += ExceptionForm.Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += ExceptionForm.CurrentDomain_UnhandledException;
            Program.log = new LogFactory(Text.CryptoHelper.DecodeResourceString(0xE9E));
            Program.log.Info(Text.CryptoHelper.DecodeResourceString(0xEBA));
            StyleFactory.SetCultureInfo();
            FormFactory.ShowSplashScreen();
            DirectoryFactory.CheckApplicationDirPermissions();
            if (args != null)
            {
                foreach (string text in args)
                {
                    // Switches match after lowercasing and trimming, so case and surrounding
                    // spaces don't matter.
                    if (text.ToLower().Trim() == Text.CryptoHelper.DecodeResourceString(0xEE0))
                    {
                        UnitOfWork.IsDbUpdate = true;
                        Program.log.Info(Text.CryptoHelper.DecodeResourceString(0xEF6));
                    }
                    if (text.ToLower().Trim() == Text.CryptoHelper.DecodeResourceString(0xF1C))
                    {
                        // The value is read from all arguments joined by a separator: it is the
                        // text between a start marker and the next separator, not this argument
                        // alone.
                        Core.Login.Login.AutoLoginUser = StringFactory.GetTextBetween(Text.CryptoHelper.DecodeResourceString(0xF2A), Text.CryptoHelper.DecodeResourceString(0xF3A), string.Join(Text.CryptoHelper.DecodeResourceString(0xF3A), args));
                    }
                    if (text.ToLower().Trim() == Text.CryptoHelper.DecodeResourceString(0xF40))
                    {
                        Core.Login.Login.AutoLoginPass = StringFactory.GetTextBetween(Text.CryptoHelper.DecodeResourceString(0xF4E), Text.CryptoHelper.DecodeResourceString(0xF3A), string.Join(Text.CryptoHelper.DecodeResourceString(0xF3A), args));
                    }
                }
            }
            // When the update check returns true, Main returns without showing the main form.
            if (UpdateFactory.ShowUpdate(true, true, false))
            {
                return;
            }
            Application.Run(new PrimeOffertenRechnungen.FormMain());
            // This runs only after the main form has closed.
            Program.log = new LogFactory(Text.CryptoHelper.DecodeResourceString(0xE9E));
            Program.log.Info(Text.CryptoHelper.DecodeResourceString(0xF5E));
        }
    }
}
