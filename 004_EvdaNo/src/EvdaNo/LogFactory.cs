/*
 * Appends timestamped lines to log.log in the application's startup folder and echoes them to the
 * console. A single static label set by SetMethod is shared by all callers and is stamped into
 * every later line until changed, so callers set it before writing. File and console failures
 * inside the write methods are swallowed. The two handler methods turn unhandled UI-thread and
 * app-domain exceptions into error entries.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Console = System.Console;

namespace EvdaNo
{
    public static class LogFactory
    {
        private static string method = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMethod(string method)
        {
            // Because of Trim, a null argument throws here; surrounding blanks are dropped from
            // the label.
            LogFactory.method = method.Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteStart()
        {
            try
            {
                var st = "";
                st += "------------------------------------------------------------" + Environment.NewLine;
                st += "Iniciado " + Application.ProductName + " " + Application.ProductVersion + " " + Environment.NewLine;
                st += "------------------------------------------------------------" + Environment.NewLine;
                // The banner with product name and version marks where each run starts in the
                // shared file.
                File.AppendAllText(GetLogPath(), st);
                Console.WriteLine(st);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteInfo(string msg)
        {
            Write("INFO", msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteError(string msg)
        {
            Write("ERROR", msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(string typ, string msg)
        {
            try
            {
                // Format is short date, long time, type in brackets, then the current label, as in
                // "<date> <time> [INFO] Main - Inicializando"; date and time come from two
                // separate DateTime.Now reads.
                var str = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() +
                          " [" + typ + "] " + method + " - " + msg;
                File.AppendAllText(GetLogPath(), str + Environment.NewLine);
                Console.WriteLine(str);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLogPath()
        {
            // A fixed name next to the executable; each write opens, appends to and closes it.
            return Application.StartupPath + "\\" + "log.log";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            WriteError("Error en el flujo principal. Si el error persiste, informe al canal técnico para recibir soporte.\n" + e.Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = (Exception) e.ExceptionObject;
            WriteError("Error grave en hilo principal\n" + exception);
        }
    }
}
