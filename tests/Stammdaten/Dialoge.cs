// Drives the modal windows of the list, edit, import and statistics jobs in tests. A Windows Forms
// timer ticks inside the dialog loop that ShowDialog runs on the test thread, so it can act on the
// dialog the code under test has just opened: fill and press its buttons, choose a file in the
// file dialog, answer message boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Fields;
using Core.Forms;
using DataAccess.DAL;
using PrimeOffertenRechnungen;
using ListControl = Core.Controls.ListControl;

namespace Tests.Stammdaten
{
    public static class Dialoge
    {
        /// <summary>
        /// Runs the action once on the first visible open form of type T, as soon as one is open.
        /// </summary>
        public static void Bei<T>(Action<T> aktion) where T : Form
        {
            Bei(f => f is T, f => aktion((T)f));
        }

        public static void Bei(Func<Form, bool> welche, Action<Form> aktion)
        {
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && welche(f));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                aktion(form);
            };
            timer.Start();
        }

        /// <summary>
        /// The file dialog the code opens next (Mono's own form): the file name is typed and the
        /// Open/Save button pressed.
        /// </summary>
        public static void DateiWaehlen(string pfad)
        {
            Bei(f => f.GetType().FullName.StartsWith("System.Windows.Forms.") && f.AcceptButton != null, f =>
            {
                var name = Alle(f).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = pfad;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        /// <summary>
        /// Presses the button held in the form's field of that name, as a click does.
        /// </summary>
        public static void Knopf(Form form, string name)
        {
            Feld<Button>(form, name).PerformClick();
        }

        /// <summary>
        /// Calls a handler of the form (a button's click handler or a method without parameters), as a click does.
        /// </summary>
        public static void Klick(object form, string handler)
        {
            var m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(form, m.GetParameters().Length == 0 ? null : new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The main window with what its Load gives the three lists: their fields, the period
        /// combos (30, 60 or all days, all chosen), the lists' data.
        /// </summary>
        public static FormMain Hauptfenster()
        {
            var f = new FormMain();
            Feld<ListControl>(f, "lstControlOffers").LoadFields(FieldFactory.GetFieldList(FieldFactory.FieldList.Offerte), false);
            Feld<ListControl>(f, "lstControlRechnungen").LoadFields(FieldFactory.GetFieldList(FieldFactory.FieldList.Rechnung), false);
            foreach (var name in new[] { "cbRechnungZeitraum", "cbOffertenZeitraum", "cbDocsZeitraum" })
            {
                var cb = Feld<ComboBox>(f, name);
                cb.BindingContext = new BindingContext();
                cb.DataSource = new[] { "30", "60", "all" }.Select(v => new PrimeData { Name = v, Value = v }).ToArray();
                cb.DisplayMember = "Name";
                cb.ValueMember = "Value";
                cb.SelectedValue = "all";
            }
            typeof(FormMain).GetField("init", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, true);
            Klick(f, "InitDataList");
            return f;
        }

        public static T Feld<T>(object objekt, string name)
        {
            return (T)objekt.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objekt);
        }

        public static Control Eingabe(Control parent, string name)
        {
            return Alle(parent).First(c => c.Name == name);
        }

        public static IEnumerable<Control> Alle(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var k in Alle(c)) yield return k;
            }
        }

        /// <summary>
        /// Newest file of that name below the folder, written since the given time.
        /// </summary>
        public static string NeusteDatei(string ordner, string name, DateTime seit)
        {
            return Directory.GetFiles(ordner, name, SearchOption.AllDirectories)
                .Where(f => File.GetLastWriteTime(f) >= seit.AddSeconds(-1))
                .OrderByDescending(File.GetLastWriteTime).FirstOrDefault();
        }
    }

    /// <summary>
    /// While it lives, every message box (PrimeMsgBox) is answered and its text kept, and an
    /// ExceptionForm is closed and kept as "Fehler: ..." so that a test fails instead of waiting.
    /// </summary>
    public sealed class Meldungen : IDisposable
    {
        public readonly List<string> Texte = new List<string>();
        private readonly Timer _timer = new Timer { Interval = 150 };

        public Meldungen(DialogResult antwort)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f is PrimeMsgBox)
                    {
                        Texte.Add(Text(f));
                        f.DialogResult = antwort;
                    }
                    else if (f is ExceptionForm)
                    {
                        Texte.Add("Fehler: " + Text(f));
                        f.Close();
                    }
                }
            };
            _timer.Start();
        }

        private static string Text(Form f)
        {
            var text = string.Join(" ", Dialoge.Alle(f).Where(c => c.Visible && !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t)));
            return text.Replace(Environment.NewLine, " ").Replace("\n", " ").Trim();
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
