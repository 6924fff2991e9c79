// The stand-in mail program (stubs/MailProgramm, built beside the tests) as the user's mail program
// for the tests that hand a draft to MailFactory.SendMailPopup:
//   using (var mail = new MailProgramm()) { ...; var entwurf = mail.WarteAufEntwurf(); }
// registers it as the mailto open command in the (shared) Mono registry and puts the old value
// back at the end. WarteAufEntwurf returns the folder of the draft recorded since then.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;

namespace Tests
{
    public sealed class MailProgramm : IDisposable
    {
        private const string Pfad = @"Software\Classes\mailto\shell\open\command";
        public static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailProgramm.exe");
        public static readonly string Entwuerfe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Entwuerfe");

        private readonly object _alt;
        private readonly string[] _vorher;

        public MailProgramm()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pfad))
            {
                _alt = key.GetValue("");
                key.SetValue("", "\"" + Exe + "\" \"%1\"");
            }
            _vorher = Directory.Exists(Entwuerfe) ? Directory.GetDirectories(Entwuerfe) : new string[0];
        }

        public string WarteAufEntwurf(int sekunden = 30)
        {
            for (int i = 0; i < sekunden * 10; i++)
            {
                var neu = Directory.Exists(Entwuerfe) ? Directory.GetDirectories(Entwuerfe).Except(_vorher).FirstOrDefault() : null;
                if (neu != null && File.Exists(Path.Combine(neu, "Entwurf.txt"))) return neu;
                Thread.Sleep(100);
            }
            throw new TimeoutException("Kein Entwurf in " + Entwuerfe);
        }

        public void Dispose()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pfad))
            {
                if (_alt == null) key.DeleteValue("", false);
                else key.SetValue("", _alt);
            }
        }
    }
}
