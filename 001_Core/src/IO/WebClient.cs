/*
 * Wraps HTTP access for the application. Get, Post, Stream, UploadFile and DownloadFile each build
 * a fresh client through _getWebClient and log any exception, returning an empty string, false or
 * nothing instead. SendZefixCheck looks up a contact's company in the Zefix public REST API and
 * asks the user, through message boxes, whether to take over the name or address. Before writing
 * an accepted change to the Kontakte table, it appends the old values to the contact's note via
 * AddFirmaHistory or AddKontaktHistory. ShowFacebookShare occasionally offers a share dialog and
 * records in the current-user registry whether and when it was shown; _getDateFacebook reads that
 * date back.
 */
using System;
using System.Net;
using System.Text;
using System.Net.Http;
using Core.Utilities;
using Core.Settings;
using Core.Forms;
using Core.License;
using System.IO;
using System.Web;
using Newtonsoft.Json;
using DataAccess.Models;
using DataAccess.DAL;
using DataAccess.Utilities;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace Core.IO
{
    public static class WebClient
    {
        /// <summary>
        /// Registry value names. The first holds "0" until the share dialog has been shown once,
        /// after which it holds "1". The second holds the short date string of the last showing.
        /// </summary>
        private static readonly string _regFacebookShare = "FacebookShare";
        private static readonly string _regFacebookLast = "FacebookLast";
        /// <summary>
        /// The logger is created with this class's type, found through reflection because a static
        /// class has no instance to ask.
        /// </summary>
        private static readonly LogFactory _log = new LogFactory(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Returns the response body, or an empty string on any failure. A caller therefore cannot
        /// tell an empty response apart from an error. The timeout is in the unit PrimeWebClient
        /// expects and defaults to 5000.
        /// </summary>
        public static string Get(string url, int timeout = 5000)
        {
            try
            {
                System.Net.WebClient client = _getWebClient(timeout);
                string result = client.DownloadString(url);
                return result;
            }
            catch (Exception ex)
            {
                _log.Error("WebClient Error", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends data as a form-urlencoded body, so callers must pass it already encoded. Like Get,
        /// it returns an empty string on any failure.
        /// </summary>
        public static string Post(string url, string data, int timeout = 5000)
        {
            try
            {
                System.Net.WebClient client = _getWebClient(timeout);
                client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
                string result = client.UploadString(url, data);
                return result;
            }
            catch (Exception ex)
            {
                _log.Error("WebClient Error", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Copies the response stream into the given file through FileFactory.StreamToFile.
        /// Failures are only logged, so the caller gets no signal of success.
        /// </summary>
        public static void Stream(string url, string file, int timeout = 5000)
        {
            try
            {
                System.Net.WebClient client = _getWebClient(timeout);
                System.IO.Stream strem = client.OpenRead(url);
                FileFactory.StreamToFile(file, strem);
            }
            catch (Exception ex)
            {
                _log.Error("WebClient Error", ex);
            }
        }

        /// <summary>
        /// Returns true once the upload call returns without throwing; any exception is logged and
        /// yields false.
        /// </summary>
        public static bool UploadFile(string url, string file, int timeout = 5000)
        {
            try
            {
                System.Net.WebClient client = _getWebClient(timeout);
                client.UploadFile(url, file);
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("WebClient UploadError", ex);
                return false;
            }
        }

        /// <summary>
        /// Success is judged by the target file existing after the download, not by the call alone.
        /// </summary>
        public static bool DownloadFile(string url, string file, int timeout = 5000)
        {
            try
            {
                System.Net.WebClient client = _getWebClient(timeout);
                client.DownloadFile(url, file);
                if (File.Exists(file))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.Error("WebClient Error", ex);
                return false;
            }
        }

        public static string HtmlEncode(string text)
        {
            return HttpUtility.HtmlEncode(text);
        }

        public static string HtmlDecode(string text)
        {
            return HttpUtility.HtmlDecode(text);
        }

        /// <summary>
        /// Looks up the contact in Zefix and syncs its name and address on user confirmation. A
        /// non-success HTTP status throws out of this method uncaught. The async calls are blocked
        /// on with Wait, so the calling thread, typically the UI, waits for each request.
        /// </summary>
        public static void SendZefixCheck(Kontakt kontakt, IUnitOfWork unitOfWork)
        {
            using (HttpClient client = new HttpClient())
            {
                // The search text is the company name plus address addition. If that is empty or
                // just "-", it falls back to first name, name and town. Example: Firmenname "-"
                // with a null Zusatz gives "- " trimmed to "-", so the person fields are used.
                string searchstring = (kontakt.Firmenname + " " + kontakt.FirmaAdressZusatz).Trim();
                if (searchstring == "" || searchstring == "-")
                {
                    searchstring = (kontakt.Vorname + " " + kontakt.Name + " " + kontakt.Ort).Trim();
                }
                
                CryptFactory crypt = new CryptFactory();
                // The decrypted value is Base64-encoded as ASCII bytes for HTTP Basic
                // authentication.
                string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(crypt.Decrypt("")));
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
                // activeOnly false makes the search also return deleted or inactive firms, so
                // their status can be reported below.
                var search = new { name = searchstring, activeOnly = false };
                string json = JsonConvert.SerializeObject(search);

                // Content-Type auf application/json setzen
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                string url = "https://www.zefix.admin.ch/ZefixPublicREST/api/v1/company/search";
                var response = client.PostAsync(url, content);
                response.Wait();
                HttpResponseMessage responseMessage = response.Result;

                if (!responseMessage.IsSuccessStatusCode)
                {
                    throw new Exception("Fehler beim Senden des POST-Requests: " + responseMessage.ReasonPhrase);
                }

                var readResponse = responseMessage.Content.ReadAsStringAsync();
                readResponse.Wait();
                dynamic result = JsonConvert.DeserializeObject(readResponse.Result);

                // With no hits, the user is told and the public Zefix search and a Google search
                // are opened in the browser for a manual check. Nothing is written.
                if (result?.Count == 0)
                {
                    PrimeMsgBox.Show("Firma '" + searchstring + "' im Zefix nicht gefunden", "Zefix");
                    FileStart.Start("https://www.zefix.ch/de/search/entity/list?deletedFirms=true&formerNames=true&mainSearch=" + HttpUtility.UrlEncode(searchstring));
                    FileStart.Start("https://www.google.com/search?q=" + HttpUtility.UrlEncode(searchstring));
                    return;
                }

                // Only the first search hit is used; its ehraid selects the company detail record
                // fetched next.
                var ehraid = result?[0].ehraid.ToString();
                url = $"https://www.zefix.admin.ch/ZefixPublicREST/api/v1/company/ehraid/{ehraid}";
                response = client.GetAsync(url);
                response.Wait();
                responseMessage = response.Result;

                if (!responseMessage.IsSuccessStatusCode)
                {
                    throw new Exception("Fehler beim Senden des GET-Requests: " + responseMessage.ReasonPhrase);
                }

                readResponse = responseMessage.Content.ReadAsStringAsync();
                readResponse.Wait();

                result = JsonConvert.DeserializeObject(readResponse.Result);

                string zefixDetailWeb = "";

                // zefixDetailWeb stays empty unless the detail record carries a German link. The
                // empty value suppresses opening a browser page later.
                if (result?.zefixDetailWeb != null)
                {
                    zefixDetailWeb = result?.zefixDetailWeb?.de?.ToString();
                }

                string status = result?.status.ToString();
                // Any status other than ACTIVE, compared trimmed and case-insensitively, is shown
                // to the user. Processing still continues with the name and address checks.
                if (status?.ToUpper().Trim() != "ACTIVE")
                {
                    PrimeMsgBox.Show("Firma '" + searchstring + "' hat Status '" + status + "'", "Zefix");
                    if (zefixDetailWeb != "")
                    {
                        FileStart.Start(zefixDetailWeb);
                    }
                }

                // "in Liquidation" is stripped from the register name so that a firm in
                // liquidation is not offered a renamed title.
                string sname = result?.address.organisation.ToString().Replace("in Liquidation", "");

                // The comparison is trimmed and case-insensitive, so differences in case or
                // surrounding spaces alone never trigger the prompt.
                if (sname?.ToUpper().Trim() != searchstring.ToUpper().Trim())
                {
                    //Firma übernehmen?
                    if (PrimeMsgBox.Show("Firmennamen übernehmen?" + Environment.NewLine + Environment.NewLine + "'" + searchstring + "'" + Environment.NewLine + "->" + Environment.NewLine + "'" + sname + "'", "Zefix", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        // The history is written before Firmenname is overwritten, because
                        // AddFirmaHistory reads the old value from the contact.
                        AddFirmaHistory(kontakt, unitOfWork);
                        kontakt.Firmenname = sname?.Trim();
                        unitOfWork.ExecuteSqlCommand($"UPDATE Kontakte SET Firmenname = '{_sqlText(kontakt.Firmenname)}' WHERE OID = '{kontakt.OID.ToString()}';");
                    }
                }

                // The street and house number are joined with a space. A missing house number
                // leaves a trailing space, which the trimmed comparison below ignores.
                string saddress = (result?.address.street + " " + result?.address.houseNumber).ToString();
                string szip = result?.address.swissZipCode.ToString();
                string stown = result?.address.city.ToString();

                // A difference in any one of street, postcode or town triggers the prompt. The
                // detail page and a Google search are opened first so the user can verify before
                // answering.
                if (saddress?.ToUpper().Trim() != kontakt.Adresse?.ToUpper().Trim() || szip?.ToUpper().Trim() != kontakt.Plz?.ToUpper().Trim() || stown?.ToUpper().Trim() != kontakt.Ort?.ToUpper().Trim())
                {
                    if (zefixDetailWeb != "")
                    {
                        FileStart.Start(zefixDetailWeb);
                    }
                    FileStart.Start("https://www.google.com/search?q=" + HttpUtility.UrlEncode(searchstring));

                    //Adresse übernehmen?
                    if (PrimeMsgBox.Show("Adresse übernehmen?" + Environment.NewLine + Environment.NewLine + "'" + kontakt.Adresse + " / " + kontakt.Plz + " " + kontakt.Ort + "'" + Environment.NewLine + "->" + Environment.NewLine + "'" + saddress + " / " + szip + " " + stown + "'", "Zefix", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        // The old address is recorded in the note before the three fields are
                        // replaced; only the columns named in the UPDATE are written.
                        AddKontaktHistory(kontakt, unitOfWork);
                        kontakt.Adresse = saddress?.Trim();
                        kontakt.Plz = szip?.Trim();
                        kontakt.Ort = stown?.Trim();
                        unitOfWork.ExecuteSqlCommand($"UPDATE Kontakte SET Adresse = '{_sqlText(kontakt.Adresse)}', Plz = '{_sqlText(kontakt.Plz)}', Ort = '{_sqlText(kontakt.Ort)}' WHERE OID = '{kontakt.OID.ToString()}';");
                    }
                }
            }
        }

        /// <summary>
        /// Appends a block starting with "Alte Firma:" and today's date to Notiz, then persists
        /// only the Notiz column. Example: Notiz "abc" and Firmenname "X AG" give "abc", newline,
        /// "Alte Firma: " plus the date, newline, "X AG", newline.
        /// </summary>
        public static void AddFirmaHistory(Kontakt kontakt, IUnitOfWork unitOfWork)
        {
            string historie = "Alte Firma: " + DateTime.Now.ToString("dd.MM.yyyy") + Environment.NewLine;
            if (!string.IsNullOrEmpty(kontakt.Firmenname))
            {
                historie += kontakt.Firmenname + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.FirmaAdressZusatz))
            {
                historie += kontakt.FirmaAdressZusatz + Environment.NewLine;
            }
            // A separating newline is added only when a note already exists, so an empty note does
            // not start with a blank line.
            if (!string.IsNullOrEmpty(kontakt.Notiz))
            {
                kontakt.Notiz += Environment.NewLine;
            }
            kontakt.Notiz += historie;
            unitOfWork.ExecuteSqlCommand($"UPDATE Kontakte SET Notiz = '{_sqlText(kontakt.Notiz)}' WHERE OID = '{kontakt.OID.ToString()}';");
        }

        /// <summary>
        /// Like AddFirmaHistory, but it records the full old postal block. Anrede, Vorname and Name
        /// share one line, separated by spaces, and Plz and Ort share another. A line break follows
        /// only Name or Ort, so if Name is empty, the Vorname's trailing space runs into the next
        /// field.
        /// </summary>
        public static void AddKontaktHistory(Kontakt kontakt, IUnitOfWork unitOfWork)
        {
            string historie = "Alte Anschrift: " + DateTime.Now.ToString("dd.MM.yyyy") + Environment.NewLine;
            if (!string.IsNullOrEmpty(kontakt.Firmenname))
            {
                historie += kontakt.Firmenname + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.FirmaAdressZusatz))
            {
                historie += kontakt.FirmaAdressZusatz + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.Anrede))
            {
                historie += kontakt.Anrede + " ";
            }
            if (!string.IsNullOrEmpty(kontakt.Vorname))
            {
                historie += kontakt.Vorname + " ";
            }
            if (!string.IsNullOrEmpty(kontakt.Name))
            {
                historie += kontakt.Name + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.Adresse))
            {
                historie += kontakt.Adresse + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.Postfach))
            {
                historie += kontakt.Postfach + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.Plz))
            {
                historie += kontakt.Plz + " ";
            }
            if (!string.IsNullOrEmpty(kontakt.Ort))
            {
                historie += kontakt.Ort + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(kontakt.Notiz))
            {
                kontakt.Notiz += Environment.NewLine;
            }

            kontakt.Notiz += historie;
            unitOfWork.ExecuteSqlCommand($"UPDATE Kontakte SET Notiz = '{_sqlText(kontakt.Notiz)}' WHERE OID = '{kontakt.OID.ToString()}';");
        }

        /// <summary>
        /// Without show, the chance is one in ten, since Next(0, 10) yields 0 to 9. The dialog then
        /// appears only if it was never shown or last shown more than 180 days ago, and the license
        /// was created at least 5 days ago. Passing show true bypasses all three checks.
        /// </summary>
        public static void ShowFacebookShare(bool show = false)
        {
            Random rndd = new Random();

            int rnd = rndd.Next(0, 10);
            if (rnd == 4 || show)
            {
                var share = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), _regFacebookShare, "0");
                
                if (((share == "0" || _getDateFacebook() > 180) || show) && (LicenseFactory.GetInstance().GetCreateDays() >= 5 || show))
                {
                    DialogResult result;
                    using (var facebookForm = new FacebookForm()) result = facebookForm.ShowDialog();
                    if (result == DialogResult.Yes)
                    {
                        string url = HttpUtility.UrlEncode(Core.Settings.SettingsFactory.Get(Core.Settings.SettingsFactory.Tops.SuperAdmin, Core.Settings.SettingsFactory.Keys.ProduktSeite, ""));
                        string productname = HttpUtility.UrlEncode(Application.ProductName);
                        string productdescription = HttpUtility.UrlEncode(System.Diagnostics.Process.GetCurrentProcess().MainModule?.FileVersionInfo.Comments);

                        string postfb = $"https://www.addtoany.com/add_to/facebook?linkurl={url}&linkname={productname}&linknote={productdescription}";
                        FileStart.Start(postfb);
                    }
                    // Both registry values are set whatever the user answered. This resets the
                    // 180-day wait after every showing.
                    RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), _regFacebookShare, "1");
                    RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), _regFacebookLast, DateTime.Now.ToShortDateString());
                }
            }
        }

        /// <summary>
        /// Returns the whole days from the stored date to today. A missing value is stored as today
        /// and gives 0. A value that cannot be parsed also gives 0, through the catch.
        /// </summary>
        public static int _getDateFacebook()
        {
            try
            {
                string last = RegistryFactory.GetCU(RegistryFactory.GetDefaultPath(), _regFacebookLast, "");
                if (string.IsNullOrWhiteSpace(last))
                {
                    last = DateTime.Now.ToShortDateString();
                    RegistryFactory.SetCU(RegistryFactory.GetDefaultPath(), _regFacebookLast, last);
                }

                // Today's date at midnight is used, so the stored date, which parses to midnight,
                // yields whole days with no time-of-day remainder.
                DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                TimeSpan timeSpan = today - DateTime.Parse(last);

                return timeSpan.Days;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null if construction fails. The caller's following call then throws inside its
        /// own try, and that exception is logged there.
        /// </summary>
        private static System.Net.WebClient _getWebClient(int timeout = 5000)
        {
            try
            {
                // The assignment replaces the process-wide protocol setting with TLS 1.2 alone,
                // affecting every ServicePointManager-based connection, not just this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                PrimeWebClient client = new PrimeWebClient(timeout);
                return client;
            }
            catch (Exception ex)
            {
                _log.Error("WebClient Error", ex);
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal. Example: "Bar's"
        /// becomes "Bar''s". A null value stays null and is interpolated as an empty string.
        /// </summary>
        private static string _sqlText(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
