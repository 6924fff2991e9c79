/*
 * Starts the Windows Forms app only when no other instance holds the product-named mutex. It wires
 * unhandled-exception handlers and logs a start banner and entries before and after the main form
 * runs.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using EvdaNo;

#endregion

namespace Launcher
{
    internal static class ProgramEntry
    {
        private static Mutex _mutex;

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        private static void Main(string[] Args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool noDuplicates;
            // The mutex is requested as initially owned; noDuplicates is false when another
            // process already holds the name, and Main then returns without showing anything. The
            // static field keeps it referenced for the whole run.
            _mutex = new Mutex(true, Application.ProductName, out noDuplicates);
            if (noDuplicates)
            {
                // Must be set before any form is created; CatchException sends UI-thread
                // exceptions to ThreadException instead of ending the process.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += FormMain.Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += FormMain.CurrentDomain_UnhandledException;


                LogFactory.WriteStart();
                LogFactory.SetMethod("Main");
                LogFactory.WriteInfo("Inicializando");
                Application.Run(new FormMain(Args));
                // The label is shared static state that may change while the form runs, so it is
                // reset before the closing entry.
                LogFactory.SetMethod("Main");
                LogFactory.WriteInfo("Aplicación finalizada");
            }
        }
    }
}
