/*
 * Handles login and user administration for a desktop program. IsUserPassword checks a username
 * and password against User rows through the injected unit of work. On success it keeps a copy of
 * the user and its roles in static fields, which the static getters, IsPassword, SetPassword and
 * IsUserRole read for the rest of the process, so those give user-specific answers only after a
 * successful login. CheckLogin drives that login through a Login dialog when UnitOfWork.IsCloud()
 * is true, and the static flags report which check the last attempt failed. The remaining instance
 * methods edit users and groups (passwords, status, expiry dates, customer numbers, sessions) and
 * save through repositories, sharing the expiry rule in _isValidGueltigBis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Forms;
using Core.License;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using DataAccess.Utilities;

namespace Core.Login
{
    public class LoginFactory
    {
        #region Attributes


        /// <summary>
        /// IsUserRole compares these member names case-insensitively with stored Role.Name strings,
        /// so renaming a member changes which stored role it matches.
        /// </summary>
        public enum Roles
        {
            UserAdmin,
            ExportAdmin,
            ImportAdmin,
            OffertenAdmin,
            RechnungenAdmin,
            KontakteAdmin,
            ArtikelAdmin,
            StatusAdmin,
            DokumenteAdmin,
            OffeneRechnungenAdmin,
            SettingsAdmin,
            ListenAdmin,
            FirmaAdmin,
            StatistikAdmin,
            SammelRechnungAdmin,
            // geprüft von den Domain-Klassen
            Bankeinzahlung
        }

        /// <summary>
        /// Copy of the logged-in user, set by a successful IsUserPassword; static, so every
        /// instance sees it, and null until then.
        /// </summary>
        private static User _user;
        /// <summary>
        /// Copies of the roles assigned to the logged-in user, rebuilt from scratch on every
        /// successful login.
        /// </summary>
        private static List<Role> _roles;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// These three flags and UserSessionPC are set by IsUserPassword so the caller can tell
        /// which check rejected the last attempt.
        /// </summary>
        public static bool IsUserSession = false;
        public static bool IsUserName = false;
        public static bool IsUserPass = false;
        public static string UserSessionPC = "";
        /// <summary>
        /// Starts as "DE" and is replaced by the user's Sprache only when that value is not blank.
        /// </summary>
        private static string _sprache = "DE";
        private static readonly string _regpath = RegistryFactory.GetDefaultPath();
        private static readonly string _regkeyLastUser = "LastLoginUser";
        private static readonly string _regkeyLastPass = "LastLoginPass";
        /// <summary>
        /// One shared instance both encrypts values for comparison and storage and decrypts stored
        /// passwords in IsUserPassword.
        /// </summary>
        private static readonly CryptFactory _crypt = new CryptFactory();

        protected static readonly LogFactory _log =
            new LogFactory(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructor


        public LoginFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }


        #endregion

        #region functions

        /// <summary>
        /// Joins first and last name with one space; if no user is logged in or either part is
        /// null, the caller's errortext comes back instead.
        /// </summary>
        public static string GetUserVornameName(string errortext)
        {
            if (_user?.Vorname != null && _user.Name != null)
            {
                return _user.Vorname + " " + _user.Name;
            }

            return errortext;
        }

        /// <summary>
        /// Returns errortext when no user is logged in or the cached user has no Funktion.
        /// </summary>
        public static string GetUserFunktion(string errortext)
        {
            if (_user?.Funktion != null)
            {
                return _user.Funktion;
            }

            return errortext;
        }

        public static User GetUser()
        {
            return _user;
        }

        public static string GetSprache()
        {
            return _sprache;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the cached user's email; false when no one is
        /// logged in.
        /// </summary>
        public bool IsUserEmail(string email)
        {
            if (_user?.Email != null && _user.Email == email)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Encrypts the input and compares it with the cached ciphertext, so it matches only if
        /// Encrypt yields the same text for the same input.
        /// </summary>
        public bool IsPassword(string pass)
        {
            if (_user?.Password != null && _user.Password == _crypt.Encrypt(pass))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads a fresh row by the cached user's OID, sets the new encrypted password, updates the
        /// change date and counter, and clears ResetPass so CheckLogin stops asking for a change;
        /// false when no one is logged in.
        /// </summary>
        public bool SetPassword(string pass)
        {
            if (_user != null)
            {
                var use = _unitOfWork.Repository<User>().GetByID(_user.OID);
                use.Password = _crypt.Encrypt(pass);
                use.LastPassChange = DateTime.Now;
                use.CountPassChange += 1;
                use.ResetPass = false;
                _unitOfWork.Repository<User>().Update(use);
                _unitOfWork.Repository<User>().Save();
                // IsPassword checks against the logged-in user's copy
                _user.Password = use.Password;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the plain username under the current-user registry path.
        /// </summary>
        public static void SetLastLoginUser(string user)
        {
            RegistryFactory.SetCU(_regpath, _regkeyLastUser, user);
        }

        public static string GetLastLoginUser()
        {
            // Returns an empty string when no username has been stored yet.
            return RegistryFactory.GetCU(_regpath, _regkeyLastUser, "");
        }

        public static void SetLastLoginPass(string pass)
        {
            // Only the encrypted form of the password is written to the registry.
            RegistryFactory.SetCU(_regpath, _regkeyLastPass, _crypt.Encrypt(pass));
        }

        /// <summary>
        /// Whatever Decrypt throws, for example on a missing value, is swallowed and turns into an
        /// empty string.
        /// </summary>
        public static string GetLastLoginPass()
        {
            try
            {
                return _crypt.Decrypt(RegistryFactory.GetCU(_regpath, _regkeyLastPass, ""));
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Checks run in order: outside cloud mode every role is granted, then a super admin
        /// license grants all, then a FirmaAdmin role grants all, and only then is the requested
        /// role matched by name. In cloud mode with no login, _roles is null and the answer is
        /// false.
        /// </summary>
        public static bool IsUserRole(Roles role)
        {
            if (!UnitOfWork.IsCloud())
            {
                return true;
            }

            if (LicenseFactory.GetInstance().IsSuperAdmin())
            {
                return true;
            }

            if (_roles != null)
            {
                if (_roles.Any(o => string.Equals(o.Name, Roles.FirmaAdmin.ToString(),
                    StringComparison.CurrentCultureIgnoreCase)))
                {
                    return true;
                }

                if (_roles.Any(o => string.Equals(o.Name, role.ToString(),
                    StringComparison.CurrentCultureIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the user has expired or the user, customer or group flag is set. An unknown
        /// username gives false, and so does any exception, including the one SingleOrDefault
        /// throws when two rows share a username.
        /// </summary>
        public bool IsUserDeaktiviert(string user)
        {
            try
            {
                var login = _unitOfWork.Context.Set<User>().SingleOrDefault(o => o.Username == user);
                if (login != null)
                {
                    // the timer asks again with the same context, which keeps the row it read first
                    _unitOfWork.Context.Entry(login).Reload();
                    if (!_isValidGueltigBis(login))
                    {
                        return true;
                    }

                    if (login.Deaktiviert || login.DeaktiviertKunde || login.UserGroup.Deaktiviert)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                _log.Error("LoginError IsUserDeaktiviert", ex);
                return false;
            }
        }

        /// <summary>
        /// Login check: the user must exist and not be deactivated, must not have expired and must
        /// not hold a session elsewhere, and the decrypted stored password must equal the input. On
        /// success the row is updated and the static user, language and role caches are filled.
        /// </summary>
        public bool IsUserPassword(string user, string pass)
        {
            try
            {
                // Deactivated users, customers or groups are filtered out here, so they end up in
                // the not-found branch below with IsUserName false.
                var login = _unitOfWork.Context.Set<User>().SingleOrDefault(o =>
                    o.Username == user && o.Deaktiviert == false
                                       && o.DeaktiviertKunde == false
                                       && o.UserGroup.Deaktiviert == false);
                if (login != null)
                {
                    _unitOfWork.Context.Entry(login).Reload();
                    IsUserName = true;

                    // An expired user returns false with IsUserName true and leaves IsUserPass as
                    // the previous attempt set it.
                    if (!_isValidGueltigBis(login))
                    {
                        return false;
                    }


                    // A session held elsewhere blocks login and writes the holding PC's name into
                    // UserSessionPC.
                    if (_unitOfWork.IsUserSession(user, out UserSessionPC))
                    {
                        IsUserSession = true;
                        return false;
                    }

                    IsUserSession = false;

                    // An empty stored password is replaced in memory by a fixed default; both
                    // branches below save the row, so the replacement is written back.
                    if (string.IsNullOrEmpty(login.Password))
                    {
                        login.Password = _crypt.Encrypt("DEFAULT_PASSWORD_PLACEHOLDER");
                    }

                    if (_crypt.Decrypt(login.Password) == pass)
                    {
                        IsUserPass = true;

                        // Letzer Login aktuallisieren
                        login.LastLogin = DateTime.Now;
                        login.CountLogin += 1;
                        // The session timestamp comes from the database clock, while LastLogin
                        // uses the local clock.
                        login.Session = _unitOfWork.GetDatabaseUtcDateTime();
                        login.SessionPC = Environment.MachineName;
                        login.SessionID = UnitOfWork.GetComputerSid().ToString();
                        _unitOfWork.Repository<User>().Update(login);
                        _unitOfWork.Repository<User>().Save();

                        // UserView and LoginUserName on UnitOfWork are static, so other code can
                        // read the logged-in group and name from there.
                        UnitOfWork.UserView = login.UserGroup_OID;
                        UnitOfWork.LoginUserName = login.Username;
                        if (!string.IsNullOrWhiteSpace(login.Sprache))
                        {
                            _sprache = login.Sprache;
                        }

                        // Cached as copies rather than as the context's tracked entities.
                        _user = _unitOfWork.Copy(login);
                        _roles = new List<Role>();
                        // Each UserRole link for this user is resolved against the full Role list
                        // loaded by GetRoles.
                        var groups = GetRoles();
                        var urole = _unitOfWork.Context.Set<UserRole>()
                            .Where(o => o.User_OID == login.OID);
                        foreach (var role in urole)
                        {
                            var by = groups.SingleOrDefault(o => o.OID == role.Role_OID);
                            _roles.Add(_unitOfWork.Copy(by));
                        }

                        return true;
                    }

                    // A wrong password is recorded with a timestamp and an incremented fail
                    // counter before returning false.
                    IsUserPass = false;
                    login.LastFail = DateTime.Now;
                    login.CountFail += 1;
                    _unitOfWork.Repository<User>().Update(login);
                    _unitOfWork.Repository<User>().Save();
                    return false;
                }

                // Reached for unknown usernames and for deactivated ones, which the query
                // excluded.
                IsUserName = false;
                IsUserPass = true;
                return false;
            }
            catch (Exception ex)
            {
                _log.Error("LoginError IsUserPassword", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string for unknown, deactivated or expired users and on any exception.
        /// </summary>
        public string GetEmailFromUser(string user)
        {
            try
            {
                var login = _unitOfWork.Context.Set<User>().SingleOrDefault(o =>
                    o.Username == user && o.Deaktiviert == false && o.DeaktiviertKunde == false &&
                    o.UserGroup.Deaktiviert == false);
                if (login != null)
                {
                    if (!_isValidGueltigBis(login))
                    {
                        return "";
                    }

                    return login.Email;
                }

                return "";
            }
            catch (Exception ex)
            {
                _log.Error("LoginError GetEmailFromUser", ex);
                return "";
            }
        }

        /// <summary>
        /// Finds the active user by email, saves a new random 8-character password with ResetPass
        /// set so the next CheckLogin forces a change, then mails it. The save happens before the
        /// mail, so a failed send returns false with the password already changed.
        /// </summary>
        public bool SendNewPassword(string email)
        {
            try
            {
                var login = _unitOfWork.Context.Set<User>().SingleOrDefault(o =>
                    o.Email == email && o.Deaktiviert == false && o.DeaktiviertKunde == false &&
                    o.UserGroup.Deaktiviert == false);
                if (login != null)
                {
                    _unitOfWork.Context.Entry(login).Reload();
                    if (!_isValidGueltigBis(login))
                    {
                        return false;
                    }

                    var pass = StringFactory.GetRandomPasswordString(8);
                    login.Password = _crypt.Encrypt(pass);
                    login.ResetPass = true;
                    _unitOfWork.Repository<User>().Update(login);
                    _unitOfWork.Repository<User>().Save();

                    // Email
                    var mail = new MailFactory();
                    var tmp = "Sehr geehrte Damen und Herren{nl}{nl}" +
                              "Anbei finden Sie Ihr neues Passwort:{nl}" +
                              pass + "{nl}{nl}" +
                              "Freundliche Grüsse{nl}" +
                              "Ihr Nordlicht Team";
                    // The result of SendWebMail becomes the method's result.
                    var ok = mail.SendWebMail(login.Email, login.Vorname + " " + login.Name, "Neues Passwort", tmp, "",
                        "");

                    return ok;
                }

                return false;
            }
            catch (Exception ex)
            {
                _log.Error("LoginError SendNewPassword", ex);
                return false;
            }
        }

        /// <summary>
        /// Outside cloud mode no dialog appears and the result is true. In cloud mode an OK from
        /// the Login dialog is followed by reading _user, so that dialog must leave a logged-in
        /// user behind. The Password dialog then opens when the password is empty, equals the
        /// encrypted default, or was flagged for reset.
        /// </summary>
        public static bool CheckLogin()
        {
            if (UnitOfWork.IsCloud())
            {
                FormFactory.CloseSplashScreen();
                var login = new Login("", "");
                var ok = login.ShowDialog();
                if (ok == DialogResult.OK)
                {
                    if (string.IsNullOrEmpty(_user.Password)
                        || _user.Password == _crypt.Encrypt("DEFAULT_PASSWORD_PLACEHOLDER")
                        || _user.ResetPass)
                    {
                        var pass = new Password();
                        pass.ShowDialog();
                    }

                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Deactivates every user and then every group whose AktivBis lies in the past. Clearing
        /// AktivBis keeps them from being picked up again; for example, an AktivBis of yesterday
        /// becomes Deaktiviert true and AktivBis null. Each entity is saved on its own.
        /// </summary>
        public void CheckAktivBis()
        {
            // Refreshing first makes the checks use current data instead of rows the context
            // already holds.
            _unitOfWork.Repository<User>().RefreshContext();
            var alle = _unitOfWork.Context.Set<User>().Where(o => o.AktivBis != null).ToList();
            foreach (var user in alle)
            {
                if (user.AktivBis < DateTime.Now)
                {
                    user.AktivBis = null;
                    user.Deaktiviert = true;
                    _unitOfWork.Repository<User>().Update(user);
                    _unitOfWork.Repository<User>().Save();
                }
            }

            _unitOfWork.Repository<UserGroup>().RefreshContext();
            var allegroups = _unitOfWork.Context.Set<UserGroup>().Where(o => o.AktivBis != null).ToList();
            foreach (var usergroup in allegroups)
            {
                if (usergroup.AktivBis < DateTime.Now)
                {
                    usergroup.AktivBis = null;
                    usergroup.Deaktiviert = true;
                    _unitOfWork.Repository<UserGroup>().Update(usergroup);
                    _unitOfWork.Repository<UserGroup>().Save();
                }
            }
        }

        /// <summary>
        /// With no user logged in the group id stays Guid.Empty, so only users without a group
        /// match. The fixed address in the filter is always left out of the list.
        /// </summary>
        public List<User> GetUserFromOwnGroup()
        {
            // des current user
            var user = GetUser();
            var groupoid = Guid.Empty;
            if (user != null)
            {
                groupoid = user.UserGroup_OID;
            }

            _unitOfWork.Repository<User>().RefreshContext();
            return _unitOfWork.Context.Set<User>()
                .Where(o => o.UserGroup_OID == groupoid && o.Email != "kunde@vendor.example")
                .OrderBy(o => o.Username).ToList();
        }


        /// <summary>
        /// withdisabled true returns every group; false drops deactivated ones; both are sorted by
        /// Firma.
        /// </summary>
        public List<UserGroup> GetAllUserGroups(bool withdisabled)
        {
            if (withdisabled)
            {
                return _unitOfWork.Context.Set<UserGroup>().OrderBy(o => o.Firma).ToList();
            }

            return _unitOfWork.Context.Set<UserGroup>().Where(w => w.Deaktiviert == false).OrderBy(o => o.Firma)
                .ToList();
        }

        /// <summary>
        /// Without disabled users, only the user's own Deaktiviert flag is checked, not the
        /// customer or group flags.
        /// </summary>
        public List<User> GetAllUsers(bool withdisabled)
        {
            if (withdisabled)
            {
                return _unitOfWork.Context.Set<User>().OrderBy(o => o.Username).ToList();
            }

            return _unitOfWork.Context.Set<User>().Where(w => w.Deaktiviert == false).OrderBy(o => o.Username)
                .ToList();
        }

        /// <summary>
        /// Walks the groups with this customer number and returns true at the first deactivated
        /// group or deactivated user in it. No matching group gives false.
        /// </summary>
        public bool IsUsersOrGroupDisabeld(long kundennr)
        {
            var groups = _unitOfWork.Context.Set<UserGroup>().Where(o => o.KundenNr == kundennr).ToList();
            foreach (var group in groups)
            {
                if (group.Deaktiviert)
                {
                    return true;
                }

                var users = _unitOfWork.Context.Set<User>().Where(o => o.UserGroup_OID == group.OID).ToList();
                foreach (var user in users)
                {
                    if (user.Deaktiviert)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same filtering as GetAllUsers, limited to one group.
        /// </summary>
        public List<User> GetAllUsersFromGroup(Guid groupoid, bool withdisabled)
        {
            if (withdisabled)
            {
                return _unitOfWork.Context.Set<User>().Where(w => w.UserGroup_OID == groupoid)
                    .OrderBy(o => o.Username)
                    .ToList();
            }

            return _unitOfWork.Context.Set<User>()
                .Where(w => w.UserGroup_OID == groupoid && w.Deaktiviert == false).OrderBy(o => o.Username)
                .ToList();
        }

        /// <summary>
        /// Sets the password to null; the next IsUserPassword then writes the fixed default, and
        /// CheckLogin asks for a new one.
        /// </summary>
        public bool ResetUserPassword(Guid oid)
        {
            var login = _unitOfWork.Context.Set<User>().FirstOrDefault(w => w.OID == oid);
            if (login != null)
            {
                login.Password = null;
                _unitOfWork.Repository<User>().Update(login);
                _unitOfWork.Repository<User>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The user with the fixed address cannot be deleted; for it, as for an unknown id, the
        /// result is false.
        /// </summary>
        public bool DeleteUser(Guid oid)
        {
            var login = _unitOfWork.Context.Set<User>()
                .FirstOrDefault(w => w.OID == oid && w.Email != "kunde@vendor.example");
            if (login != null)
            {
                _unitOfWork.Repository<User>().Delete(login);
                _unitOfWork.Repository<User>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike SetPassword, this leaves ResetPass, the change date and the change counter
        /// untouched.
        /// </summary>
        public bool SetUserPassword(Guid oid, string pass)
        {
            var login = _unitOfWork.Context.Set<User>().FirstOrDefault(w => w.OID == oid);
            if (login != null)
            {
                login.Password = _crypt.Encrypt(pass);
                _unitOfWork.Repository<User>().Update(login);
                _unitOfWork.Repository<User>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the three session fields that a successful IsUserPassword fills.
        /// </summary>
        public bool ResetSessionPassword(Guid oid)
        {
            var login = _unitOfWork.Context.Set<User>().FirstOrDefault(w => w.OID == oid);
            if (login != null)
            {
                login.Session = null;
                login.SessionPC = null;
                login.SessionID = null;
                _unitOfWork.Repository<User>().Update(login);
                _unitOfWork.Repository<User>().Save();
                return true;
            }

            return false;
        }

        public bool SetUserGroupKundenNr(Guid oid, long kundenNr)
        {
            var tmp = _unitOfWork.Context.Set<UserGroup>().FirstOrDefault(w => w.OID == oid);
            if (tmp != null)
            {
                tmp.KundenNr = kundenNr;
                _unitOfWork.Repository<UserGroup>().Update(tmp);
                _unitOfWork.Repository<UserGroup>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Group and users are changed in one shared Save, and a null endtime clears the expiry.
        /// The result is true even if no group matches, while users with that group id are still
        /// updated.
        /// </summary>
        public bool SetGroupAndUserAktivBis(Guid oid, DateTime? endtime)
        {
            var group = _unitOfWork.Context.Set<UserGroup>().FirstOrDefault(w => w.OID == oid);
            if (group != null)
            {
                group.AktivBis = endtime;
                _unitOfWork.Repository<UserGroup>().Update(group);
            }

            var alle = _unitOfWork.Context.Set<User>()
                .Where(w => w.UserGroup_OID == oid && w.Email != "kunde@vendor.example");
            foreach (var user in alle)
            {
                user.AktivBis = endtime;
                _unitOfWork.Repository<User>().Update(user);
            }

            _unitOfWork.Save();
            return true;
        }

        /// <summary>
        /// Same as the user part of SetGroupAndUserAktivBis, but for a single user id and always
        /// with a date; the result is true even if no user matches.
        /// </summary>
        public bool SetUserAktivBis(Guid oid, DateTime endtime)
        {
            var alle = _unitOfWork.Context.Set<User>().Where(w => w.OID == oid && w.Email != "kunde@vendor.example");
            foreach (var user in alle)
            {
                user.AktivBis = endtime;
                _unitOfWork.Repository<User>().Update(user);
            }

            _unitOfWork.Save();
            return true;
        }

        /// <summary>
        /// Sets or clears the user's Deaktiviert flag; the user with the fixed address is skipped
        /// and gives false.
        /// </summary>
        public bool SetUserStatus(Guid oid, bool disable)
        {
            var login = _unitOfWork.Context.Set<User>()
                .FirstOrDefault(w => w.OID == oid && w.Email != "kunde@vendor.example");
            if (login != null)
            {
                login.Deaktiviert = disable;
                _unitOfWork.Repository<User>().Update(login);
                _unitOfWork.Repository<User>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Users of a deactivated group fail the login query, since it filters on
        /// UserGroup.Deaktiviert.
        /// </summary>
        public bool SetGroupStatus(Guid oid, bool disable)
        {
            var group = _unitOfWork.Context.Set<UserGroup>().FirstOrDefault(w => w.OID == oid);
            if (group != null)
            {
                group.Deaktiviert = disable;
                _unitOfWork.Repository<UserGroup>().Update(group);
                _unitOfWork.Repository<UserGroup>().Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads every Role; IsUserPassword resolves the user's role links against this list.
        /// </summary>
        public List<Role> GetRoles()
        {
            return _unitOfWork.Context.Set<Role>().ToList();
        }

        /// <summary>
        /// Opens the password dialog modally.
        /// </summary>
        public static void ShowPasswordChange()
        {
            var pass = new Password();
            pass.ShowDialog();
        }

        public static void ShowUserRolesChange()
        {
            var pass = new UserRoles();
            pass.ShowDialog();
        }

        /// <summary>
        /// Valid when neither the user nor its group has an expiry, and invalid when either date
        /// lies in the past. For example, a user without a date in a group that expired yesterday
        /// gives false. login.UserGroup must be loaded and non-null.
        /// </summary>
        private static bool _isValidGueltigBis(User login)
        {
            if (login.AktivBis == null && login.UserGroup.AktivBis == null)
            {
                return true;
            }

            if (login.AktivBis != null && login.AktivBis < DateTime.Now)
            {
                return false;
            }

            if (login.UserGroup.AktivBis != null && login.UserGroup.AktivBis < DateTime.Now)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
