/*
 * Provides an admin window that manages cloud customer groups, their logins and their yearly
 * subscription invoices, on top of the shared `_unitOfWork` from the base form. Load creates
 * `_loginFactory` and fills three combo boxes: contacts, customer groups and users, where the user
 * list follows the selected group. Most buttons read the current selection and either call
 * `_loginFactory` or write rows with hand-built SQL through `ExecuteSqlCommand`, then reload the
 * affected list. The subscription check walks every group, counts its billable users and creates,
 * updates or deletes yearly `AboRechnung` rows. It totals a revenue figure in the static `_umsatz`
 * through `getRechnungOidByUsers`. Other handlers send mails, run SQL export, import and
 * migration, and inspect or delete Azure blob containers named after the group.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Core.Controls;
using Core.IO;
using Core.Login;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.DTO;
using DataAccess.Models;
using DataAccess.Utilities;
using SqlFactory = Core.Utilities.SqlFactory;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Core.Forms
{
    public partial class CloudForm : BaseForm
    {
        /// <summary>
        /// Running revenue total, reset to 0 at the start of each subscription check and increased
        /// once per active group inside `getRechnungOidByUsers`. It is static, so the value is
        /// shared by every instance of this form and outlives a closed window until the next check
        /// resets it.
        /// </summary>
        private static decimal _umsatz = 0;
        /// <summary>
        /// Cache of five invoice OIDs, filled on the first call of `getRechnungOidByUsers`; index i
        /// holds the template invoice for i+1 users. It is static and never cleared, so it keeps
        /// the OIDs read the first time for the rest of the process.
        /// </summary>
        private static List<Guid> _aboRechOID = new List<Guid>();

        // Konstruktor/Load/Closed
        public CloudForm()
        {
            logKonstruktor();
            InitializeComponent();
            StyleFactory.SetWindowColor(this);
            // Layout is suspended while language texts and styles are applied to every control, so
            // the form lays out once at `ResumeLayout` instead of after each change.
            this.SuspendLayout();
            {
                // Sprache Controls
                SprachFactory.SetControlText(this.Controls);

                // Control Styles
                StyleFactory.SetControlStyles(this.Controls);

                // Button Styles
                StyleFactory.SetButtonStyles(buttonExit, StyleFactory.ImageTyp.Close, StyleFactory.ImageSize.Normal, 0);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Stays null until Load runs; every handler that uses it relies on `CloudForm_Load` having
        /// completed first.
        /// </summary>
        private LoginFactory _loginFactory;
        private void CloudForm_Load(object sender, EventArgs e)
        {
            logLoad();
            // Built on the same unit of work that the form's own queries and raw SQL commands use,
            // so both see the same context.
            _loginFactory = new LoginFactory(_unitOfWork);
            // Called before `_initDisplay`, so the group and user lists are read only after this
            // check has run.
            _loginFactory.CheckAktivBis();
            _initDisplay();
        }

        // display
        private void _initDisplay()
        {
            // Refreshes the user repository before any list is read. `_initDisplay` is rerun by
            // the Reload button and the hide-disabled checkbox, so those reloads also start with
            // this call.
            _unitOfWork.Repository<User>().RefreshContext();
            // Only contacts of the current `UserView` are listed, sorted by name, first name,
            // address, postcode and town, and projected to `KontaktSmallDTO` before `ToList` runs
            // the query.
            primeMultiColumnComboBoxKontakte.DataSource = _unitOfWork.Context.Set<Kontakt>().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.Name).ThenBy(o => o.Vorname).ThenBy(o => o.Adresse).ThenBy(o => o.Plz).ThenBy(o => o.Ort).ProjectTo<KontaktSmallDTO>().ToList();
            primeMultiColumnComboBoxKontakte.DisplayMember = "Display";
            primeMultiColumnComboBoxKontakte.ValueMember = "OID";
            // Selecting the first entry gives the contact-based handlers a `SelectedValue`; with
            // no contacts the selection stays empty and those handlers find no contact.
            if (primeMultiColumnComboBoxKontakte.Items.Count > 0)
            {
                primeMultiColumnComboBoxKontakte.SelectedIndex = 0;
            }

            // The checkbox means "hide disabled", so its negation is passed: checked hides
            // deactivated groups, unchecked includes them.
            primeMultiColumnKunden.DataSource = _loginFactory.GetAllUserGroups(!checkBoxNotShowDisable.Checked);
            primeMultiColumnKunden.DisplayMember = "Firma";
            primeMultiColumnKunden.ValueMember = "OID";
            // Adds the `AktivBis` column to the group grid, so an end date set by the Aktiv bis
            // button or a cancellation is visible per customer.
            primeMultiColumnKunden.AddIncludeColum("AktivBis");
            if (primeMultiColumnKunden.Items.Count > 0)
            {
                primeMultiColumnKunden.SelectedIndex = 0;
            }
            // The label shows the number of groups after the hide-disabled filter, not the total
            // in the database.
            labelAnzahlKunden.Text = primeMultiColumnKunden.Items.Count.ToString();


            // Column rules for the user grid are set before `_updateUserList` assigns its data
            // source: login count, last login, end date and session fields are shown, while
            // `Funktion`, `Password` and `SessionID` are hidden.
            primeMultiColumnUser.AddIncludeColum("CountLogin");
            primeMultiColumnUser.AddIncludeColum("LastLogin");
            primeMultiColumnUser.AddIncludeColum("AktivBis");
            primeMultiColumnUser.AddIncludeColum("Session");
            primeMultiColumnUser.AddIncludeColum("SessionPC");
            primeMultiColumnUser.AddExcludeColum("Funktion");
            primeMultiColumnUser.AddExcludeColum("Password");
            primeMultiColumnUser.AddExcludeColum("SessionID");

            _updateUserList();

        }

        /// <summary>
        /// Reloads the user grid in one of two modes: only users of the selected group when "User
        /// von Gruppe" is checked, which is the designer default, or all users otherwise. Both
        /// modes honour the hide-disabled checkbox the same way the group list does.
        /// </summary>
        private void _updateUserList()
        {
            if (checkBoxUserFromGroup.Checked)
            {
                Guid groupid;
                // With no group selected, or a value that does not parse as a Guid, the grid keeps
                // its previous data and the count label is not updated.
                if (primeMultiColumnKunden.SelectedValue != null && Guid.TryParse(primeMultiColumnKunden.SelectedValue.ToString(), out groupid))
                {
                    primeMultiColumnUser.DataSource = _loginFactory.GetAllUsersFromGroup(groupid, !checkBoxNotShowDisable.Checked);
                    primeMultiColumnUser.DisplayMember = "Username";
                    primeMultiColumnUser.ValueMember = "OID";
                    labelAnzahlUser.Text = primeMultiColumnUser.Items.Count.ToString();
                }
            }
            else
            {
                // All users of every group are loaded here, so the count label then shows the
                // global user total.
                primeMultiColumnUser.DataSource = _loginFactory.GetAllUsers(!checkBoxNotShowDisable.Checked);
                primeMultiColumnUser.DisplayMember = "Username";
                primeMultiColumnUser.ValueMember = "OID";
                labelAnzahlUser.Text = primeMultiColumnUser.Items.Count.ToString();
            }
            // The first user is selected after each reload so the user buttons act on a defined
            // entry; after a deletion this moves the selection to whatever is now first.
            if (primeMultiColumnUser.Items.Count > 0)
            {
                primeMultiColumnUser.SelectedIndex = 0;
            }
        }

        private void CloudForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }

        // btnClick
        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Exports the database to a `.sql` file chosen by the user. `CheckFileExists` is false, so
        /// a new file name is accepted, while `CheckPathExists` requires an existing folder.
        /// </summary>
        private void buttonSqlExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.Title = "Sql Export";
                sfd.FileName = "SqlExport.sql";
                sfd.Filter = "SqlFile (*.sql)|*.sql";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The timer brackets only the export call, so the logged duration excludes the
                    // dialog.
                    setTimerStart();
                    SqlFactory.Export(sfd.FileName);
                    getTimerEnd("Export");
                    PrimeMsgBox.Show("Export ist nun abgeschlossen.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Runs the whole content of the file chosen in the browser control as one SQL script. When
        /// the path does not exist, nothing happens and no message is shown.
        /// </summary>
        private void buttonSqlImport_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(primeBrowserFileControl.Value))
            {
                string script = System.IO.File.ReadAllText(primeBrowserFileControl.Value);
                //Check ob DB vorhanden ist und Inhalt hat!
                if (_unitOfWork.Repository<Rechnung>().GetAllReadOnly().Count >= 3)
                {
                    // The overwrite question only appears when the database already holds at least
                    // three invoices; with fewer, the script runs without asking.
                    if (PrimeMsgBox.Show("Wollen Sie wirklich alle Daten überschreiben?", "Überschreiben", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }
                setTimerStart();
                // `result` is the row count reported by `SqlFactory.Import`, which is only
                // displayed.
                int result = SqlFactory.Import(script);
                getTimerEnd("Import");
                PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + result.ToString() + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Moves the fixed test login into the selected group and starts a second instance of the
        /// program, through `_testUserGroup`. Nothing happens without a selected group.
        /// </summary>
        private void buttonSetTestLogin_Click(object sender, EventArgs e)
        {
            if (primeMultiColumnKunden.SelectedValue != null)
            {
                string groupoid = primeMultiColumnKunden.SelectedValue.ToString();
                _testUserGroup(groupoid);
            }
        }

        /// <summary>
        /// Creates a bare customer group from three prompts: company, town and licence count.
        /// Cancelling any prompt aborts before anything is written. The group gets `KundenNr` 0, so
        /// the contact-based lookups later resolve it only if exactly one contact has that number.
        /// </summary>
        private void buttonAddFirma_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Wie lautet die Firma?", "Firma", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string firma = InputForm.InputText;
            if (InputForm.Show("Wie lautet der Ort?", "Ort", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string ort = InputForm.InputText;
            if (InputForm.Show("Anzahl der Lizenzen?", "Lizenzen", false, "1") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // The licence count stays a string and is written into the SQL as a quoted literal, so
            // it is not checked for being a number here.
            string lizenzen = InputForm.InputText;
            // setzten
            _addUserGroup(firma, ort, lizenzen, 0);
        }

        /// <summary>
        /// Adds a login to the selected group from five prompts, with defaults for first name,
        /// name, role and language. A user is created only when no user with that e-mail exists,
        /// ignoring case and surrounding spaces. Every user created here also gets the `FirmaAdmin`
        /// role unless they already have it.
        /// </summary>
        private void buttonAddUser_Click(object sender, EventArgs e)
        {
            if (primeMultiColumnKunden.SelectedValue != null)
            {
                if (InputForm.Show("Wie lautet die Email?", "Email", false, "") != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string email = InputForm.InputText;
                if (InputForm.Show("Wie lautet der Vorname?", "Vorname", false, "Vorname") != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string vorname = InputForm.InputText;
                if (InputForm.Show("Wie lautet der Name?", "Name", false, "Name") != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string name = InputForm.InputText;
                if (InputForm.Show("Wie lautet die Funktion?", "Funktion", false, "Sachbearbeiter") != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string funktion = InputForm.InputText;
                if (InputForm.Show("Welche Sprache?", "Sprache", false, "DE") != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                string sprache = InputForm.InputText;
                // setzten
                string groupoid = primeMultiColumnKunden.SelectedValue.ToString();
                if (!_isUserExist(email))
                {
                    _addUser(email, vorname, name, funktion, sprache, groupoid);
                    if (!_isAdminRoleExist(email))
                    {
                        _addAdminRole(email);
                    }
                }
                else
                {
                    // The duplicate case only shows a message; nothing is written.
                    PrimeMsgBox.Show("Email '" + email + "' existiert schon in der Cloud!", "Cloud");
                }

            }
        }

        /// <summary>
        /// Creates a complete cloud customer from the selected contact in order: group, user, admin
        /// role, then a test login for the new group. The only prompt is the licence count,
        /// followed by one confirmation showing all derived values.
        /// </summary>
        private void buttonAddLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // `SelectedValue` is the contact OID bound at `ValueMember`; with no contact
                // selected the lookup yields null and the handler does nothing.
                Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
                if (kontakt != null)
                {
                    // anzahl Lizenzen erfassen
                    if (InputForm.Show("Anzahl der Lizenzen?", "Lizenzen", false, "1") != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    string lizenzen = InputForm.InputText;
                    // Daten aus Kontakt holen

                    string firma = _getCleanFirmaName(kontakt.Firmenname.Trim());
                    // Every contact field used here is trimmed; the e-mail is also lower-cased so
                    // it matches the form the duplicate check and the login mail use.
                    string ort = kontakt.Ort.Trim();
                    string email = kontakt.Email.ToLower().Trim();
                    string vorname = kontakt.Vorname.Trim();
                    string name = kontakt.Name.Trim();
                    // The role text defaults to the masculine form and switches to the feminine
                    // form only when `Anrede` is exactly "Frau".
                    string funktion = "Geschäftsführer";
                    string sprache = "DE";
                    if (kontakt.Anrede == "Frau")
                    {
                        funktion = "Geschäftsführerin";
                    }
                    // When the company name is empty after cleaning, for example a private person
                    // or a name made only of punctuation, "Vorname Name" is used as the group name
                    // instead.
                    if (string.IsNullOrWhiteSpace(firma))
                    {
                        firma = vorname + " " + name;
                    }
                    if (PrimeMsgBox.Show("Sind die Angaben korrekt?{nl}Firma: " + firma + "{nl}Name: " + vorname + " " + name + "{nl}Ort: " + ort + "{nl}Email: " + email + "{nl}Funktion: " + funktion + "{nl}Sprache: " + sprache + "{nl}Lizenzen: " + lizenzen, "Daten", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                    {
                        if (_isUserExist(email))
                        {
                            throw new MsgException("Email '" + email + "' existiert schon in der Cloud!", "Cloud");
                        }
                        // UserGroup erfassen
                        string groupoid = _addUserGroup(firma, ort, lizenzen, kontakt.KundenNr).ToString();
                        // neuen User erfassen
                        if (!_isUserExist(email))
                        {
                            // The user's group is the OID string returned by `_addUserGroup`; if
                            // that lookup found nothing, this is the all-zero Guid string.
                            _addUser(email, vorname, name, funktion, sprache, groupoid);
                        }
                        else
                        {
                            // The e-mail is checked before the group row is inserted, so this
                            // branch is normally not reached.
                            throw new MsgException("Email '" + email + "' existiert schon in der Cloud!", "Cloud");
                        }
                        // Admin.Role erstellen
                        if (!_isAdminRoleExist(email))
                        {
                            _addAdminRole(email);
                        }
                        // user testen setzten
                        _testUserGroup(groupoid);
                    }
                }
            }
            catch (MsgException mex)
            {
                // Expected errors raised as `MsgException` (name length, duplicate group,
                // duplicate e-mail) are shown with their own title; everything else is logged and
                // shown in the exception dialog.
                PrimeMsgBox.Show(mex.Message, mex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                logError(ex.ToString());
                using (var exceptionForm = new ExceptionForm(ex, "buttonAddLogin_Click", "", false)) exceptionForm.ShowDialog(this);
            }
        }

        #region login erstellen

        /// <summary>
        /// Doubles every single quote so the value can sit inside a T-SQL string literal; for
        /// example `d'Or` becomes `d''Or`. A null input returns null, which string concatenation
        /// then inserts as nothing, giving an empty literal `''`.
        /// </summary>
        private static string _sqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Reduces a contact's company name to plain words for use as group name. It removes a
        /// "www" prefix, strips each character in `cleanchars`, replaces three accented letters,
        /// and collapses repeated spaces.
        /// </summary>
        private string _getCleanFirmaName(string name)
        {
            // löschen www
            string firma = Regex.Replace(name.Trim(), "www.", "", RegexOptions.IgnoreCase);
            // Each character in this list is removed wherever it occurs, not only at the ends, so
            // "A&B GmbH" becomes "AB GmbH".
            string cleanchars = "&?!-_.,:;/\\'`+*^[]{}()=%ç$£|¦#@§°¢~€<>«»—•ß¿µ¹²³±®©¨¡Ωπ—";
            foreach (char chr in cleanchars)
            {
                firma = firma.Replace(chr.ToString(), "");
            }
            // After these replacements, the return collapses double spaces in eight passes. Each
            // pass halves a run, so "A    B" with four spaces becomes "A  B" and then "A B"; runs
            // longer than the passes can shrink are left partly intact.
            firma = firma.Replace("é", "e").Replace("è", "e").Replace("à", "a");
            // clear
            return firma.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ");
        }

        /// <summary>
        /// Inserts a new group whose `Name` and `Firma` are both the cleaned company name, then
        /// returns its OID by looking it up again by company and town. The name is cleaned a second
        /// time here because callers may pass raw prompt input. The `Deaktiviert` flag and
        /// `UserView` column are set to fixed values.
        /// </summary>
        private Guid _addUserGroup(string firma, string ort, string lizenzen, long kundenNr)
        {
            // This second pass removes quotes and other punctuation, then replaces double spaces
            // once; a run of four spaces becomes two, not one.
            firma = firma.Trim().Replace("?", "").Replace("&", "").Replace(".", "").Replace(":", "").Replace(",", "").Replace("*", "").Replace("+", "").Replace("/", "").Replace("!", "").Replace("  ", " ").Replace("`", "").Replace("'", "").Replace("\"", "");
            // check
            if (firma.Length < 3 || firma.Length > 63)
            {
                // The 3 to 63 character range matches the length Azure Blob Storage allows for
                // container names, and the group `Name` is later used as container name by the
                // info and delete handlers.
                throw new MsgException("Firmennamen zu lang oder zu kurz.", "Firmennamen");
            }
            // Duplicates are found ignoring case and surrounding spaces, so "Muster AG" blocks
            // "muster ag ".
            if (_isUserGroupExist(firma))
            {
                throw new MsgException("Firma '" + firma + "' existiert schon in der Cloud!", "Cloud");
            }
            // create
            string sqlUserGroup = "INSERT INTO [UserGroups] (OID, Name, Firma, Ort, Lizenzen, Deaktiviert, UserView, KundenNr) VALUES ('" + Guid.NewGuid().ToString() + "', '" + firma + "', '" + firma + "', '" + _sqlText(ort) + "', '" + _sqlText(lizenzen) + "', 'false', '" + Guid.Empty.ToString() + "', '" + kundenNr.ToString() + "');";
            // Returns the number of affected rows, which is only written to the console.
            int result = _unitOfWork.ExecuteSqlCommand(sqlUserGroup);
            System.Console.WriteLine("Insert UserGroups Rows: " + result.ToString());
            // Rebinds the customer grid so the new group is selectable; its count label is not
            // updated here.
            primeMultiColumnKunden.DataSource = _loginFactory.GetAllUserGroups(!checkBoxNotShowDisable.Checked);
            // The lookup compares company and town exactly. `Guid.Empty` comes back only if no row
            // matches, and callers then use that value as the group id.
            return _getUserGroupOID(firma, ort);
        }

        /// <summary>
        /// Case- and space-insensitive company-name check; the trimming and lower-casing happen
        /// inside the query, so they run on both the column and the argument.
        /// </summary>
        private bool _isUserGroupExist(string firma)
        {
            if (_unitOfWork.Context.Set<UserGroup>().Any(g => g.Firma.Trim().ToLower() == firma.Trim().ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the OID of the first group with exactly this company and town, or `Guid.Empty`
        /// when none matches.
        /// </summary>
        private Guid _getUserGroupOID(string firma, string ort)
        {
            UserGroup group = _unitOfWork.Context.Set<UserGroup>().FirstOrDefault(g => g.Firma == firma && g.Ort == ort);
            if (group != null)
            {
                return group.OID;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Case- and space-insensitive e-mail check across all users of every group, not only the
        /// selected one.
        /// </summary>
        private bool _isUserExist(string email)
        {
            if (_unitOfWork.Context.Set<User>().Any(g => g.Email.Trim().ToLower() == email.Trim().ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inserts a user whose username and e-mail are both the given address. The password is
        /// NULL, all counters are 0 and every blocked flag is false. The user list is then reloaded
        /// so the new entry appears.
        /// </summary>
        private void _addUser(string email, string vorname, string name, string funktion, string sprache, string groupoid)
        {
            // create
            string sqlUser = "INSERT INTO [Users] (OID, Username, Password, Email, Vorname, Name, Funktion, Sprache, UserGroup_OID, ResetPass, Deaktiviert, DeaktiviertKunde, CountLogin, CountFail, CountPassChange, UserView) VALUES ('" + Guid.NewGuid().ToString() + "', '" + _sqlText(email) + "', NULL, '" + _sqlText(email) + "', '" + _sqlText(vorname) + "', '" + _sqlText(name) + "', '" + _sqlText(funktion) + "', '" + _sqlText(sprache) + "', '" + _sqlText(groupoid) + "', 'false', 'false', 'false', 0, 0, 0, '" + Guid.Empty.ToString() + "');";
            // The group OID arrives as a string and is quoted into `UserGroup_OID` unchanged.
            int result = _unitOfWork.ExecuteSqlCommand(sqlUser);
            System.Console.WriteLine("Insert Users Rows: " + result.ToString());
            _updateUserList();
        }

        /// <summary>
        /// Reassigns the fixed test user to the given group by username, then, if a
        /// `kundelogin.txt` file sits next to the executable, starts this executable again with
        /// that file's trimmed content as arguments. When the test user does not exist, the update
        /// touches 0 rows and the start still happens.
        /// </summary>
        private void _testUserGroup(string groupoid)
        {
            // update user config
            string sqlUpdateUserConfig = "UPDATE [Users] SET UserGroup_OID = '" + _sqlText(groupoid) + "' WHERE Username = 'kunde@software.example';";
            int result = _unitOfWork.ExecuteSqlCommand(sqlUpdateUserConfig);
            System.Console.WriteLine("Update Rows: " + result.ToString());
            // öffnen
            string path = Application.StartupPath + "\\kundelogin.txt";
            if (System.IO.File.Exists(path))
            {
                FileStart.Start(Application.ExecutablePath, System.IO.File.ReadAllText(path).Trim());
            }
        }

        /// <summary>
        /// Looks up the user by exact e-mail and checks for a `UserRoles` row linking that user to
        /// the role named `FirmaAdmin`. Both callers run it right after `_addUser`, so the user
        /// normally exists.
        /// </summary>
        private bool _isAdminRoleExist(string email)
        {
            User user = _unitOfWork.Context.Set<User>().FirstOrDefault(g => g.Email == email);
            if (_unitOfWork.Context.Set<UserRole>().Any(g => g.User_OID == user.OID && g.Role.Name == "FirmaAdmin"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends one T-SQL batch that resolves the user and the `FirmaAdmin` role into variables
        /// and inserts the link row. If either subquery finds no row, its variable stays NULL; if
        /// it finds several, SQL Server rejects the `SET`.
        /// </summary>
        private void _addAdminRole(string email)
        {
            // create
            // MariaDB has no DECLARE: @USER and @ROLE are user variables (connection string "Allow User Variables=true")
            string sqlAdminRole = "SET @USER=(SELECT OID FROM [Users] WHERE Email = '" + _sqlText(email) + "');" + System.Environment.NewLine;
            sqlAdminRole += "SET @ROLE=(SELECT OID FROM [Roles] WHERE Name = 'FirmaAdmin');" + System.Environment.NewLine;
            sqlAdminRole += "INSERT INTO [UserRoles] (OID, User_OID, Role_OID, UserView) VALUES ('" + Guid.NewGuid().ToString() + "', @USER , @ROLE, '" + Guid.Empty.ToString() + "');" + System.Environment.NewLine;
            int result = _unitOfWork.ExecuteSqlCommand(sqlAdminRole);
            System.Console.WriteLine("Insert UserRoles Rows: " + result.ToString());
        }
        #endregion

        // mail login erstellen
        private void buttonMailLogin_Click(object sender, EventArgs e)
        {
            // Sends the login mail for the selected contact: salutation, setup hint, the contact's
            // lower-cased e-mail as user name and the initial password. `{nl}` markers are turned
            // into real line breaks before sending.
            Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
            if (kontakt != null)
            {
                string subject = "Cloud Login";
                string body = AdressFactory.GetAnrede(kontakt.Anrede, kontakt.Vorname, kontakt.Name, "DE") + "{nl}{nl}" +
                    "Sie können nun ab sofort unsere Cloud-Lösung verwenden.{nl}{nl}" +
                    "Bitte installieren Sie das Setup unseres Programms Prime Offerten Rechnungen. (Nur nötig, wenn dieses noch nicht installiert ist.){nl}" +
                    "http://www.software.example/download/{nl}{nl}" +
                    "Für das Login wurde folgender User erfasst:{nl}" +
                    kontakt.Email.Trim().ToLower() + "{nl}{nl}" +
                    "Das initiale Passwort lautet:{nl}" +
                    "<initial-password>" + "{nl}{nl}" +
                    "Nach dem Login wird der Benutzer aufgefordert ein neues Passwort zu setzten.{nl}{nl}Bei Fragen stehe ich Ihnen gerne zur Verfügung.";
                body = body.Replace("{nl}", Environment.NewLine);
                MailFactory mail = new MailFactory();
                mail.AddRecipientTo(kontakt.Email.Trim().ToLower());
                mail.SendMailPopup(subject, body);
            }
        }

        /// <summary>
        /// Toggling between group users and all users reloads the grid immediately.
        /// </summary>
        private void checkBoxUserFromGroup_CheckedChanged(object sender, EventArgs e)
        {
            _updateUserList();
        }

        /// <summary>
        /// Requires a selected user; `SelectedValue` is unboxed to `Guid`, so an empty selection
        /// throws here. Passing `true` blocks the user, matching the message below; the grid is not
        /// reloaded.
        /// </summary>
        private void buttonUserDisable_Click(object sender, EventArgs e)
        {
            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.SetUserStatus(useroid, true);
            PrimeMsgBox.Show("User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde blockiert.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Deletes the selected user through `_loginFactory`. The name for the message is read from
        /// `SelectedItem` after the delete but before the reload, which then moves the selection to
        /// the first remaining user.
        /// </summary>
        private void buttonDelUser_Click(object sender, EventArgs e)
        {
            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.DeleteUser(useroid);
            PrimeMsgBox.Show("User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde gelöscht.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            _updateUserList();
        }

        /// <summary>
        /// Resets the selected user's password through `_loginFactory`; the message states the
        /// value it was reset to.
        /// </summary>
        private void buttonPassReset_Click(object sender, EventArgs e)
        {
            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.ResetUserPassword(useroid);
            PrimeMsgBox.Show("Das Passwort vom User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde auf '<initial-password>' zurückgesetzt.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Blocks the selected customer group (`true`); the user and group grids are not reloaded,
        /// so their columns show the old state until Reload.
        /// </summary>
        private void buttonFirmaDisable_Click(object sender, EventArgs e)
        {
            Guid groupoid = (Guid)primeMultiColumnKunden.SelectedValue;
            _loginFactory.SetGroupStatus(groupoid, true);
            PrimeMsgBox.Show("Kunde '" + ((UserGroup)primeMultiColumnKunden.SelectedItem).Firma + "' wurde blockiert.", "Kunde", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Passing `false` unblocks the selected user, the counterpart of the Disable button.
        /// </summary>
        private void buttonUserEnable_Click(object sender, EventArgs e)
        {
            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.SetUserStatus(useroid, false);
            PrimeMsgBox.Show("User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde freigeschaltet.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Passing `false` unblocks the selected group, the counterpart of the group Disable
        /// button.
        /// </summary>
        private void buttonFirmaEnable_Click(object sender, EventArgs e)
        {
            Guid groupoid = (Guid)primeMultiColumnKunden.SelectedValue;
            _loginFactory.SetGroupStatus(groupoid, false);
            PrimeMsgBox.Show("Kunde '" + ((UserGroup)primeMultiColumnKunden.SelectedItem).Firma + "' wurde freigeschaltet.", "Kunde", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Every change of the selected group reloads the user grid, which matters only in group
        /// mode.
        /// </summary>
        private void primeMultiColumnKunden_SelectedIndexChanged(object sender, EventArgs e)
        {
            _updateUserList();
        }

        /// <summary>
        /// Search caches are cleared before the full reload so typed-ahead lookups do not return
        /// rows the new filter hides.
        /// </summary>
        private void checkBoxNotShowDisable_CheckedChanged(object sender, EventArgs e)
        {
            primeMultiColumnKunden.ResetSearchCache();
            primeMultiColumnUser.ResetSearchCache();
            _initDisplay();
        }
        /// <summary>
        /// Sends the blocking notice to the selected contact; it only sends mail and does not block
        /// any login itself.
        /// </summary>
        private void buttonMailSperrung_Click(object sender, EventArgs e)
        {
            Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
            if (kontakt != null)
            {
                string subject = "Cloud Sperrung";
                string body = AdressFactory.GetAnrede(kontakt.Anrede, kontakt.Vorname, kontakt.Name, "DE") +
                    "{nl}{nl}Leider haben Sie alle unsere Mahnungen ignoriert,{nl}" +
                    "deshalb mussten wir Ihre Logins zum Cloudsystem sperren.{nl}" +
                    "Bitte begleichen Sie Mahnung um wieder Zugriff zu erhalten.{nl}" +
                    "{nl}Bei Fragen stehe ich Ihnen gerne zur Verfügung.";
                body = body.Replace("{nl}", Environment.NewLine);
                MailFactory mail = new MailFactory();
                mail.AddRecipientTo(kontakt.Email.Trim().ToLower());
                mail.SendMailPopup(subject, body);
            }
        }

        /// <summary>
        /// Cancels the selected group at its next yearly renewal. It finds the group's single
        /// contact by `KundenNr` and that contact's first cloud invoice, derives the end date from
        /// that invoice's day and month, and after confirmation sets `AktivBis` for the group and
        /// its users. A confirmation mail follows, naming an open invoice if there is one. The
        /// lookups throw `MsgException` when no contact or no cloud invoice is found, and this
        /// handler does not catch it.
        /// </summary>
        private void buttonKuendigung_Click(object sender, EventArgs e)
        {
            UserGroup group = _unitOfWork.Repository<UserGroup>().GetByID(primeMultiColumnKunden.SelectedValue);
            if (group != null)
            {
                List<KontaktSmallDTO> allKontakte = _unitOfWork.Context.Set<Kontakt>().Where(x => x.UserView == UnitOfWork.UserView).ProjectTo<KontaktSmallDTO>().ToList();
                KontaktSmallDTO kontakt = getKontaktFromCloudUser(allKontakte, group.Name, group.KundenNr);
                RechnungDTO firstRechnung = getFirstRechnungForCloud(kontakt);
                // The end date is the day before the renewal date that `getNextDatum` returns. For
                // example, with a first invoice on 15 March and today 1 March, that is 14 March
                // next year.
                DateTime dat = getNextDatum(firstRechnung.Datum).AddDays(-1);
                TimeSpan span = dat - DateTime.Now;
                if (span.TotalDays > 365)
                {
                    // A date more than a year away is pulled back one year. In the example, 14
                    // March next year is 378 days away and becomes 14 March this year.
                    dat = dat.AddYears(-1);
                }
                span = dat - DateTime.Now;
                if (span.TotalDays < 29)
                {
                    // A date fewer than 29 days away is pushed one year forward, so a cancellation
                    // always gives at least about four weeks. In the example, 14 March this year
                    // is only 13 days away and becomes 14 March next year again.
                    dat = dat.AddYears(1);
                }
                if (PrimeMsgBox.Show($"Kündigung für '{kontakt.Firma}'{{nl}}auf den {dat:dd.MM.yyyy} ausführen?", "Kündigung", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Aktiv bis setzen
                    _loginFactory.SetGroupAndUserAktivBis(group.OID, dat);
                    // offene Rechnung
                    string gls = "";
                    RechnungDTO offene;
                    // Only the first open invoice found is named in the mail; with none, `gls`
                    // stays empty and the sentence is left out.
                    if (hatKontaktOffeneRechnung(kontakt, out offene))
                    {
                        // `gls` begins with a `{nl}` marker, so it starts on its own line once the
                        // body's markers are replaced.
                        gls = "{nl}Bitte begleichen Sie die noch offene Rechnung Nr " + offene.RechnungsNr + ".";
                    }
                    // mail Bestätigung
                    string subject = "Kündigungsbestätigung";
                    string body = AdressFactory.GetAnrede(kontakt.Anrede, kontakt.Vorname, kontakt.Name, "DE") +
                        "{nl}{nl}Hiermit bestätigen wir Ihnen, dass wir Ihre Kündigung erhalten haben{nl}" +
                        "und dass Ihre Logins am " + dat.ToString("dd.MM.yyyy") + " deaktiviert werden." +
                        gls +
                        "{nl}{nl}Bei Fragen stehe ich Ihnen gerne zur Verfügung.";
                    body = body.Replace("{nl}", Environment.NewLine);
                    MailFactory mail = new MailFactory();
                    mail.AddRecipientTo(kontakt.Email.Trim().ToLower());
                    mail.SendMailPopup(subject, body);
                }

            }
        }

        /// <summary>
        /// Whenever the contact selection changes, the contact's company name is written into the
        /// customer box text.
        /// </summary>
        private void primeMultiColumnComboBoxKontakte_SelectedIndexChanging(object sender, Syncfusion.Windows.Forms.Tools.SelectedIndexChangingArgs e)
        {
            Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
            if (kontakt != null)
            {
                primeMultiColumnKunden.Text = kontakt.Firmenname;
            }
        }

        /// <summary>
        /// Opens the configuration URL stored under the key `ConfigCloud` in the encrypted
        /// `url.dat` file, with the selected contact's lower-cased e-mail and `cloud=1` appended. A
        /// missing key throws when the dictionary is read.
        /// </summary>
        private void buttonConfigCloud_Click(object sender, EventArgs e)
        {
            Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
            if (kontakt != null)
            {
                Dictionary<string, string> urlDatei = CryptFactory.GetCryptDataFile("url.dat");
                string url = urlDatei["ConfigCloud"];
                url += "&email=" + kontakt.Email.Trim().ToLower() + "&cloud=1";
                FileStart.Start(url);
            }
        }

        /// <summary>
        /// Opens the same URL with `cloud`, `export` and `migriert` all set to 0, for the selected
        /// contact.
        /// </summary>
        private void buttonConfigMigriert_Click(object sender, EventArgs e)
        {
            Kontakt kontakt = _unitOfWork.Repository<Kontakt>().GetByID(primeMultiColumnComboBoxKontakte.SelectedValue);
            if (kontakt != null)
            {
                Dictionary<string, string> urlDatei = CryptFactory.GetCryptDataFile("url.dat");
                string url = urlDatei["ConfigCloud"];
                url += "&email=" + kontakt.Email.Trim().ToLower() + "&cloud=0&export=0&migriert=0";
                FileStart.Start(url);
            }
        }

        /// <summary>
        /// Prepares and imports a migration script, and rewrites the chosen file on disk along the
        /// way. First every statement is joined onto one physical line. Then lines that delete
        /// data, and inserts or headers for the Counters, SettingMenus, Settings and Firmen tables,
        /// are dropped. Finally the original line breaks are restored and the result is imported.
        /// </summary>
        private void buttonSqlMigrieren_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(primeBrowserFileControl.Value))
            {
                if (PrimeMsgBox.Show("Wollen Sie wirklich die Daten migrieren?", "Migrieren", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
                string script = System.IO.File.ReadAllText(primeBrowserFileControl.Value).Replace(System.Environment.NewLine, "{nl}").Replace("{nl}INSERT", System.Environment.NewLine + "INSERT").Replace("{nl}DELETE", System.Environment.NewLine + "DELETE").Replace("{nl}/******", System.Environment.NewLine + "/******");
                // The selected file itself is overwritten with the joined form; the original text
                // is not kept anywhere else.
                System.IO.File.WriteAllText(primeBrowserFileControl.Value, script);
                // createScript löschen
                List<string> newLines = new List<string>();
                // `ReadLines` reads lazily, and the loop finishes before the same file is written
                // again.
                IEnumerable<string> lines = System.IO.File.ReadLines(primeBrowserFileControl.Value);
                foreach (string line in lines)
                {
                    // Each test trims and upper-cases the line first, so the prefixes match
                    // regardless of case and indentation.
                    if (!line.Trim().ToUpper().StartsWith("DELETE FROM") &&
                        !line.Trim().ToUpper().StartsWith("INSERT INTO [COUNTERS]") &&
                        !line.Trim().ToUpper().StartsWith("INSERT INTO [SETTINGMENUS]") &&
                        !line.Trim().ToUpper().StartsWith("INSERT INTO [SETTINGS]") &&
                        !line.Trim().ToUpper().StartsWith("INSERT INTO [FIRMEN]") &&
                         !line.Trim().ToUpper().StartsWith("/****** OBJEKT: TABLE [COUNTERS]") &&
                        !line.Trim().ToUpper().StartsWith("/****** OBJEKT: TABLE [SETTINGMENUS]") &&
                        !line.Trim().ToUpper().StartsWith("/****** OBJEKT: TABLE [SETTINGS]") &&
                        !line.Trim().ToUpper().StartsWith("/****** OBJEKT: TABLE [FIRMEN]"))
                    {
                        newLines.Add(line);
                    }
                }
                // Writes the filtered statements back, still joined, with `{nl}` markers inside.
                System.IO.File.WriteAllLines(primeBrowserFileControl.Value, newLines);
                // Zeilenumbrüche zurücksetzen
                string sqlfile = System.IO.File.ReadAllText(primeBrowserFileControl.Value).Replace("{nl}", Environment.NewLine);
                // Restores the line breaks. Any literal `{nl}` text that was already in the
                // original script is turned into a line break too.
                System.IO.File.WriteAllText(primeBrowserFileControl.Value, sqlfile);
                var allText = System.IO.File.ReadAllText(primeBrowserFileControl.Value);
                // The fully restored script is imported in one call, and its row count is shown.
                int result = SqlFactory.Import(allText);
                PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + result.ToString() + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Resets the selected user's session through `_loginFactory`. The user must be selected,
        /// like the other user buttons.
        /// </summary>
        private void buttonResetSession_Click(object sender, EventArgs e)
        {
            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.ResetSessionPassword(useroid);
            PrimeMsgBox.Show("Die Session vom User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde zurückgesetzt.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Runs the same full reload as the form's Load, including the context refresh.
        /// </summary>
        private void buttonReload_Click(object sender, EventArgs e)
        {
            this._initDisplay();
        }

        /// <summary>
        /// Aligns yearly `AboRechnung` rows with the live user counts and recomputes `_umsatz`.
        /// Groups with active billable users get an abo created, or its template invoice and
        /// contact updated. Deactivated or ended groups lose theirs. Finally the active group count
        /// must equal the yearly abo count, otherwise a `MsgException` is raised. Saves already
        /// done in the loop stay when it stops early; only `MsgException` is caught, so other
        /// errors reach the caller.
        /// </summary>
        private void buttonAboCheck_Click(object sender, EventArgs e)
        {
            try
            {
                // Init
                _umsatz = 0;
                // Users with these service addresses never count as billable, neither for the
                // price tier nor for deleting an abo.
                List<string> exclude = new List<string>() { "kunde@software.example", "info@software.example", "owner@software.example", "support@software.example", "info@demo.example" };

                // Groups, users, abos and contacts are each loaded once into memory; abos inserted
                // during the loop are not added to `allAbos`.
                List<UserGroup> allGroup = _unitOfWork.Context.Set<UserGroup>().ToList();
                List<User> allUser = _unitOfWork.Context.Set<User>().ToList();
                List<AboRechnung> allAbos = _unitOfWork.Repository<AboRechnung>().GetAll();
                List<KontaktSmallDTO> allKontakte = _unitOfWork.Context.Set<Kontakt>().Where(x => x.UserView == UnitOfWork.UserView).ProjectTo<KontaktSmallDTO>().ToList();

                // Add neue AboRechnung
                foreach (UserGroup group in allGroup.ToList())
                {
                    // Billable users are those not deactivated, with no `AktivBis` end date and
                    // not on the exclude list. Their number picks the price tier.
                    List<User> users = allUser.Where(o => o.UserGroup_OID == group.OID && !exclude.Contains(o.Email) && o.Deaktiviert == false && o.AktivBis == null).OrderBy(o => o.Email).ToList();
                    if (users.Any())
                    {
                        // Throws unless exactly one contact has the group's `KundenNr`, which
                        // stops the whole run at this group.
                        KontaktSmallDTO kontakt = getKontaktFromCloudUser(allKontakte, group.Name, group.KundenNr);
                        // check abo
                        AboRechnung abo = allAbos.FirstOrDefault(x => x.Name == group.Name && x.RepeatType == "yearly");
                        if (abo == null)
                        {
                            // erstelle abo
                            RechnungDTO firstRechnung = getFirstRechnungForCloud(kontakt);
                            abo = _unitOfWork.Repository<AboRechnung>().Create();
                            abo.Name = group.Name;
                            abo.RepeatType = "yearly";
                            abo.Kontakt_OID = kontakt.OID;
                            abo.ExecDatum = null;
                            // The first renewal is the anniversary of the contact's first cloud
                            // invoice in the next calendar year; the start date is set to that
                            // same date.
                            abo.NextDatum = getNextDatum(firstRechnung.Datum);
                            abo.StartDatum = (DateTime)abo.NextDatum;
                            // The end lies 1000 years after the start, so the abo has no practical
                            // end.
                            abo.EndDatum = ((DateTime)abo.NextDatum).AddYears(1000);
                            // This call also adds the tier amount to `_umsatz`. The update branch
                            // calls it too, so the total covers every active group, new or
                            // existing.
                            abo.Rechnung_OID = getRechnungOidByUsers(users.Count);
                            // save
                            _unitOfWork.Repository<AboRechnung>().Insert(abo);
                            _unitOfWork.Repository<AboRechnung>().Save();

                        }
                        else
                        {
                            // update wenn geändert
                            bool change = false;
                            Guid rechId = getRechnungOidByUsers(users.Count);
                            // Only a changed tier invoice or a changed contact triggers an update,
                            // so unchanged abos are not saved again.
                            if (abo.Rechnung_OID != rechId)
                            {
                                abo.Rechnung_OID = rechId;
                                change = true;
                            }
                            if (abo.Kontakt_OID != kontakt.OID)
                            {
                                abo.Kontakt_OID = kontakt.OID;
                                change = true;
                            }
                            if (change)
                            {
                                // save
                                _unitOfWork.Repository<AboRechnung>().Update(abo);
                                _unitOfWork.Repository<AboRechnung>().Save();
                            }
                        }
                        // Skips the deactivation branch for groups that still have billable users.
                        continue;
                    }
                    else
                    {
                        // Kundegruppe ist nicht mehr aktiviert, Aborechnung löschen
                        if (group.Deaktiviert || group.AktivBis != null)
                        {
                            // The abo is removed only if the inactive group still has at least one
                            // non-excluded user of any status; a group without such users keeps
                            // its abo.
                            List<User> groupUsers = allUser.Where(o => o.UserGroup_OID == group.OID && !exclude.Contains(o.Email)).OrderBy(o => o.Email).ToList();
                            if (groupUsers.Any())
                            {
                                KontaktSmallDTO kontakt = getKontaktFromCloudUser(allKontakte, group.Name, group.KundenNr);
                                // remove abo
                                AboRechnung abo = allAbos.FirstOrDefault(x => x.Kontakt_OID == kontakt.OID && x.RepeatType == "yearly");
                                if (abo != null)
                                {
                                    // löschen
                                    _unitOfWork.Repository<AboRechnung>().Delete(abo);
                                    _unitOfWork.Repository<AboRechnung>().Save();
                                }
                            }
                        }

                    }

                }
                // finde Aborechnung ohne Usergroup
                List<string> groupexlude = new List<string>() { "Test", "Prime Software" };
                // Active groups are counted in the database, not from the loaded list. The groups
                // named "Test" and "Prime Software" are left out, which leaves them out of the
                // comparison as well.
                int groups = _unitOfWork.Context.Set<UserGroup>().Where(x => x.Deaktiviert == false && x.AktivBis == null && !groupexlude.Contains(x.Name)).Count();
                int abos = _unitOfWork.Context.Set<AboRechnung>().Where(x => x.RepeatType == "yearly").Count();
                Console.WriteLine("UserGroup: " + groups + " - AboRechnung: " + abos);
                // Any difference, from a missing abo or a leftover one, stops with this message
                // after all changes above are saved.
                if (groups != abos)
                {
                    throw new MsgException("Es fehlt eine Aborechnung, die Anzahl entspricht nicht{nl}" +
                        "Cloud " + groups + " != " + abos + " AboRech.", "Aborechnung");
                }
                // `_umsatz` is shown with two decimals. For example, groups with 1, 2 and 2
                // billable users give 299 + 448 + 448 = 1195.00.
                PrimeMsgBox.Show("Die AboRechnungen wurden erfolgreich aktualisiert.{nl}Umsatz CHF " + _umsatz.ToString("N2") + "{nl}" + groups + " Abos", "AboRechnungen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (MsgException mex)
            {
                // Logged as well as shown, since a stop here can leave the abos partly updated.
                logError(mex.ToString());
                PrimeMsgBox.Show(mex.Message, mex.Titel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps a billable user count of 1 to 5 onto a template invoice OID and adds that tier's
        /// amount to `_umsatz`. The first call loads the five OIDs by fixed invoice numbers into
        /// `_aboRechOID`; `First()` throws if any of them is missing. Each extra user adds 149 to
        /// the amount: 299, 448, 597, 746, 895. For example, 3 users add 597 and return index 2.
        /// Counts above 5 throw a `MsgException` naming the count; 0 never arrives, because callers
        /// check `users.Any()` first.
        /// </summary>
        private Guid getRechnungOidByUsers(int users)
        {
            if (_aboRechOID.Count == 0)
            {
                _aboRechOID.Add(_unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.RechnungsNr == 5010).ProjectTo<RechnungDTO>().First().OID);
                _aboRechOID.Add(_unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.RechnungsNr == 4542).ProjectTo<RechnungDTO>().First().OID);
                _aboRechOID.Add(_unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.RechnungsNr == 4301).ProjectTo<RechnungDTO>().First().OID);
                _aboRechOID.Add(_unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.RechnungsNr == 6600).ProjectTo<RechnungDTO>().First().OID);
                _aboRechOID.Add(_unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.RechnungsNr == 6601).ProjectTo<RechnungDTO>().First().OID);
            }
            if (users == 1)
            {
                _umsatz += 299;
                return _aboRechOID[0];
            }
            else if (users == 2)
            {
                _umsatz += 448;
                return _aboRechOID[1];
            }
            else if (users == 3)
            {
                _umsatz += 597;
                return _aboRechOID[2];
            }
            else if (users == 4)
            {
                _umsatz += 746;
                return _aboRechOID[3];
            }
            else if (users == 5)
            {
                _umsatz += 895;
                return _aboRechOID[4];
            }
            throw new MsgException("GetRechnungOidByUsers OID für '" + users.ToString() + "' Users noch nicht definiert!", "getRechnungOidByUsers");
        }

        /// <summary>
        /// Returns the invoice's day and month in next calendar year. For example, an invoice on 15
        /// March gives 15 March of next year, whatever today's date is. The `ToShortDateString` and
        /// `Parse` round trip uses the current culture and keeps only the date. An invoice on 29
        /// February throws in a year that is not a leap year, because that date cannot be built.
        /// </summary>
        private DateTime getNextDatum(DateTime rechdatum)
        {
            // nächste Erstellung
            DateTime datum = DateTime.Parse(new DateTime(DateTime.Now.Year, rechdatum.Month, rechdatum.Day).ToShortDateString());
            return datum.AddYears(1);
        }

        /// <summary>
        /// Finds the contact's earliest invoice, by `RechnungsNr`, that has a position whose text
        /// starts with "Cloud Lizenz". Invoices with status code 300 are ignored. Positions are
        /// queried separately for each invoice. An invoice with several matching positions is added
        /// several times, but `First()` still returns the lowest number. With no match, the company
        /// name is copied to the clipboard and a `MsgException` is raised.
        /// </summary>
        private RechnungDTO getFirstRechnungForCloud(KontaktSmallDTO kontakt)
        {
            List<RechnungDTO> list = new List<RechnungDTO>();
            List<RechnungDTO> rechnungen = _unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.Kontakt_OID == kontakt.OID && x.RechnungStatus.Code != 300).OrderBy(o => o.RechnungsNr).ProjectTo<RechnungDTO>().ToList();
            foreach (RechnungDTO rechnung in rechnungen)
            {
                List<RechnungArtikelSmallDTO> posList = _unitOfWork.Context.Set<RechnungArtikel>().Where(x => x.UserView == UnitOfWork.UserView && x.Rechnung_OID == rechnung.OID).ProjectTo<RechnungArtikelSmallDTO>().ToList();
                foreach (RechnungArtikelSmallDTO pos in posList)
                {
                    if (pos.Text.StartsWith("Cloud Lizenz"))
                    {
                        list.Add(rechnung);
                        System.Console.WriteLine(rechnung.RechnungsNr.ToString() + " " + rechnung.Datum.ToString() + " " + rechnung.Betrag.ToString());
                    }
                }
            }
            if (list.Count==0)
            {
                StringFactory.SetClipboard(kontakt.Firma);
                throw new MsgException("Es wurden keine Rechnungen für Kunde '" + kontakt.Firma + "' gefunden.", "Rechnungen");
            }
            return list.First();
        }

        /// <summary>
        /// Returns true and the first invoice whose status code is in the `offen` list. The query
        /// has no ordering, so which one is "first" with several open invoices depends on the
        /// database. An invoice without a status never counts as open.
        /// </summary>
        private bool hatKontaktOffeneRechnung(KontaktSmallDTO kontakt, out RechnungDTO offeneRechnung)
        {
            List<int> offen = new List<int>() { 100, 400, 500, 600, 700, 800, 900, 1100, 1400, 1500 };
            List<RechnungDTO> rechnungen = _unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.Kontakt_OID == kontakt.OID).ProjectTo<RechnungDTO>().ToList();
            foreach (RechnungDTO rechnung in rechnungen)
            {
                if (rechnung.RechnungStatus.HasValue && offen.Contains(rechnung.RechnungStatus.Value))
                {
                    offeneRechnung = rechnung;
                    return true;
                }
            }
            // not found
            offeneRechnung = null;
            return false;
        }



        /// <summary>
        /// Requires exactly one contact with the given `KundenNr`; `group` is used only in the
        /// error text. With zero or several matches, the number is copied to the clipboard and a
        /// `MsgException` is raised, which stops the calling handler.
        /// </summary>
        private KontaktSmallDTO getKontaktFromCloudUser(List<KontaktSmallDTO> kontakte, string group, long kundenNr)
        {
            List<KontaktSmallDTO> list = kontakte.Where(x => x.KundenNr == kundenNr).ToList();
            if (list.Count == 0)
            {
                StringFactory.SetClipboard(kundenNr.ToString());
                throw new MsgException("Für die KundenNr '" + kundenNr.ToString() + "' wurde kein Kontakt gefunden.(" + group + ")", "Kontakt");
            }
            else if (list.Count > 1)
            {
                StringFactory.SetClipboard(kundenNr.ToString());
                throw new MsgException("Für die KundenNr '" + kundenNr.ToString() + "' wurden mehr als ein Kontakt gefunden.(" + group + ")", "Kontakt");
            }
            KontaktSmallDTO ret = list.First();
            System.Console.WriteLine(ret.KundenNr.ToString() + " " + ret.Email + " " + ret.Firma);
            return ret;
        }

        #region user Adminbereich

        /// <summary>
        /// Sets the typed password for the selected user and shows it in the confirmation. An empty
        /// input is passed on unchanged.
        /// </summary>
        private void buttonSetPassword_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Password neu setzen?", "Password", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string newPassword = InputForm.InputText;

            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.SetUserPassword(useroid, newPassword);
            PrimeMsgBox.Show("Das Passwort vom User '" + ((User)primeMultiColumnUser.SelectedItem).Username + "' wurde auf '" + newPassword + "' gesetzt.", "User", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Assigns a new `KundenNr` to the selected group, which the subscription and cancellation
        /// lookups use to find its contact.
        /// </summary>
        private void buttonSetKundenNr_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("KundenNr neu setzen?", "KundenNr", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // `long.Parse` throws on empty or non-numeric input before anything is changed.
            long newNr = long.Parse(InputForm.InputText);

            Guid groupoid = (Guid)primeMultiColumnKunden.SelectedValue;
            _loginFactory.SetUserGroupKundenNr(groupoid, newNr);
            PrimeMsgBox.Show("Die KundenNr wurde neu gesetzt.", "KundenNr", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion

        /// <summary>
        /// Sets `AktivBis` for the selected group and its users. Empty input passes null, which
        /// removes the end date and lets the subscription check bill the group again.
        /// </summary>
        private void ButtonEndDate_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Aktiv bis Datum setzen", "Aktiv bis", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            DateTime? newDate = null;
            if (!(string.IsNullOrEmpty(InputForm.InputText)))
            {
                // Parsed with the current culture, so the date format follows the machine's
                // regional settings.
                newDate = DateTime.Parse(InputForm.InputText);
            }

            Guid groupoid = (Guid)primeMultiColumnKunden.SelectedValue;
            _loginFactory.SetGroupAndUserAktivBis(groupoid, newDate);
            PrimeMsgBox.Show("Enddatum wurde gesetzt.", "Aktiv bis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Sets `AktivBis` for the selected user only. Unlike the group version, empty input is not
        /// treated as "no date", and `DateTime.Parse` throws on it.
        /// </summary>
        private void buttonEndDateUser_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Aktiv bis Datum setzen", "Aktiv bis", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            DateTime newDate = DateTime.Parse(InputForm.InputText);

            Guid useroid = (Guid)primeMultiColumnUser.SelectedValue;
            _loginFactory.SetUserAktivBis(useroid, newDate);
            PrimeMsgBox.Show("Enddatum wurde gesetzt.", "Aktiv bis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Deletes all Azure files of the selected customer after a password prompt and a
        /// confirmation. It works only for deactivated groups. Every blob in the container named
        /// after the group is deleted one by one, then the container itself. The group and its
        /// users stay in the database.
        /// </summary>
        private void buttonDelKunde_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Passwort?", "Passwort", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            if (InputForm.InputText == "<ADMIN_PASSWORD>")
            {
                AzureStorageFactory azure = new AzureStorageFactory();
                UserGroup group = _unitOfWork.Repository<UserGroup>().GetByID(primeMultiColumnKunden.SelectedValue);
                // A group that is still active, or no selection at all, ends the handler without
                // any message.
                if (group != null && group.Deaktiviert)
                {
                    if (PrimeMsgBox.Show("Kunde '" + group.Name + "' wirklich löschen?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        string containerName = group.Name;
                        azure.SetContainer(containerName);
                        string[] blobs = azure.ListBlob(containerName);
                        foreach (string item in blobs)
                        {
                            azure.DeleteBlob(containerName, item);
                        }
                        azure.DeleteContainer(containerName);
                        PrimeMsgBox.Show("Alle Files wurden erfolgreich gelöscht.", "Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the container summary from `InfoContainer` for the selected group; `SetContainer`
        /// is called with the group name first, as in the delete handlers.
        /// </summary>
        private void buttonKundeInfo_Click(object sender, EventArgs e)
        {
            AzureStorageFactory azure = new AzureStorageFactory();
            UserGroup group = _unitOfWork.Repository<UserGroup>().GetByID(primeMultiColumnKunden.SelectedValue);
            if (group != null)
            {
                string containerName = group.Name;
                azure.SetContainer(containerName);
                string ret = azure.InfoContainer(containerName);
                PrimeMsgBox.Show(ret, "KundenInfo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// After the password check, collects the container summary of every deactivated group into
        /// one text, with a dashed separator after each. It appends that text to a `KundenInfo.txt`
        /// temp file and opens it. Nothing is deleted here. `AppendAllText` adds to whatever the
        /// file already holds.
        /// </summary>
        private void buttonDeleteAlte_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Passwort?", "Passwort", false, "") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            if (InputForm.InputText == "<ADMIN_PASSWORD>")
            {
                string ret = "";
                AzureStorageFactory azure = new AzureStorageFactory();
                IEnumerable<UserGroup> allGroups = _unitOfWork.Repository<UserGroup>().Get(p => p.Deaktiviert == true);
                foreach (UserGroup group in allGroups)
                {
                    if (group.Deaktiviert)
                    {
                        string containerName = group.Name;
                        azure.SetContainer(containerName);
                        ret += azure.InfoContainer(containerName);
                        ret += "----------------------------------------------------------" + Environment.NewLine;
                    }
                }
                // export
                string path = FileFactory.GetTempPathWithFile("KundenInfo.txt", false);
                System.IO.File.AppendAllText(path, ret);
                FileStart.Start(path);
            }
        }

        /// <summary>
        /// Builds a newsletter CSV from contacts with at least one status-200 invoice dated in the
        /// last 18 months. Each address appears once, one address is left out, and two fixed
        /// recipients are always added. The file is written to the temp folder and that folder is
        /// opened.
        /// </summary>
        private void buttonActivKundenExport_Click(object sender, EventArgs e)
        {
            List<string> exclude = new List<string>() { "rechnung@customer.example", };

            DateTime time1year = System.DateTime.Now.AddYears(-1);
            // Goes back six months from a date one year ago, so the cut-off is 18 months before
            // today.
            DateTime time6months = time1year.AddMonths(-6);

            List<KontaktSmallDTO> allAktivKunden = new List<KontaktSmallDTO>();
            List<KontaktSmallDTO> allKontakte = _unitOfWork.Context.Set<Kontakt>().Where(x => x.UserView == UnitOfWork.UserView).ProjectTo<KontaktSmallDTO>().ToList();
            List<Rechnung> allRechnungen = _unitOfWork.Context.Set<Rechnung>().Where(x => x.UserView == UnitOfWork.UserView && x.Datum >= time6months && x.RechnungStatus.Code == 200).ToList();

            // sammel
            foreach (Rechnung rechnung in allRechnungen)
            {
                // The matching contact is searched in the in-memory list for each invoice, so
                // several invoices of one contact are looked up several times.
                KontaktSmallDTO kontakt = allKontakte.Where(x => x.OID == rechnung.Kontakt_OID).ToList().FirstOrDefault();
                // Duplicates are detected by exact e-mail comparison, which is case-sensitive.
                if (kontakt != null && !allAktivKunden.Exists(k => k.Email == kontakt.Email))
                {
                    // exclude
                    if (!exclude.Exists(k => k == kontakt.Email))
                    {
                        allAktivKunden.Add(kontakt);
                    }
                }
            }
            // immer dabei
            KontaktSmallDTO owner = new KontaktSmallDTO() { Anrede = "Herr", Vorname = "Max", Name = "Muster", Email = "owner@software.example" };
            KontaktSmallDTO office = new KontaktSmallDTO() { Anrede = "Frau", Vorname = "Anna", Name = "Muster", Email = "office@software.example" };
            if (!allAktivKunden.Exists(k => k.Email == owner.Email))
            {
                allAktivKunden.Add(owner);
            }
            if (!allAktivKunden.Exists(k => k.Email == office.Email))
            {
                allAktivKunden.Add(office);
            }

            // export
            string file = FileFactory.GetTempPathWithFile("AktiveKunden.csv", false);
            // The second column, headed `Vorname`, receives the salutation phrase chosen below,
            // and `Nachname` receives the contact's `Name`.
            string csv = "\"Email\",\"Vorname\",\"Nachname\""+Environment.NewLine;
            foreach (KontaktSmallDTO kontakt in allAktivKunden)
            {
                // The neutral salutation is used for any `Anrede` other than "Herr" or "Frau",
                // including an empty one.
                string anrede = "Sehr geehrte Damen und Herren";
                if (kontakt.Anrede.Trim() == "Herr")
                {
                    anrede = "Sehr geehrter Herr";
                }
                if (kontakt.Anrede.Trim() == "Frau")
                {
                    anrede = "Sehr geehrte Frau";
                }
                csv += "\"" + kontakt.Email.Trim() + "\",\"" + anrede.Trim() + "\",\"" + kontakt.Name.Trim() + "\"" + Environment.NewLine;
            }
            // `Encoding.UTF8` writes a byte order mark at the start of the file.
            System.IO.File.WriteAllText(file, csv, System.Text.Encoding.UTF8);
            FileStart.Start(System.IO.Path.GetDirectoryName(file));
        }

        /// <summary>
        /// Creates a voucher code. It appends a "code|amount#text" line to `GutscheinCodes.txt`
        /// next to the executable and copies a customer-ready sentence with the positive amount and
        /// the code to the clipboard.
        /// </summary>
        private void buttonGutschein_Click(object sender, EventArgs e)
        {
            if (InputForm.Show("Betrag", "Gutschein", false, "100.00") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // The amount is parsed with the current culture and stored negated. For example, the
            // default 100.00 is written to the file as -100.00 in N2 format, while the clipboard
            // sentence negates it again and shows 100.00.
            decimal betrag = decimal.Parse(InputForm.InputText) * -1;

            if (InputForm.Show("Text", "Gutschein", false, "Gutschrift Einzelplatz-Lizenz") != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // The text is trimmed and written after the `#` separator without further changes.
            string text = InputForm.InputText.Trim();

            // code random generieren
            string code = StringFactory.GetRandomGutscheinString();
            // code in Datei erfassen
            System.IO.File.AppendAllText(Application.StartupPath + "\\GutscheinCodes.txt", code + "|" + betrag.ToString("N2") + "#" + text + Environment.NewLine, System.Text.Encoding.UTF8);

            // auf Zwischenablage Codieren und Kunden senden
            StringFactory.SetClipboard("Wir können Ihnen eine Gutschrift von CHF " + (betrag * -1).ToString("N2") + " auf Ihre Bestellung anbieten.{nl}" +
                "Verwenden Sie dazu bei der Bestellung folgenden Gutscheincode:{nl}" +
                code + "{nl}");

            // nachricht
            PrimeMsgBox.Show("Der Gutschein wurde erstellt.{nl}Code ist in der Zwischenablage.", "Gutschein", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


    }
}
