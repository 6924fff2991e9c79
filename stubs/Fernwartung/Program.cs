// Stand-in for the remote-maintenance program that SupportForm's "Fernwartung öffnen" downloads
// to the temp folder as Fernwartung.exe and starts. The web-service stand-in serves it
// (.ci/services builds it into its data folder); started, it shows a window saying it runs.
using System;
using System.Windows.Forms;

namespace Fernwartung
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var form = new Form { Text = "Fernwartung", Width = 420, Height = 160 };
            form.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "Die Fernwartung ist bereit (Stand-in).", TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            Application.Run(form);
        }
    }
}
