// Answers the modal windows an invoice job opens while a test runs it, as a user would: a message
// box gets "Ja"/"OK", an invoice opened as a dialog (RechnungenForm) is saved and closed with
// "Speichern" (with Abbrechen set, its "Abbrechen" is pressed), an error window is noted and
// closed. A Windows Forms timer does it from inside the modal loops.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Core.Forms;
using Domain.Forms;

namespace Tests.Rechnungen
{
    public sealed class Dialoge : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 200 };
        public readonly List<string> Meldungen = new List<string>();
        public readonly List<string> Fehler = new List<string>();
        public int RechnungenGespeichert;
        public bool Abbrechen;

        public Dialoge()
        {
            _timer.Tick += (s, e) => Beantworten();
            _timer.Start();
        }

        private void Beantworten()
        {
            _timer.Stop();
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is PrimeMsgBox)
                {
                    Meldungen.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    form.DialogResult = DialogResult.Yes;
                }
                else if (form is ExceptionForm)
                {
                    Fehler.Add(string.Join(" ", Alle(form).OfType<TextBoxBase>().Select(c => c.Text)));
                    form.DialogResult = DialogResult.Cancel;
                }
                else if (form is RechnungenForm && form.Modal && form.Visible)
                {
                    if (Abbrechen)
                        Stammdaten.Dialoge.Knopf(form, "buttonCancel");
                    else
                    {
                        RechnungenGespeichert++;
                        Stammdaten.Dialoge.Klick(form, "buttonSaveExit_Click");
                    }
                }
            }
            _timer.Start();
        }

        private static IEnumerable<Control> Alle(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Alle(k)));
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
