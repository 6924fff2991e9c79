/*
 * Builds and runs the error dialog. The constructor logs the exception, styles the controls and
 * fills the message box with a general text. That text is replaced by a plain message for lost
 * database connections, failed loads, low memory or a full disk, and each of these also unticks
 * sending. Two static handlers, with the signatures of the app domain and UI thread exception
 * events, show the dialog in fatal mode and decide whether the application exits. The Infos button
 * switches between a short and a detailed text and resizes the window, and both Next and Exit post
 * the exception when the send box is ticked.
 */
using Core.Controls;
using Core.License;
using Core.Settings;
using Core.Utilities;
using DataAccess.DAL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Core.IO;

namespace Core.Forms
{
    public partial class ExceptionForm : Form
    {
        private static readonly IUnitOfWork _unitOfWork = new UnitOfWork();
        private static readonly LogFactory _log = new LogFactory(MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly string _text;
        private readonly Exception _exception;
        /// <summary>
        /// Short-view text as set by the constructor, including any plain message.
        /// </summary>
        private readonly string _shortText;
        /// <summary>
        /// False shows the short message; buttonInfos_Click flips it, and _setErrorText reads it to
        /// decide whether inner messages and the stack trace are added.
        /// </summary>
        private bool _moreInfo;

        /// <summary>
        /// Size for the short view. The 100 defaults are replaced in the constructor by the form's
        /// initial size, so switching back restores the original window.
        /// </summary>
        private readonly int _width1 = 100;
        private readonly int _height1 = 100;
        /// <summary>
        /// Fixed larger size used while the detailed view with the stack trace is shown.
        /// </summary>
        private readonly int _width2 = 880;
        private readonly int _height2 = 600;

        public ExceptionForm(Exception ex, string text = "", string title = "", bool fatal = false)
        {
            // Logged before any UI work, with the caller's title, which may still be empty here.
            _log.Error(title, ex);

            InitializeComponent();

            StyleFactory.SetWindowColor(this);

            SuspendLayout();

            SprachFactory.SetControlText(Controls);

            StyleFactory.SetControlStyles(Controls);

            pictureBoxException.Image = StyleFactory.GetImage(StyleFactory.ImageTyp.Error, StyleFactory.ImageSize.Big);

            StyleFactory.SetButtonStyles(buttonExit, StyleFactory.ImageTyp.Door, StyleFactory.ImageSize.Small);
            StyleFactory.SetButtonStyles(buttonNext, StyleFactory.ImageTyp.Next, StyleFactory.ImageSize.Small);

            ResumeLayout();

            if (title == "") title = "Unerwarteter Fehler";

            //super admins do not send error data
            if (LicenseFactory.GetInstance().IsSuperAdmin()) checkBoxSend.Checked = false;

            Text = title.Get();
            _text = text.Get();
            _exception = ex;
            // Captured after InitializeComponent and styling, so these hold the initial size that
            // buttonInfos_Click restores.
            _width1 = Width;
            _height1 = Height;

            // _text and _exception must be assigned first because _setErrorText reads them; the
            // special cases below overwrite this general text.
            _setErrorText();

            // A SqlException is looked for anywhere in the inner-exception chain, so it is also
            // found when wrapped, and it takes precedence over the type checks below.
            var sqlEx = GetSqlException(ex);

            if (sqlEx != null)
                HandleSqlException(sqlEx);
            else if (ex.GetType() == typeof(FileLoadException))
            {
                // Exact type comparison, so subclasses of FileLoadException do not take this
                // branch; this and the next two cases untick sending.
                Text = "Fehlerhafte Installation".Get();
                textBoxExceptionMsg.Text = ("Bitte installieren Sie die Software neu," + Environment.NewLine + "es wurden nicht alle benötigten Dateien gefunden.").Get();
                checkBoxSend.Checked = false;
            }
            else if (ex.GetType() == typeof(OutOfMemoryException))
            {
                Text = "Arbeitsspeicher".Get();
                textBoxExceptionMsg.Text = ("Sie haben zu wenig Arbeitsspeicher in diesem Computer," + Environment.NewLine + "ein Neustart des Coumputers kann helfen Speicher freizugeben.").Get();
                checkBoxSend.Checked = false;
            }
            else if (_isDiskFullException(ex))
            {
                // Detected from the HRESULT rather than the type, so any exception carrying a
                // matching code is treated as a full disk.
                Text = "Speicherplatz".Get();
                textBoxExceptionMsg.Text = ("Sie haben keinen freien Speicherplatz mehr," + Environment.NewLine + "die Festplatte in diesem Computer ist voll.").Get();
                checkBoxSend.Checked = false;
            }


            _shortText = textBoxExceptionMsg.Text;

            // Non-fatal mode: Exit is hidden and Next moves into its slot (248 + 98 + 6 = 352,
            // Exit's left edge); Infos follows by the same step (154 + 98 + 6 = 258).
            if (!fatal)
            {
                //add button next
                buttonNext.Left = buttonNext.Left + buttonExit.Width + 6;
                buttonInfos.Left = buttonInfos.Left + buttonNext.Width + 6;
                //exit button invisible
                buttonExit.Visible = false;
                //buttonNext click starts normal work
                buttonNext.DialogResult = DialogResult.OK;
            }
            else
            {
                //after error
                buttonExit.DialogResult = DialogResult.Abort;
                // Fatal mode: Exit closes with Abort, which Application_ThreadException treats as
                // quitting, while Next returns OK and lets the application continue.
                buttonNext.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Checks the exception itself first, then recurses through InnerException; returns the
        /// first SqlException found, or null when the chain has none.
        /// </summary>
        private SqlException GetSqlException(Exception ex)
        {
            var sqlEx = ex as SqlException;
            if (sqlEx != null) return sqlEx;
            if (ex.InnerException != null) return GetSqlException(ex.InnerException);
            return null;
        }

        private void HandleSqlException(SqlException sqlEx)
        {
            var errorCode = sqlEx.Number;
            // Error numbers treated as a lost connection; any other SQL error keeps the general
            // text.
            var networkErrors = new List<int>
            {
                10013, 10054, 10061, 11001, 11004,
                -2, 53, 64, 1236, 4060, 18456, 109, 258, 121
            };
            if (networkErrors.Contains(errorCode))
            {
                Text = "Keine Verbindung zum Server".Get();
                textBoxExceptionMsg.Text = ("Keine Verbindung zum Server." + Environment.NewLine + "Bitte prüfen Sie ob das Internet funktioniert." + Environment.NewLine + "(SqlError " + errorCode + ")").Get();
                checkBoxSend.Checked = false;
            }
            else
                _setErrorText();
        }

        /// <summary>
        /// Sealed so that assigning Text in the constructor cannot reach an override in a derived
        /// class.
        /// </summary>
        public override sealed string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        /// <summary>
        /// Always ends the application in finally, whatever the dialog returns and even if building
        /// or showing it throws.
        /// </summary>
        public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var ex = (Exception)e.ExceptionObject;
                FormFactory.CloseSplashScreen();
                var ef = new ExceptionForm(ex, "", @"Fatal Error", true);
                ef.ShowDialog();
                ef.Dispose();
            }
            finally
            {
                AppExitFactory.ApplicationExit(true);
            }
        }

        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Starts as Abort, so a failure before ShowDialog returns still exits; only OK from
            // Next keeps the application running.
            var dr = DialogResult.Abort;
            try
            {
                FormFactory.CloseSplashScreen();
                using (var ef = new ExceptionForm(e.Exception, "", fatal: true))
                    dr = ef.ShowDialog();
            }
            finally
            {
                //close the application
                if (dr == DialogResult.Abort)
                {
                    AppExitFactory.ApplicationExit(true);
                }
            }
        }

        private bool _isDiskFullException(Exception ex)
        {
            // Only the low 16 bits of the HRESULT are compared, so facility and severity bits are
            // ignored and both codes match under any facility.
            var hr = Marshal.GetHRForException(ex) & 0xFFFF;
            return (hr == 0x27 || hr == 0x70);
        }

        /// <summary>
        /// Rebuilds the whole text on each call, so toggling replaces rather than appends. Detailed
        /// mode adds up to two inner messages, each skipped when it equals the one above, plus the
        /// top exception's stack trace.
        /// </summary>
        private void _setErrorText()
        {
            var text = "";
            var msg = "Leider ist ein unerwarteter Fehler aufgetreten:".Get() + " " + Environment.NewLine;
            if (_text != string.Empty) text = " [" + _text + "]";
            if (_moreInfo)
            {
                textBoxExceptionMsg.Text = msg + _exception.Message + text + Environment.NewLine;
                if (_exception.InnerException != null)
                {
                    if (_exception.InnerException.Message != _exception.Message)
                        textBoxExceptionMsg.Text += _exception.InnerException.Message + Environment.NewLine;
                    if (_exception.InnerException.InnerException != null && _exception.InnerException.InnerException.Message != _exception.InnerException.Message)
                        textBoxExceptionMsg.Text += _exception.InnerException.InnerException.Message + Environment.NewLine;
                }
                textBoxExceptionMsg.Text += _exception.StackTrace + Environment.NewLine;
            }
            else
            {
                textBoxExceptionMsg.Text = msg + _exception.Message + text + Environment.NewLine;
            }

            // The same cleanup is applied to the data sent by _sendErrorData.
            textBoxExceptionMsg.Text = _removeUnusedText(textBoxExceptionMsg.Text);
        }

        // clear the source file paths
        private string _removeUnusedText(string text)
        {
            // Strips a fixed source root from stack traces, both plain and with doubled
            // backslashes as in JSON, and turns literal \r\n and \n escape text into real line
            // breaks.
            const string path = @"D:\Visual Studio\PritaRen\trunk\scr\PritaRen\";
            text = text.Replace(path, "");
            text = text.Replace(path.Replace(@"\", @"\\"), "");
            text = text.Replace(@"\r\n", Environment.NewLine);
            text = text.Replace(@"\n", Environment.NewLine);

            // Each line is encoded to code page 1252 with empty fallbacks, so characters it cannot
            // hold are dropped, then decoded from code page 1252; a line left as a
            // lone "." becomes empty.
            var ls = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            for (var i = 0; i < ls.Length; i++)
            {
                ls[i] = Encoding.GetEncoding(1252).GetString(Encoding.GetEncoding(1252, new EncoderReplacementFallback(""), new DecoderReplacementFallback("")).GetBytes(ls[i]));
                if (ls[i] == ".") ls[i] = "";
            }
            text = string.Join(Environment.NewLine, ls);

            // Each pass replaces non-overlapping pairs, so a run of k breaks becomes ceil(k/2);
            // five passes reduce up to 32 breaks to one, e.g. 6, 3, 2, 1.
            text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);

            // Joins a line ending in the "   bei " prefix with the line that follows it.
            text = text.Replace("   bei " + Environment.NewLine, "   bei ");

            return text;
        }

        /// <summary>
        /// Hides the form while it resizes, recentres on the parent and sets the text, then
        /// shows it again; the caption always names the other mode.
        /// </summary>
        private void buttonInfos_Click(object sender, EventArgs e)
        {
            if (!_moreInfo)
            {
                _moreInfo = true;
                Visible = false;
                Height = _height2;
                Width = _width2;
                CenterToParent();
                _setErrorText();
                buttonInfos.Text = "Weniger Infos".Get();
                Visible = true;
            }
            else
            {
                _moreInfo = false;
                Visible = false;
                Height = _height1;
                Width = _width1;
                CenterToParent();
                textBoxExceptionMsg.Text = _shortText;
                buttonInfos.Text = "Mehr Infos".Get();
                Visible = true;
            }
        }

        /// <summary>
        /// Called from both button clicks, inside the click and so before ShowDialog returns. Does
        /// nothing when unticked, which includes the cases the constructor unticked and super
        /// admins.
        /// </summary>
        private void _sendErrorData()
        {
            if (checkBoxSend.Checked)
            {
                // After _removeUnusedText has turned escapes into real breaks, these are escaped
                // back to literal \r\n, so line breaks inside JSON strings are escaped again
                // before Base64 encoding.
                var json = Json.Encode(_exception);

                // escaped backslashes before n or r are kept apart from the escape handling
                json = Regex.Replace(json, @"(\\\\(?=[nr]))|\\.", m => m.Groups[1].Success ? "\u0001" : m.Value);

                // remove unused text
                json = _removeUnusedText(json).Replace(Environment.NewLine, @"\r\n").Replace("\u0001", @"\\");

                // Built-in default endpoint, kept when reading the configured error URL throws.
                var url = "http://127.0.0.1:8099/produkte-error.php";
                try
                {
                    url = SettingsFactory.Get(SettingsFactory.Tops.SuperAdmin, SettingsFactory.Keys.UrlError);
                }
                catch
                {
                    //ignored
                }

                // Placeholders are replaced one by one; every value is URL-encoded and the JSON is
                // Base64-encoded first, so no value adds & or = to the form body.
                var data = "data={data}&key={key}&app={app}&version={version}&os={os}";
                data = data.Replace("{data}", HttpUtility.UrlEncode(Base64.Encode(json)));
                data = data.Replace("{app}", HttpUtility.UrlEncode(Application.ProductName));
                data = data.Replace("{version}", HttpUtility.UrlEncode(Application.ProductVersion));
                data = data.Replace("{os}", HttpUtility.UrlEncode(_getOsVersion()));
                // Demo licences send 0 instead of a licence key ID.
                if (LicenseFactory.GetInstance().IsDemo())
                {
                    data = data.Replace("{key}", HttpUtility.UrlEncode("0"));
                }
                else
                {
                    data = data.Replace("{key}", HttpUtility.UrlEncode(LicenseFactory.GetInstance().LicenseKey.KeyID));
                }

                WebClient.Post(url, data, 5000);
            }
        }

        /// <summary>
        /// Prefixes "Microsoft " unless the registry product name already starts with it, and Trim
        /// drops the trailing space when the service pack is empty, e.g. "Windows 10 Pro" gives
        /// "Microsoft Windows 10 Pro 64 Bit".
        /// </summary>
        private string _getOsVersion()
        {
            var productName = RegistryFactory.GetWindowsCurrentVersion("ProductName");
            var servicePack = Environment.OSVersion.ServicePack;
            var bit = "32 Bit";
            if (Environment.Is64BitOperatingSystem)
                bit = "64 Bit";

            return ((productName.StartsWith("Microsoft") ? "" : "Microsoft ") + productName + " " + bit + " " + servicePack).Trim();
        }

        /// <summary>
        /// Selects the whole read-only text on click so it can be copied at once.
        /// </summary>
        private void textBoxExceptionMsg_Click(object sender, EventArgs e)
        {
            textBoxExceptionMsg.SelectAll();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            _sendErrorData();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            _sendErrorData();
        }
    }
}
