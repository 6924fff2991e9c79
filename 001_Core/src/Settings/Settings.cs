/*
 * Edits application settings in a dialog by keeping every setting row in a shared list, showing a
 * menu tree and binding the selected menu's settings to an edit control. For the selected node, a
 * runtime type is built with one property per setting key, filled from the list and handed to the
 * edit control. Before every selection change and before saving, the property values are copied
 * back into the list, which is then written to the database, followed by reloading the cached
 * settings and field lists. Cancelling, or declining the save prompt on close, rejects the unit of
 * work's pending changes. Other paths export and import setting values as a semicolon-separated
 * file, and hotkeys export the database to a zip file or run an SQL import that ends the
 * application.
 */
using Core.Fields;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Forms;
using Core.Controls;
using Core.Login;
using Core.License;

namespace Core.Settings
{
    public class Settings : BaseForm
    {
        /// <summary>
        /// Set to true just before a deliberate Close() so FormClosing skips its save prompt. It
        /// stays false when the window is closed by other means, such as the title bar.
        /// </summary>
        private bool _close = false;
        /// <summary>
        /// OID string of the menu node whose settings are shown; AfterSelect and
        /// _updateSettingsData both filter _data by it. It is empty before the first selection, and
        /// because a null SettingMenu_OID yields null rather than "", no row matches it at that
        /// point.
        /// </summary>
        private string _nodeText = "";
        /// <summary>
        /// Working copy of all setting rows, rebuilt on every Load; edits land here and
        /// UpdateDbSettings persists it. Being static, it is shared by every instance of this form.
        /// </summary>
        private static List<PrimeDataSetting> _data;
        private InitialSettingsFactory _settingsFactory;

        /// <summary>
        /// InitializeComponent must run first so the controls exist before they are translated and
        /// styled; SuspendLayout and ResumeLayout batch the resulting layout changes.
        /// </summary>
        // SettingsFactory hands over its own unit of work, which must outlive this form: disposed
        // on close, the next opening and every later settings read or write would fail.
        public Settings(IUnitOfWork unitOfWork) : base(unitOfWork, false)
        {
            InitializeComponent();
            // Mono closes a modal form (FormClosing) as soon as a button's DialogResult is set, before
            // the button's Click handler has run; buttonCancel_Click closes the form itself.
            buttonCancel.DialogResult = DialogResult.None;
            StyleFactory.SetWindowStyles(this);
            SuspendLayout();

            SprachFactory.SetControlText(Controls);
            StyleFactory.SetControlStyles(Controls);
            StyleFactory.SetButtonStyles(buttonCancel, StyleFactory.ImageTyp.Cancel, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonSave, StyleFactory.ImageTyp.Save, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonSettingsExport, StyleFactory.ImageTyp.Out, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonSettingsImport, StyleFactory.ImageTyp.In, StyleFactory.ImageSize.Normal);

            StyleFactory.SetGroupBoxStyles(this, groupBoxSettings, StyleFactory.ImageTyp.Settings, "Einstellungen bearbeiten", StyleFactory.ImageSize.Big);
            StyleFactory.SetGroupBoxStyles(groupBoxSettings, groupBoxEdit, StyleFactory.ImageTyp.Edit, "Diese Daten können editiert werden", StyleFactory.ImageSize.Normal);

            ResumeLayout();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            // The factory must load the database settings before GetAllSettingData is copied into
            // _data, because the tree and the edit pages read only from that copy.
            _settingsFactory = new InitialSettingsFactory(_unitOfWork);
            _settingsFactory.LoadDbSettings();

            _data = new List<PrimeDataSetting>(InitialSettingsFactory.GetAllSettingData());
            var dbMenu = _unitOfWork.Repository<SettingMenu>().GetAll();

            treeViewSettings.Font = StyleFactory.FontRegular;
            treeViewSettings.ForeColor = StyleFactory.FontColor;
            treeViewSettings.BackColor = StyleFactory.BackgroundControl;

            // Building the tree from a null parent returns the top-level menus, each with its
            // submenus already attached.
            treeViewSettings.Nodes.AddRange(_loadTree(null));
            treeViewSettings.ExpandAll();
            // Setting SelectedNode raises BeforeSelect and AfterSelect, which fill the edit
            // control for the first node. If no top-level menu is visible, the array is empty and
            // Nodes[0] throws.
            treeViewSettings.SelectedNode = treeViewSettings.Nodes[0];
            treeViewSettings.Select();
        }

        /// <summary>
        /// The close itself is never cancelled. Only an unplanned close asks the user, and a Yes
        /// answer runs the same save sequence as buttonSave, without the restart notice.
        /// </summary>
        private void Settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_close)
            {
                var answer = PrimeMsgBox.Show("Möchten Sie die Daten speichern?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                {
                    // Flushes the visible page into _data first; otherwise edits on the current
                    // node would be lost, since they only reach _data on a selection change.
                    _updateSettingsData();
                    _settingsFactory.UpdateDbSettings(_data);
                    SettingsFactory.Reload();
                    Core.Fields.InitFieldLists.Load();
                    new CounterFactory(_unitOfWork).SaveNewSettings();
                }
                else
                {
                    _unitOfWork.RejectChanges();
                }
            }
        }

        /// <summary>
        /// The sequence matters: flush the visible page, persist _data, warn when the factory
        /// reports a restart is needed, then reload the cached settings and field lists so that
        /// code elsewhere sees the new values before the form closes.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            PrimeMsgBox.Show("Bitte beachten Sie, dass die geänderten Texte nur auf neuen Offerten und Rechnungen übernommen werden.{nl}Bestehende Offerten- und Rechnungstexte können beim Bearbeiten unter 'Texte bearbeiten' angepasst werden.", "Einstellungen Texte", MessageBoxButtons.OK, MessageBoxIcon.Information, "SettingsTexteInfo", false);

            _updateSettingsData();
            _settingsFactory.UpdateDbSettings(_data);

            if (InitialSettingsFactory.IsRestartNeeded)
            {
                PrimeMsgBox.Show("Bitte starten Sie das Programm neu,{nl}damit die Einstellungen übernommen werden!", "Neustart notwendig", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            SettingsFactory.Reload();

            Core.Fields.InitFieldLists.Load();
            new CounterFactory(_unitOfWork).SaveNewSettings();
            // Prevents FormClosing from asking a second time whether to save.
            _close = true;
            Close();
        }

        /// <summary>
        /// Also reached through Escape, because the designer sets this button as the form's
        /// CancelButton.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _unitOfWork.RejectChanges();
            _close = true;
            Close();
        }

        /// <summary>
        /// Recursively builds the nodes under the given parent OID (null for the root), ordered by
        /// Sort. Users who are not super admins do not get menus whose Key is the SuperAdmin top,
        /// and the children of such a menu are never visited either. Each node's Name holds the
        /// menu OID, which AfterSelect uses to find its settings; a leaf gets an empty array.
        /// </summary>
        private TreeNode[] _loadTree(Guid? oid)
        {
            IEnumerable<SettingMenu> dbMenu;
            if (LicenseFactory.GetInstance().IsSuperAdmin())
            {
                dbMenu = _unitOfWork.Repository<SettingMenu>().GetLocal(o => o.Parent_OID == oid, o => o.OrderBy(i => i.Sort));
            }
            else
            {
                dbMenu = _unitOfWork.Repository<SettingMenu>().GetLocal(o => o.Parent_OID == oid && o.Key != SettingsFactory.Tops.SuperAdmin.ToString(), o => o.OrderBy(i => i.Sort));
            }
            if (dbMenu != null)
            {
                var i = 0;
                // The array is sized by the query count and filled in sort order by the running
                // index i.
                var tree = new TreeNode[dbMenu.Count()];
                foreach (var menu in dbMenu.ToList())
                {
                    var node = new TreeNode();
                    node.Text = SprachFactory.Get(menu.Name);
                    node.Name = menu.OID.ToString();

                    // Recursion depth follows the depth of the menu hierarchy stored through
                    // Parent_OID.
                    var nodes = _loadTree(menu.OID);
                    if (nodes != null) node.Nodes.AddRange(nodes);
                    tree[i++] = node;
                }
                return tree;
            }
            return null;
        }

        /// <summary>
        /// Runs while _nodeText still names the node being left, so that node's edits are written
        /// to _data before AfterSelect switches _nodeText to the new node.
        /// </summary>
        private void treeViewSettings_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            _updateSettingsData();
        }

        private void treeViewSettings_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SuspendLayout();
            // A node without a Name leaves _nodeText unchanged, so the previous page is rebuilt.
            if (e.Node != null && e.Node.Name != null)
            {
                _nodeText = e.Node.Name;
            }
            var fields = new List<IDataField>();
            var dbData = _data.Where(o => o.SettingMenu_OID?.ToString() == _nodeText).OrderBy(i => i.Sort);
            if (dbData != null)
            {
                foreach (var dbfield in dbData)
                {
                    // Keeps only rows whose User_OID equals the one that SettingsFactory resolves
                    // for this menu key and setting key. The same filter is used when the
                    // properties are defined and when they are filled, so the fields, properties
                    // and values stay aligned.
                    if (dbfield.User_OID != SettingsFactory.GetUserOid(dbfield.MenuKey, dbfield.Key)) continue;
                    var field = new DataField();
                    field.Fieldname = dbfield.Key;
                    field.Fieldtext = dbfield.Name;
                    field.Fieldhelp = dbfield.Fieldhelp;
                    field.FieldRequired = dbfield.Required;
                    field.ColumnIndex = dbfield.ColumnIndex;
                    field.FieldType = DataFieldType.Textbox;

                    // Fielddata holds a JSON list of PrimeData for fields that need choices. Names
                    // are translated, then shown through Name and stored through Value.
                    if (dbfield.Fielddata != null && dbfield.Fielddata.Trim() != "")
                    {
                        field.Data = Core.IO.Json.Decode(dbfield.Fielddata.Trim(), typeof(List<PrimeData>));
                        foreach (PrimeData item in (List<PrimeData>)field.Data)
                        {
                            item.Name = SprachFactory.Get(item.Name);
                        }
                        field.DataDisplay = "Name";
                        field.DataValue = "Value";
                    }
                    // The type parsed from the Fieldtype string replaces the Textbox default set
                    // above.
                    field.FieldType = FieldFactory.GetFieldTypeByString(dbfield.Fieldtype);
                    fields.Add(field);
                }
            }
            // Field definitions are loaded before Data is assigned, so the control knows every
            // field when the values arrive.
            editControl.LoadFields(fields);

            //Create Dynamic Assembly for the json-string
            var assembly = _buildDynamicSettingAssembly(_nodeText);
            //Create Dynamic Classinstance with the Specific Properties
            var main = Activator.CreateInstance(assembly);

            //Fill new Classinstance with SettingData (Values from Database)
            if (dbData != null)
            {
                foreach (var setting in dbData)
                {
                    if (setting.User_OID != SettingsFactory.GetUserOid(setting.MenuKey, setting.Key)) continue;
                    // Each stored value is assigned to the property named after its setting key on
                    // the runtime instance.
                    var info = main.GetType().GetProperty(setting.Key);
                    if (info != null)
                    {
                        info.SetValue(main, setting.Value);
                    }
                }
            }

            //Load Editcontrol with the created Class
            editControl.Data = main;

            ResumeLayout();
        }

        /// <summary>
        /// Copies each property of the bound instance back into the matching row of _data for the
        /// current node. A null value only shows a message and does not stop the loop or the
        /// caller's save. Values of file field types are replaced by what SaveSettingsFile returns.
        /// </summary>
        private void _updateSettingsData()
        {
            var instance = editControl.Data;
            var dbData = _data.Where(o => o.SettingMenu_OID?.ToString() == _nodeText).OrderBy(i => i.Sort);
            if (dbData == null) return;
            foreach (var setting in dbData)
            {
                // Skips rows that have no property, such as rows left out by the user filter when
                // the type was built.
                if (instance.GetType().GetProperty(setting.Key) == null) continue;

                var info = instance.GetType().GetProperty(setting.Key);
                var value = info?.GetValue(instance);

                if (value != null)
                {
                    var userOID = SettingsFactory.GetUserOid(setting.MenuKey, setting.Key);
                    // Looks the row up again with the resolved user OID. When a key has rows for
                    // more than one user, every one of them writes into the same row, the one this
                    // page edits.
                    var originalSetting = _data.FirstOrDefault(o => o.SettingMenu_OID?.ToString() == _nodeText && o.Key.Equals(setting.Key) && o.User_OID == userOID);

                    if (originalSetting == null) continue;
                    originalSetting.Value = value.ToString();
                    var fileFieldtypes = new[] { "TextboxFileJpg", "TextboxFilePdf" };
                    // Only non-empty values of the two file field types are copied; an empty value
                    // is stored as it is.
                    if (originalSetting.Value.Trim() != string.Empty && fileFieldtypes.Contains(originalSetting.Fieldtype))
                    {
                        originalSetting.Value = SaveSettingsFile(originalSetting.Value.Trim());
                    }
                }
                else
                {
                    PrimeMsgBox.Show("Bitte geben Sie einen Wert für '" + setting.Name + "' an.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Blank input is returned unchanged, and a path that does not exist returns "", which
        /// clears the setting. For an existing file, cloud mode uploads it to the blob store under
        /// the user's company, unless it is the copy in the startup folder and a blob of that name
        /// exists, and returns only the file name; local mode returns the full path of the copy in
        /// the startup folder. Example:
        /// C:\img\logo.jpg gives "logo.jpg" in cloud mode and StartupPath + "\logo.jpg" locally.
        /// </summary>
        public static string SaveSettingsFile(string file)
        {
            if (!string.IsNullOrWhiteSpace(file))
            {
                if (File.Exists(file))
                {
                    var filename = Path.GetFileName(file);
                    var localPath = Application.StartupPath + "\\" + filename;
                    // A file other than the copy in the startup folder replaces the copy (and the
                    // blob) of the same name; a value that already points at the copy is not
                    // copied again.
                    var neu = !string.Equals(Path.GetFullPath(file), Path.GetFullPath(localPath), StringComparison.OrdinalIgnoreCase);
                    if (UnitOfWork.IsCloud())
                    {
                        var storageFactory = new AzureStorageFactory();
                        if (neu || !storageFactory.BlobExist(LoginFactory.GetUser().UserGroup.Firma, filename))
                        {
                            storageFactory.UploadBlob(LoginFactory.GetUser().UserGroup.Firma, filename, file);
                        }
                        if (neu) File.Copy(file, localPath, true);
                        return filename;
                    }
                    if (neu) File.Copy(file, localPath, true);
                    return localPath;
                }
                else
                {
                    return "";
                }
            }

            return file;
        }

        /// <summary>
        /// Defines one property per setting key of the node, using the same user filter as
        /// AfterSelect, and returns the resulting type for Activator.CreateInstance.
        /// </summary>
        private Type _buildDynamicSettingAssembly(string settingMenuOID)
        {
            var dynamicAssembly = new IO.DynamicAssembly("Setting");
            var dbData = _data.Where(o => o.SettingMenu_OID?.ToString() == settingMenuOID).OrderBy(i => i.Sort);
            if (dbData != null)
            {
                foreach (var setting in dbData)
                {
                    if (setting.User_OID != SettingsFactory.GetUserOid(setting.MenuKey, setting.Key)) continue;
                    dynamicAssembly.DefineProperty(setting.Key);
                }
            }
            return dynamicAssembly.GetDynamicType();
        }

        /// <summary>
        /// Writes a header taken from the Setting type, then one line per database setting outside
        /// the SuperAdmin menu, separated by semicolons. It reads from the repository, so edits not
        /// yet saved in this dialog are not exported.
        /// </summary>
        private void buttonSettingsExport_Click(object sender, EventArgs e)
        {
            try
            {
                using var sfd = new SaveFileDialog()
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = false,
                    CheckPathExists = true,
                    Title = "Einstellungen exportieren",
                    FileName = "Einstellungen",
                    Filter = "Einstellungsfile (*.cnf)|*.cnf",
                };
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    var file = sfd.FileName;
                    var csv = new CsvFactory(";", false);
                    try
                    {
                    csv.InitWrite(file, false, null);
                    csv.WriteHeader<Setting>();

                    var dbData = _unitOfWork.Repository<Setting>().Get(o => o.SettingMenu.Key != SettingsFactory.Tops.SuperAdmin.ToString());
                    if (dbData != null)
                    {
                        foreach (var data in dbData)
                        {
                            csv.WriteLine(data);
                        }
                    }
                    }
                    finally
                    {
                        csv.Dispose();
                    }
                    PrimeMsgBox.Show("Der Export der Einstellungen wurde erfolgreich durchgeführt.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new Forms.ExceptionForm(exception, "beim Export der Einstellungen")) exceptionForm.ShowDialog();
            }
        }

        /// <summary>
        /// Each imported row is matched by menu key, setting key and User_OID, and only its Value
        /// is updated. Rows without a match are ignored, and no rows are created. After saving, the
        /// caches are reloaded and the form closes without the save prompt.
        /// </summary>
        private void buttonSettingsImport_Click(object sender, EventArgs e)
        {
            try
            {
                using var ofd = new OpenFileDialog()
                {
                    InitialDirectory = Application.StartupPath,
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    Title = "Einstellungen importieren",
                    FileName = "Einstellungen",
                    Filter = "Einstellungsfile (*.cnf)|*.cnf",
                };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    var file = ofd.FileName;
                    var csv = new CsvFactory(";", false);
                    try
                    {
                    csv.InitRead(file, null, null);

                    var dbDataImport = csv.ReadAll<Setting>();
                    if (dbDataImport != null)
                    {
                        foreach (var dataImport in dbDataImport)
                        {
                            var dbData = _unitOfWork.Repository<Setting>().GetFirst(o => o.SettingMenu.Key == dataImport.SettingMenu.Key && o.Key == dataImport.Key && o.User_OID == dataImport.User_OID);
                            if (dbData != null)
                            {
                                dbData.Value = dataImport.Value;
                                _unitOfWork.Repository<Setting>().Update(dbData);
                            }
                        }
                    }
                    }
                    finally
                    {
                        csv.Dispose();
                    }
                    // Persists all updates in one call after the loop has finished.
                    _unitOfWork.Save();
                    PrimeMsgBox.Show("Der Import der Einstellungen wurde erfolgreich durchgeführt.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SettingsFactory.Reload();
                    Core.Fields.InitFieldLists.Load();
                    _close = true;
                    Close();
                }
            }
            catch (Exception exception)
            {
                using (var exceptionForm = new Forms.ExceptionForm(exception, "beim Import der Einstellungen")) exceptionForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// These keys reach the form while child controls have focus because the designer sets
        /// KeyPreview.
        /// </summary>
        private void Settings_KeyDown(object sender, KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.F2) || (e.KeyCode == Keys.E && e.Control)))
            {
                // F2 or Ctrl+E builds the export zip and mails it.
                ExportData(true);
            }
            if (((e.KeyCode == Keys.F3) || (e.KeyCode == Keys.F && e.Control)))
            {
                // F3 or Ctrl+F builds the export zip without mailing it and opens the folder that
                // contains it.
                var file = ExportData(false);
                IO.FileStart.Start(Path.GetDirectoryName(file));
            }
            if (e.KeyCode == Keys.F12)
            {
                var res = InputForm.Show("Bitte geben Sie das Passwort ein?", "Passwort", true);
                if (res != DialogResult.OK) return;
                // The import is offered only when the entered text equals this fixed string; any
                // other text ends the handler silently.
                if (InputForm.InputText == "ADMIN_PASSWORD_PLACEHOLDER")
                {
                    var ofd = new System.Windows.Forms.OpenFileDialog();
                    ofd.CheckFileExists = true;
                    ofd.CheckPathExists = false;
                    ofd.Multiselect = false;
                    ofd.Title = "Sql Import";
                    ofd.Filter = "SqlFile (*.sql)|*.sql";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        var answer = PrimeMsgBox.Show("Wollen Sie wirklich alle Daten überschreiben?", "Überschreiben", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (answer == DialogResult.No) return;

                        var sql = File.ReadAllText(ofd.FileName);
                        var rowsAffected = SqlFactory.Import(sql);
                        PrimeMsgBox.Show("SqlCommand ist nun abgeschlossen. (Rows " + rowsAffected + ")", "SqlCommand", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The application exits after the import, so _close is set to keep
                        // FormClosing from prompting.
                        _close = true;
                        AppExitFactory.ApplicationExit(true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes an SQL export and the settings files into the temp directory, then zips that
        /// directory to a temp file named export_ plus a yyyyMMddHHmmss timestamp and returns the
        /// zip path, whether or not a mail was sent. When send is true, the zip is mailed with
        /// company details read from the general settings.
        /// </summary>
        public static string ExportData(bool send)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var tempFileName = FileFactory.GetTempPathWithFile("export_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
            var tempPath = DirectoryFactory.GetTempPath();
            var sqlFile = Path.Combine(tempPath, "export.sql");
            SqlFactory.Export(sqlFile);
            SettingsFactory.ExportFiles(tempPath);
            ZipFactory.Create(tempPath, tempFileName);

            if (send)
            {
                var factory = new MailFactory();
                var licencekey = LicenseFactory.GetInstance().LicenseKey.KeyID;
                // The placeholders are filled from the Allgemein settings and the license key ID;
                // {nl} is passed to the mail as it stands.
                var mailtext = "Sehr geehrte Damen und Herren{nl}{nl}Anbei finden Sie unseren Datenbank-Export.{nl}{nl}Firma: {Firma}{nl}Adresse: {Adresse}{nl}Ort: {Ort}{nl}Email: {Email}{nl}Telefon: {Telefon}{nl}Mobile: {Mobile}{nl}KeyID: {KeyID}{nl}EID: {EID}{nl}{nl}Freundliche Grüsse"
                    .Replace("{Firma}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Firma))
                    .Replace("{Ort}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Ort))
                    .Replace("{Email}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Email))
                    .Replace("{Adresse}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Adresse))
                    .Replace("{Telefon}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Telefon))
                    .Replace("{Mobile}", SettingsFactory.Get(SettingsFactory.Tops.Allgemein, SettingsFactory.Keys.Mobile))
                    .Replace("{KeyID}", licencekey);
                // The license key ID is passed along with the zip attachment, and the returned
                // flag decides which message is shown.
                var success = factory.SendWebMail("info@vendor.example", "Example Vendor", "Datenbank-Export " + Application.ProductName, mailtext, tempFileName, licencekey);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                if (success)
                {
                    PrimeMsgBox.Show("Der Datenbank-Export wurde erfolgreich versendet.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    PrimeMsgBox.Show("Der Export konnte nicht versendet werden.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Resets the wait cursor on both paths, including when nothing was sent.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return tempFileName;
        }

        private IContainer components;
        private EditControl editControl;
        private Button buttonSave;
        private Button buttonCancel;
        private TreeView treeViewSettings;
        private GroupBox groupBoxSettings;
        private GroupBox groupBoxEdit;
        private Button buttonSettingsImport;
        private Button buttonSettingsExport;

        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tree on the left and the edit control on the right inside anchored group
        /// boxes, with the buttons anchored to the bottom. It seeds editControl.Data from the
        /// resources and wires the tree, button and form events used above.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Settings));
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.treeViewSettings = new TreeView();
            this.groupBoxSettings = new GroupBox();
            this.groupBoxEdit = new GroupBox();
            this.editControl = new EditControl();
            this.buttonSettingsImport = new Button();
            this.buttonSettingsExport = new Button();
            this.groupBoxSettings.SuspendLayout();
            this.groupBoxEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonSave.Location = new Point(812, 701);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(127, 41);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "Speichern";
            this.buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(945, 701);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(127, 41);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // treeViewSettings
            // 
            this.treeViewSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.treeViewSettings.HideSelection = false;
            this.treeViewSettings.Indent = 19;
            this.treeViewSettings.ItemHeight = 20;
            this.treeViewSettings.Location = new Point(26, 43);
            this.treeViewSettings.Name = "treeViewSettings";
            this.treeViewSettings.Size = new Size(246, 585);
            this.treeViewSettings.TabIndex = 1;
            this.treeViewSettings.BeforeSelect += new TreeViewCancelEventHandler(this.treeViewSettings_BeforeSelect);
            this.treeViewSettings.AfterSelect += new TreeViewEventHandler(this.treeViewSettings_AfterSelect);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSettings.Controls.Add(this.groupBoxEdit);
            this.groupBoxSettings.Controls.Add(this.treeViewSettings);
            this.groupBoxSettings.Location = new Point(12, 35);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new Size(1059, 650);
            this.groupBoxSettings.TabIndex = 6;
            this.groupBoxSettings.TabStop = false;
            // 
            // groupBoxEdit
            // 
            this.groupBoxEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxEdit.Controls.Add(this.editControl);
            this.groupBoxEdit.Location = new Point(288, 37);
            this.groupBoxEdit.Name = "groupBoxEdit";
            this.groupBoxEdit.Size = new Size(753, 591);
            this.groupBoxEdit.TabIndex = 3;
            this.groupBoxEdit.TabStop = false;
            // 
            // editControl
            // 
            this.editControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.editControl.AutoScroll = true;
            this.editControl.Data = resources.GetObject("editControl.Data");
            this.editControl.Location = new Point(19, 32);
            this.editControl.Name = "editControl";
            this.editControl.Size = new Size(730, 543);
            this.editControl.TabIndex = 2;
            // 
            // buttonSettingsImport
            // 
            this.buttonSettingsImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSettingsImport.Location = new Point(12, 701);
            this.buttonSettingsImport.Name = "buttonSettingsImport";
            this.buttonSettingsImport.Size = new Size(137, 41);
            this.buttonSettingsImport.TabIndex = 7;
            this.buttonSettingsImport.Text = "Importieren";
            this.buttonSettingsImport.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSettingsImport.UseVisualStyleBackColor = false;
            this.buttonSettingsImport.Click += new EventHandler(this.buttonSettingsImport_Click);
            // 
            // buttonSettingsExport
            // 
            this.buttonSettingsExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSettingsExport.Location = new Point(155, 701);
            this.buttonSettingsExport.Name = "buttonSettingsExport";
            this.buttonSettingsExport.Size = new Size(137, 41);
            this.buttonSettingsExport.TabIndex = 8;
            this.buttonSettingsExport.Text = "Exportieren";
            this.buttonSettingsExport.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSettingsExport.UseVisualStyleBackColor = false;
            this.buttonSettingsExport.Click += new EventHandler(this.buttonSettingsExport_Click);
            // 
            // Settings
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(1084, 761);
            this.Controls.Add(this.buttonSettingsExport);
            this.Controls.Add(this.buttonSettingsImport);
            this.Controls.Add(this.groupBoxSettings);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.KeyPreview = true;
            this.Name = "Settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.FormClosing += new FormClosingEventHandler(this.Settings_FormClosing);
            this.Load += new EventHandler(this.Settings_Load);
            this.KeyDown += new KeyEventHandler(this.Settings_KeyDown);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxEdit.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
