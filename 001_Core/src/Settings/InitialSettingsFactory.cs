/*
 * Keeps application settings in a static in-memory registry and synchronizes it with the Setting
 * table for the current UserView. LoadSettingMenuData first maps menu OIDs to Tops values.
 * InitSetting then registers definitions, and DefaultSetting, SetHelpTextSetting and
 * SetDataSetting add details to them. LoadDbSettings merges stored rows into the registry, removes
 * duplicate rows, inserts missing ones and forces explicit defaults. UpdateDbSettings writes back
 * changed values. Menu repository, registry and menu map are static, so every instance shares
 * them, and the map must be loaded before any lookup by Tops.
 */
using AutoMapper.QueryableExtensions;
using Core.Forms;
using DataAccess.DAL;
using DataAccess.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Core.Settings
{
    public class InitialSettingsFactory
    {
        protected IUnitOfWork _unitOfWork;
        /// <summary>
        /// Static and reassigned by every constructor, so static methods use the repository of the
        /// most recently constructed instance.
        /// </summary>
        private static DataAccess.DAL.IRepository<SettingMenu> _settingmenu;
        /// <summary>
        /// Null until LoadSettingMenuData runs, so GetSettingData and InitSetting throw if they are
        /// called before it.
        /// </summary>
        private static Dictionary<Guid, SettingsFactory.Tops> _settingsmenuTops;
        /// <summary>
        /// Set by UpdateDbSettings when ShowWaehrungen changes; nothing in this class resets it.
        /// </summary>
        public static bool IsRestartNeeded = false;
        /// <summary>
        /// Table name used to build the raw SQL delete, insert and update statements.
        /// </summary>
        private readonly string _tablename;
        /// <summary>
        /// Registry of every setting definition, shared across instances; entries are only added
        /// here, never removed.
        /// </summary>
        private static readonly List<PrimeDataSetting> _data = new List<PrimeDataSetting>();

        /// <summary>
        /// The table name and menu repository are assigned before GetAll so that it can use the
        /// repository.
        /// </summary>
        public InitialSettingsFactory(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _tablename = this._unitOfWork.Repository<Setting>().GetTableName();
            _settingmenu = this._unitOfWork.Repository<SettingMenu>();
            GetAll();
        }

        /// <summary>
        /// The base version only raises the static loaded flag; it is virtual so derived classes
        /// can extend it.
        /// </summary>
        public virtual void InitSettings()
        {
            UnitOfWork.IsSettingsLoaded = true;
        }

        public void GetAll()
        {
            var all = _settingmenu.GetAll();
        }
         public void LoadSettingMenuData()
        {
            // The map is rebuilt from scratch on each call, so menus removed since the last load
            // disappear from it.
            _settingsmenuTops = new Dictionary<Guid, SettingsFactory.Tops>();
            foreach (var c in _settingmenu.GetAll())
            {
                try
                {
                    // Enum.Parse throws for keys that are not Tops names, and Add throws for a
                    // repeated OID; the empty catch skips those rows, so the map holds only
                    // parseable, first-seen menus.
                    _settingsmenuTops.Add(c.OID, (SettingsFactory.Tops)Enum.Parse(typeof(SettingsFactory.Tops), c.Key));
                }
                catch {}
            }
        }

        public static Guid GetSettingsMenuOid(SettingsFactory.Tops key)
        {
            // Matches on key alone, ignoring parent, and returns the first hit; Guid.Empty means
            // no menu carries this key.
            var menu = _settingmenu.GetLocal(s => s.Key == key.ToString()).FirstOrDefault();
            if (menu != null)
            {
                return menu.OID;
            }
            return Guid.Empty;
        }
        
        public static List<PrimeDataSetting> GetAllSettingData()
        {
            // Returns the live list, so changes a caller makes to it or its items change the
            // registry itself.
            return _data;
        }

        public static PrimeDataSetting GetSettingData(SettingsFactory.Tops top, SettingsFactory.Keys key)
        {
            var useroid = SettingsFactory.GetUserOid(top, key);
            // First throws if no loaded menu maps to this top.
            Guid parent = _settingsmenuTops.First(o => o.Value == top).Key;
            // A setting is identified by the triple of key, menu OID and user OID; the same key
            // under another menu or user is a separate entry.
            return _data.FirstOrDefault(s => s.Key == key.ToString() && s.SettingMenu_OID == parent && s.User_OID == useroid);
        }

        public void InitSettingMenu(int sort, SettingsFactory.Tops key, string name, Guid? parent = null)
        {
            // Menus are matched by key together with parent, so the same key under two parents
            // gives two rows.
            var menu = _settingmenu.GetLocal(o => o.Key == key.ToString() && o.Parent_OID == parent).FirstOrDefault();
            if (menu != null)
            {
                // Only name or sort can differ here, because key and parent already matched;
                // unchanged menus cause no update.
                if (menu.Name != name || menu.Sort != sort)
                {
                    menu.Key = key.ToString();
                    menu.Name = name;
                    menu.Sort = sort;
                    menu.Parent_OID = parent;
                    _settingmenu.Update(menu);
                }
            }
            else
            {
                var n = _settingmenu.Create();
                n.Key = key.ToString();
                n.Name = name;
                n.Sort = sort;
                n.Parent_OID = parent;
                _settingmenu.Insert(n);
            }
        }

        public void InitSetting(int sort, int column, SettingsFactory.Keys key, string name, bool required, string type, string beschreibung, Guid? parent)
        { 
            // A null parent registers nothing.
            if (parent != null)
            {
                // Throws KeyNotFoundException if the parent OID was not loaded into the menu map.
                SettingsFactory.Tops top = _settingsmenuTops[(Guid)parent];

                var data = InitialSettingsFactory.GetSettingData(top, key);
                // An existing entry is left as it is, so repeated calls add no duplicates and the
                // first registration's name, type and sort remain.
                if (data == null)
                {
                    PrimeDataSetting d = new PrimeDataSetting();
                    d.OID = Guid.NewGuid();
                    d.Key = key.ToString();
                    d.Name = name;
                    // A null Value marks the entry as not yet found in the database;
                    // LoadDbSettings relies on this.
                    d.Value = null;
                    d.Required = required;
                    d.Fieldtype = type;
                    d.Beschreibung = beschreibung;
                    d.Sort = sort;

                    d.User_OID = SettingsFactory.GetUserOid(top, key);
                    d.ColumnIndex = column;
                    d.SettingMenu_OID = parent;
                    d.MenuKey = top.ToString();

                    _data.Add(d);
                }
            }
        }

        public void CleanMenu(string top)
        {
            var menus = _settingmenu.GetLocal(o => o.Key == top).ToList();
            foreach (var menu in menus)
            {
                _settingmenu.Delete(menu);
            }
        }

        public void CleanSetting(string top, string key)
        {
            // Selects rows of the current UserView with this key under a menu whose key is top,
            // then deletes each one by OID with raw SQL.
            var exits = _unitOfWork.Context.Set<Setting>().Where(o => o.UserView == UnitOfWork.UserView && o.Key == key && o.SettingMenu.Key == top).ProjectTo<DataAccess.DTO.SettingDTO>().ToList();
            foreach (var setting in exits)
            {
                string script = DataAccess.Utilities.SqlFactory.GetDeleteSql(_tablename, setting.OID, "OID");
                this._unitOfWork.ExecuteSqlCommand(script);
            }
        }

        public void DefaultSetting(SettingsFactory.Tops top, SettingsFactory.Keys key, string value, bool explizit = false)
        {
            var data = InitialSettingsFactory.GetSettingData(top, key);
            if (data != null)
            {
                data.Default = value;
                data.Explicit = explizit;
            }
            else
            {
                // DefaultSetting must follow InitSetting for the same top and key; otherwise a
                // message box reports that no InitSetting was made.
                PrimeMsgBox.Show("Entwicklungsfehler '" + key.ToString() + "' es wurde kein InitSetting gesetzt!", "Setting Error");
            }
        }

        public void SetHelpTextSetting(SettingsFactory.Tops top, SettingsFactory.Keys key, string text)
        {
            var data = InitialSettingsFactory.GetSettingData(top, key);
            if (data != null)
            {
                data.Fieldhelp = text;
            }
        }

        public void SetDataSetting(SettingsFactory.Tops top, SettingsFactory.Keys key, List<PrimeData> data)
        {
            var setting = InitialSettingsFactory.GetSettingData(top, key);
            if (setting != null)
            {
                // The list is stored as a JSON string; when no entry is registered, the data is
                // silently dropped.
                setting.Fielddata = JsonConvert.SerializeObject(data);
            }
        }

        public void LoadDbSettings()
        {
            var added = new List<string>();
            // Sorting by DateModified ascending means that, among duplicates, the oldest row is
            // kept.
            var settings = _unitOfWork.Context.Set<Setting>().Where(o => o.UserView == UnitOfWork.UserView).OrderBy(o => o.DateModified).ProjectTo<DataAccess.DTO.SettingDTO>().ToList();

            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    // The composite string acts as the identity. Example: two rows with the same
                    // key, menu and user, modified at t1 < t2; the t1 row is recorded, and the t2
                    // row is deleted.
                    if (!added.Contains(setting.Key + setting.SettingMenu_OID.ToString() + setting.User_OID.ToString()))
                    {
                        added.Add(setting.Key + setting.SettingMenu_OID.ToString() + setting.User_OID.ToString());
                    }
                    else
                    {
                        var script = DataAccess.Utilities.SqlFactory.GetDeleteSql(_tablename, setting.OID, "OID");
                        if (script != "")
                        {
                            this._unitOfWork.ExecuteSqlCommand(script);
                        }
                        // Deleted duplicates must not feed the registry, so the loop moves on.
                        continue;
                    }

                    var data = _data.FirstOrDefault(s => s.Key == setting.Key.ToString() && s.SettingMenu_OID == setting.SettingMenu_OID && s.User_OID == setting.User_OID);
                    if (data != null)
                    {
                        // Taking the database OID lets later UPDATE statements target the existing
                        // row.
                        data.OID = setting.OID;
                        data.Value = setting.Value;
                    }
                }
            }

            string script1 = "";
            foreach (var setting in _data)
            {
                // A Value that is still null means no stored row supplied a value, so one is
                // inserted using the default, or an empty string when there is no default.
                if(setting.Value == null)
                {
                    setting.Value = setting.Default;
                    if (setting.Value == null)
                    {
                        setting.Value = "";
                    }

                    var entity = AutoMapper.Mapper.Map<Setting>(setting);
                    script1 = script1 + DataAccess.Utilities.SqlFactory.GetInsertSqlFromEntity<Setting>(entity, _tablename) + Environment.NewLine;
                }

                // Explicit settings always revert to their default. Example: default "5", stored
                // "7" gives Value "5" and an UPDATE by OID.
                if(setting.Explicit == true && setting.Value != setting.Default)
                {
                    setting.Value = setting.Default;
                    var entity = AutoMapper.Mapper.Map<Setting>(setting);
                    script1 = script1 + DataAccess.Utilities.SqlFactory.GetUpdateSqlFromEntity<Setting>(entity, setting.OID, _tablename) + Environment.NewLine;
                }
            }

            // All inserts and updates go out as one batched command, and only when there is
            // something to run.
            if (script1 != "")
            {
                this._unitOfWork.ExecuteSqlCommand(script1);
            }
        }
        
        public void UpdateDbSettings(List<PrimeDataSetting> save)
        {
            var script = "";
            
            var settings = _unitOfWork.Context.Set<Setting>().Where(o => o.UserView == UnitOfWork.UserView).ProjectTo<DataAccess.DTO.SettingDTO>().ToList();
            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    // Matches saved entries to stored rows by the same key, menu and user triple
                    // that LoadDbSettings uses.
                    var data = save.FirstOrDefault(s => s.Key == setting.Key.ToString() && s.SettingMenu_OID == setting.SettingMenu_OID && s.User_OID == setting.User_OID);
                    if (data != null)
                    {
                        if (data.Value != setting.Value)
                        {
                            setting.Value = data.Value;
                            // Single quotes are doubled to form a SQL string literal, e.g. it's
                            // becomes 'it''s'; only the Value column is updated.
                            script = script + DataAccess.Utilities.SqlFactory.GetUpdateSqlFromVar("Value", "'" + data.Value.Replace("'", "''") + "'", setting.OID, _tablename) + Environment.NewLine;
                            if (setting.Key == "ShowWaehrungen")
                            {
                                IsRestartNeeded = true;
                            }
                        }
                    }
                }
            }
            
            if (script != "")
            {
                this._unitOfWork.ExecuteSqlCommand(script);
            }
        }

        public void CheckRoleExist(string name, string beschreibung)
        {
            // SingleOrDefault throws if more than one role has this name.
            var exists = this._unitOfWork.Context.Set<Role>().SingleOrDefault(s => s.Name == name);
            if (exists == null)
            {
                Role n = new Role()
                {
                    Name = name,
                    Beschreibung = beschreibung
                };
                _unitOfWork.Repository<Role>().Insert(n);
                _unitOfWork.Save();
            }
            else
            {
                // Name already matches, so in effect only the description changes; both branches
                // save immediately.
                exists.Name = name;
                exists.Beschreibung = beschreibung;
                _unitOfWork.Repository<Role>().Update(exists);
                _unitOfWork.Save();
            }
        }
    }

    /// <summary>
    /// Plain holder pairing a Tops and Keys setting with a wizard number and a column index.
    /// </summary>
    public class SettingsWizardData
    {
        public int WizardInt { get; set; }
        public int Column { get; set; }
        public SettingsFactory.Tops Top { get; set; }
        public SettingsFactory.Keys Key { get; set; }
    }
}
