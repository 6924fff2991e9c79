/*
 * Translates the program's German texts into the user's or a document's language. The key of a
 * translation is the German text itself (or a name such as "OfferteEinleitungsText"); each
 * SprachText row holds the texts of one key for DE, FR, IT and EN. The program brings its texts as
 * the CSV resource SprachTexte (columns Key, TextDE, TextFR, TextIT, TextEN). Until Load runs,
 * the texts come straight from that resource. Load, called by the main window right after the
 * login, writes the resource rows into the SprachTexte table (new keys are added, changed texts
 * updated, rows that exist only in the table are kept), reads the table back and sets the user's
 * language. Load also hands its unit of work to SettingsFactory, which needs one before the first
 * setting is read (the main window reads settings right after Load).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Login;
using Core.Settings;
using DataAccess.DAL;
using DataAccess.Models;

namespace Core.Utilities
{
    public class SprachFactory
    {
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);

        private static IUnitOfWork _unitOfWork;
        private static Dictionary<string, SprachText> _texte;

        /// <summary>
        /// Language of the user interface: "DE" until Load sets the logged-in user's language.
        /// </summary>
        public static string Sprache { get; private set; } = "DE";

        public static void Load()
        {
            Sprache = LoginFactory.GetSprache();

            if (_unitOfWork == null)
            {
                _unitOfWork = new UnitOfWork();
            }
            SettingsFactory.SetUnitOfWork(_unitOfWork);

            var set = _unitOfWork.Context.Set<SprachText>();
            var tabelle = set.ToList();
            foreach (var text in _getResourceTexte())
            {
                var row = tabelle.FirstOrDefault(o => o.Key == text.Key);
                if (row == null)
                {
                    set.Add(text);
                    tabelle.Add(text);
                }
                else if (row.TextDE != text.TextDE || row.TextFR != text.TextFR || row.TextIT != text.TextIT || row.TextEN != text.TextEN)
                {
                    row.TextDE = text.TextDE;
                    row.TextFR = text.TextFR;
                    row.TextIT = text.TextIT;
                    row.TextEN = text.TextEN;
                }
            }
            _unitOfWork.Save();

            _texte = _toDictionary(tabelle);
            _log.Info("SprachTexte geladen: " + _texte.Count + ", Sprache " + Sprache);
        }

        public static string Get(string text)
        {
            return Get(text, Sprache);
        }

        public static string G(string text)
        {
            return Get(text);
        }

        /// <summary>
        /// The translation of text into sprache; without one the text itself.
        /// </summary>
        public static string Get(string text, string sprache)
        {
            var uebersetzung = GetNoDefault(text, sprache);
            return uebersetzung == "" ? text : uebersetzung;
        }

        /// <summary>
        /// The translation of key into sprache; without one "".
        /// </summary>
        public static string GetNoDefault(string key, string sprache)
        {
            if (string.IsNullOrEmpty(key)) return "";
            if (!_getTexte().TryGetValue(key, out var row)) return "";

            string text;
            switch ((sprache ?? "").Trim().ToUpper())
            {
                case "DE": text = row.TextDE; break;
                case "FR": text = row.TextFR; break;
                case "IT": text = row.TextIT; break;
                case "EN": text = row.TextEN; break;
                default: text = null; break;
            }
            return string.IsNullOrWhiteSpace(text) ? "" : text;
        }

        /// <summary>
        /// Translates the Text of every control and of the controls inside it. Text boxes and lists
        /// are left alone, their text is the user's data.
        /// </summary>
        public static void SetControlText(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (!(control is TextBoxBase) && !(control is System.Windows.Forms.ListControl))
                {
                    var text = Get(control.Text);
                    if (text != control.Text) control.Text = text;
                }
                SetControlText(control.Controls);
            }
        }

        public static void SetMenuText(MenuStrip menu)
        {
            _setMenuItemText(menu.Items);
        }

        private static void _setMenuItemText(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                var text = Get(item.Text);
                if (text != item.Text) item.Text = text;
                if (item is ToolStripDropDownItem dropdown)
                {
                    _setMenuItemText(dropdown.DropDownItems);
                }
            }
        }

        private static Dictionary<string, SprachText> _getTexte()
        {
            if (_texte == null)
            {
                _texte = _toDictionary(_getResourceTexte());
            }
            return _texte;
        }

        /// <summary>
        /// The rows of the CSV resource SprachTexte, read through SprachTexteMap.
        /// </summary>
        private static List<SprachText> _getResourceTexte()
        {
            var csv = new CsvFactory(",", true);
            try
            {
                csv.InitRead(null, null, Properties.Resources.SprachTexte);
                return csv.ReadAll<SprachText>().Where(o => !string.IsNullOrEmpty(o.Key)).ToList();
            }
            finally
            {
                csv.Dispose();
            }
        }

        private static Dictionary<string, SprachText> _toDictionary(IEnumerable<SprachText> texte)
        {
            var dic = new Dictionary<string, SprachText>();
            foreach (var text in texte)
            {
                if (!dic.ContainsKey(text.Key)) dic.Add(text.Key, text);
            }
            return dic;
        }
    }
}
