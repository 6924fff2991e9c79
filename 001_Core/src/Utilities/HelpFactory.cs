/*
 * Adds help to Windows Forms screens: a tooltip whose text goes through SprachFactory.Get and
 * SettingsFactory.Strnl, and a small support icon placed next to a label, combo box or decimal
 * text box that carries such a tooltip. The icon is only created and returned, so the caller must
 * add it to the parent's Controls. The remaining methods open the info, licence and support
 * dialogs modally, or pass the URLs for the website, the manual and the release notes from the
 * SuperAdmin settings to FileStart.Start.
 */
using Core.Controls;
using Core.IO;
using Core.License;
using Core.Settings;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class HelpFactory
    {
        public static void AddToolTip(Control control, string text)
        {
            // Each call creates a separate ToolTip instance for the control.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(control, SettingsFactory.Strnl(SprachFactory.Get(text, "")));
            control.Disposed += (s, e) => toolTip1.Dispose();
        }

        public static Control AddHelpBox(Label label, string text)
        {
            // Puts the icon 5 pixels to the right of the label, with its bottom roughly level with
            // the label's bottom. Example: Top 20 and Height 13 give a top of 18.
            var top = label.Top - 15 + label.Height;
            var left = label.Left + label.Width + 5;

            return AddHelpBox(label.Name, top, left, text);
        }

        public static Control AddHelpBox(PrimeMultiColumnComboBox combobox, string text)
        {
            // Places the 16x16 icon just above the box, over its right edge.
            var top = combobox.Top - (16);
            var left = combobox.Left + combobox.Width - (15);

            return AddHelpBox(combobox.Name, top, left, text);
        }

        public static Control AddHelpBox(PrimeDecimalTextBox textbox, string text)
        {
            var top = textbox.Top - (16);
            var left = textbox.Left + textbox.Width - (15);

            return AddHelpBox(textbox.Name, top, left, text);
        }

        public static Control AddHelpBox(string name, int top, int left, string text)
        {
            PictureBox box = new PictureBox();
            // The name is built from the control's name, so every help icon on a form gets a name
            // of its own as long as the control names differ.
            box.Name = "picbox" + name;
            box.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Support, StyleFactory.ImageSize.Small);
            box.Top = top;
            box.Left = left;
            box.Height = 16;
            box.Width = 16;
            box.BackColor = System.Drawing.Color.Transparent;

            AddToolTip(box, text);

            return box;
        }

        public static void ShowInfoForm()
        {
            var frm = new Core.Forms.InfoForm();
            frm.ShowDialog();
            frm.Dispose();
        }

        public static void ShowLizenzForm()
        {
            var frm = new Lizenz();
            frm.ShowDialog();
        }

        public static void ShowSupportForm()
        {
            var frm = new Core.Forms.SupportForm();
            frm.ShowDialog();
            frm.Dispose();
        }

        public static void ShowWebpage()
        {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.Webseite, ""));
        }

        public static bool IsAnleitung()
        {
            // Returns true only when the manual URL is not blank after trimming, so callers can
            // hide the manual entry when no URL is configured.
            if (SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlAnleitung, "").Trim() == "")
            {
                return false;
            }

            return true;
        }

        public static void ShowAnleitung()
        {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlAnleitung, ""));
        }

        public static void ShowReleaseNotes()
        {
            FileStart.Start(SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlReleaseNotes, ""));
        }
    }
}
