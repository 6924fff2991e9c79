/*
 * Runs a two-step settings wizard. The constructor decides which setting keys appear on each step
 * and in which column. Load reads every setting into the in-memory list _data. _loadWizard builds
 * a runtime type with one property per key of the current step, fills an instance from _data and
 * hands it to the edit control. Moving forward or back first writes the edited values back into
 * _data through _saveWizardData, which also mirrors some values into other setting groups. Only
 * the final Save, or a confirmed close, writes _data to the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DataAccess.DAL;
using Core.Controls;
using Core.Fields;
using Core.IO;
using Core.Settings;
using Core.Utilities;

namespace Core.Forms
{
    /// <summary>
    /// Wizard zur Pflege der Initialeinstellungen
    /// </summary>
    public class InitialWizardForm : Core.Forms.BaseForm
    {
        #region Private Fields

        /// <summary>
        /// Set to true just before Close is called from Save or Cancel, so FormClosing skips its
        /// save prompt; it stays false for any other close, such as the title bar close box.
        /// </summary>
        private bool _close;
        /// <summary>
        /// Current step, starting at 1; it matches the WizardInt values in _wizardConfig and the
        /// keys of _wizardTexte, and only moves between 1 and the highest WizardInt.
        /// </summary>
        private int _wizardInt = 1;
        /// <summary>
        /// Step headings keyed by step number; _initDisplay indexes it with _wizardInt, so every
        /// step used in _wizardConfig needs an entry here or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, string> _wizardTexte;
        /// <summary>
        /// Layout of the wizard: each entry places one setting, identified by its group (Top) and
        /// Key, on a step and in a column; all step logic filters this list by WizardInt.
        /// </summary>
        private readonly List<SettingsWizardData> _wizardConfig;
        /// <summary>
        /// Working copy of all settings filled on Load; edits are written into its entries and the
        /// whole list goes to UpdateDbSettings, so it must be loaded before any step is shown;
        /// being static it is shared by every instance of the form.
        /// </summary>
        private static List<PrimeDataSetting> _data;
        /// <summary>
        /// Created on Load and used both to read the settings and to write them back.
        /// </summary>
        private InitialSettingsFactory _settingsFactory;
        #endregion

        #region Public Methods

        /// <summary>
        /// Konstruktor 
        /// </summary>
        public InitialWizardForm()
        {
            logKonstruktor();
            InitializeComponent();
            // Numbers the headings as they are added, so the first heading gets 1 and the second
            // 2.
            Int32 i = 1;
            SettingsFactory.Tops t = SettingsFactory.Tops.Allgemein;

            _wizardTexte = new Dictionary<int, string>();
            _wizardTexte.Add(i++, "Initiale Eingabe Ihrer Firmendaten");
            _wizardTexte.Add(i++, "Initiale Eingabe Ihrer Rechnungsdaten");

            // Reset to 0 and incremented before each block, so step 1 entries get WizardInt 1 and
            // step 2 entries get 2; a further step needs another increment block plus a heading in
            // _wizardTexte.
            i = 0;
            _wizardConfig = new List<SettingsWizardData>();

            // Step 1
            i++;
            t = SettingsFactory.Tops.Allgemein;
            // Column becomes the ColumnIndex of the generated field, putting it in the left (1) or
            // right (2) column of the edit control.
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Firma });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Adresse });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Postfach });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Plz });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Ort });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Land });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Telefon });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.Mobile });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.Fax });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.Email });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.Webseite });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.IBAN });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.MWST });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.MwstPflicht });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.Logo });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 2, Top = t, Key = SettingsFactory.Keys.Couvert });

            // Step 2
            i++;
            // Step 2 keys live in the Rechnungen group; lookups match Key and group together, so
            // the same key under another group is a separate setting.
            t = SettingsFactory.Tops.Rechnungen;
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.UnsereReferenz });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.ZahlbarBis });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.AbsenderName });
            _wizardConfig.Add(new SettingsWizardData { WizardInt = i, Column = 1, Top = t, Key = SettingsFactory.Keys.AbsenderFunktion });

            // Controls formatieren
            this.SuspendLayout();
            // Language texts and styles are applied to all child controls first, so the font set
            // on the label afterwards overrides the style.
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);
            labelTextEinstellungen.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8);
            this.ResumeLayout();
        }

        #endregion

        #region Events

        /// <summary>
        /// Action beim Load des Forms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitialWizardForm_Load(Object sender, EventArgs e)
        {
            logLoad();
            // A new unit of work is created each time the form loads and is used for both reading
            // and writing.
            _settingsFactory = new InitialSettingsFactory(new UnitOfWork());
            _settingsFactory.LoadDbSettings();
            // LoadDbSettings runs first so GetAllSettingData reflects the database; the result is
            // copied into a new list that the wizard edits.
            _data = new List<PrimeDataSetting>(InitialSettingsFactory.GetAllSettingData());
            // Shows step 1, because _wizardInt starts at 1.
            _loadWizard();
        }
        /// <summary>
        /// Action beim Schliessen des Forms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitialWizardForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Only prompts when neither Save nor Cancel started the close; Yes stores the visible
            // step's inputs into _data and then writes everything, No drops unsaved edits, and in
            // both cases the window still closes.
            if (!_close)
            {
                var ret = PrimeMsgBox.Show("Möchten Sie die Daten speichern?", "Speichern", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if ( ret == DialogResult.Yes)
                {
                    _saveWizardData();
                    _settingsFactory.UpdateDbSettings(_data);
                }
            }
        }

        /// <summary>
        /// Action beim Klick auf Speichern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSave_Click(Object sender, EventArgs e)
        {
            // The last step is the highest WizardInt in the configuration, 2 here; on it Save
            // stores and writes everything and closes, on earlier steps it stores the inputs into
            // _data and shows the next step.
            Int32 maxInt = _wizardConfig.Max(o => o.WizardInt);
            if (_wizardInt == maxInt)
            {
                _saveWizardData();
                _settingsFactory.UpdateDbSettings(_data);
                // Set before Close so FormClosing does not ask a second time.
                _close = true;
                this.Close();
            }
            else
            {
                _saveWizardData();
                _wizardInt++;
                _loadWizard();
            }
        }

        /// <summary>
        /// Action beim Abbruch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            // Setting the flag stops FormClosing from asking, so values stored in _data by earlier
            // steps are not written to the database.
            _close = true;
            this.Close();
        }

        /// <summary>
        /// Action beim Klick auf "Zurück"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBack_Click(Object sender, EventArgs e)
        {
            // Does nothing on step 1 (the button is also disabled there); storing the inputs
            // before stepping back makes them reappear when the user returns to this step.
            if (_wizardInt != 1)
            {
                _saveWizardData();
                _wizardInt--;
                _loadWizard();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Initialisierung des Forms
        /// </summary>
        private void _initDisplay()
        {
            // The highest step number is computed from the configuration on every call rather than
            // kept in a field.
            Int32 maxInt = _wizardConfig.Max(o => o.WizardInt);

            StyleFactory.SetWindowColor(this);
            StyleFactory.SetGroupBoxStyles(this, groupBoxEdit, StyleFactory.ImageTyp.Wizard, _wizardTexte[_wizardInt], StyleFactory.ImageSize.Big);
            StyleFactory.SetButtonStyles(buttonCancel, StyleFactory.ImageTyp.Cancel, StyleFactory.ImageSize.Normal);
            // Buttons are reset to enabled with the text "Weiter" on each call and then adjusted:
            // with two steps, step 1 disables Back, and step 2 enables Back and turns Next into
            // "Speichern".
            buttonBack.Enabled = true;
            buttonSave.Enabled = true;
            buttonSave.Text = "Weiter";
            StyleFactory.SetButtonStyles(buttonSave, StyleFactory.ImageTyp.Next, StyleFactory.ImageSize.Normal);
            StyleFactory.SetButtonStyles(buttonBack, StyleFactory.ImageTyp.Back, StyleFactory.ImageSize.Normal);
            if (_wizardInt == 1)
            {
                buttonBack.Enabled = false;
            }
            if (_wizardInt == maxInt)
            {
                buttonSave.Text = "Speichern";
                StyleFactory.SetButtonStyles(buttonSave, StyleFactory.ImageTyp.Save, StyleFactory.ImageSize.Normal);
                buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// Laden des Wizards
        /// </summary>
        private void _loadWizard()
        {
            this.SuspendLayout();
            _initDisplay();

            // Each load builds a new type whose properties are the current step's keys; the edit
            // control binds to an instance of it.
            Type typ = _buildDynamicWizardAssembly();
            var obj = Activator.CreateInstance(typ);
            var fieldsList = new List<IDataField>();

            var liste = _wizardConfig.Where(o => o.WizardInt == _wizardInt);
            if (liste != null)
            {
                foreach (SettingsWizardData wizard in liste)
                {
                    Guid useroid = SettingsFactory.GetUserOid(wizard.Top, wizard.Key);
                    // Finds the stored setting by key name, group name and the owner id from
                    // SettingsFactory; a configured key without a matching setting is left out of
                    // the form entirely.
                    var setting = _data.FirstOrDefault(o => o.Key == wizard.Key.ToString() && o.MenuKey == wizard.Top.ToString() && o.User_OID == useroid);
                    if (setting != null)
                    {
                        var field = new DataField();
                        field.Fieldname = setting.Key;
                        field.Fieldtext = setting.Name;
                        field.Fieldhelp = setting.Fieldhelp;
                        field.FieldRequired = setting.Required;
                        field.ColumnIndex = wizard.Column;
                        field.FieldType = DataFieldType.Textbox;                        
                        // Non-blank Fielddata holds a JSON list of PrimeData choices; the field
                        // shows each entry's Name and stores its Value.
                        if (setting.Fielddata != null && setting.Fielddata.Trim() != "")
                        {
                            field.Data = Json.Decode(setting.Fielddata.Trim(), typeof(List<PrimeData>));
                            field.DataDisplay = "Name";
                            field.DataValue = "Value";
                        }
                        // The final field type comes from the setting's Fieldtype string.
                        field.FieldType = FieldFactory.GetFieldTypeByString(setting.Fieldtype);

                        fieldsList.Add(field);
                        // Copies the stored value into the property of the same name; the
                        // null-conditional skips keys the generated type does not have.
                        obj.GetType().GetProperty(setting.Key)?.SetValue(obj, setting.Value);
                    }
                }
            }
            // Fields are loaded first, then the object that carries their values is assigned.
            editControl.LoadFields(fieldsList);
            editControl.Data = obj;
            this.ResumeLayout();
        }

        /// <summary>
        /// Speichern der Eingaben
        /// </summary>
        private void _saveWizardData()
        {
            // Reads back the object from the edit control; this must run before _wizardInt
            // changes, because the entries below are filtered by the current step.
            var obj = editControl.Data;

            var liste = _wizardConfig.Where(o => o.WizardInt == _wizardInt);
            if (liste != null)
            {
                foreach (SettingsWizardData wizard in liste)
                {
                    // Only keys that exist as properties on the bound object are stored.
                    if (obj.GetType().GetProperty(wizard.Key.ToString()) != null)
                    {
                        var val = obj.GetType().GetProperty(wizard.Key.ToString())?.GetValue(obj);
                        Guid useroid = SettingsFactory.GetUserOid(wizard.Top, wizard.Key);
                        var setting = _data.FirstOrDefault(o => o.Key == wizard.Key.ToString() && o.MenuKey == wizard.Top.ToString() && o.User_OID == useroid);
                        if (setting != null)
                        {
                            // Values are kept as strings; an empty property becomes null.
                            setting.Value = val?.ToString();
                        }

                        // Each call below copies only when the current entry is its source, so for
                        // any one field at most one call copies; for example, the Allgemein/Plz
                        // entry copies its value to the Esr/Plz setting with the same owner id.
                        SettingsFactory.Tops fromTop = SettingsFactory.Tops.Allgemein;
                        SettingsFactory.Tops toTop = SettingsFactory.Tops.Esr;

                        // Allgemeine Daten 
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.Firma, toTop, SettingsFactory.Keys.Firma);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.Adresse, toTop, SettingsFactory.Keys.Adresse);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.Postfach, toTop, SettingsFactory.Keys.Postfach);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.Plz, toTop, SettingsFactory.Keys.Plz);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.Ort, toTop, SettingsFactory.Keys.Ort);
                        // The second group mirrors the Rechnungen sender fields into the Offerten
                        // group.
                        fromTop = SettingsFactory.Tops.Rechnungen;
                        toTop = SettingsFactory.Tops.Offerten;
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.UnsereReferenz, toTop, SettingsFactory.Keys.UnsereReferenz);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.AbsenderName, toTop, SettingsFactory.Keys.AbsenderName);
                        _copySettingsEntity(wizard, val, useroid, fromTop, SettingsFactory.Keys.AbsenderFunktion, toTop, SettingsFactory.Keys.AbsenderFunktion);

                        // Logo-Abstand passend zur Couvert-Position setzen
                        if( wizard.Top == SettingsFactory.Tops.Allgemein && wizard.Key == SettingsFactory.Keys.Couvert)
                        {
                            // "Right" sets the Allgemein LogoAbstand setting to "0"; any other
                            // value, including null, restores ConstLogoAbstand; LogoAbstand is not
                            // a wizard field, so this is the only place the wizard changes it.
                            if(val?.ToString() == "Right")
                            {
                                var settingX = _data.FirstOrDefault(o => o.Key == SettingsFactory.Keys.LogoAbstand.ToString() && o.MenuKey == wizard.Top.ToString() && o.User_OID == useroid);
                                if (settingX != null)
                                {
                                    settingX.Value = "0";
                                } 
                            }
                            else
                            {
                                var settingX = _data.FirstOrDefault(o => o.Key == SettingsFactory.Keys.LogoAbstand.ToString() && o.MenuKey == wizard.Top.ToString() && o.User_OID == useroid);
                                if (settingX != null)
                                {
                                    settingX.Value = SettingsFactory.ConstLogoAbstand;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Daten im DataSetting kopieren. 
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="val"></param>
        /// <param name="useroid"></param>
        /// <param name="fromTop"></param>
        /// <param name="fromKey"></param>
        /// <param name="toTop"></param>
        /// <param name="toKey"></param>
        private void _copySettingsEntity(SettingsWizardData wizard, object val, Guid useroid, SettingsFactory.Tops fromTop, SettingsFactory.Keys fromKey, SettingsFactory.Tops toTop, SettingsFactory.Keys toKey)
        {
            // Copies val into the target setting only when the current wizard entry is the source
            // group and key; the target is looked up with the source's owner id, and nothing
            // happens when no target exists.
            if (wizard.Top == fromTop && wizard.Key == fromKey)
            {
                var settingTarget = _data.FirstOrDefault(o => o.Key == toKey.ToString() && o.MenuKey == toTop.ToString() && o.User_OID == useroid);
                if (settingTarget != null)
                {
                    settingTarget.Value = val?.ToString();
                }
            }
        }

        /// <summary>
        /// Klasse definieren
        /// </summary>
        /// <returns></returns>
        private Type _buildDynamicWizardAssembly()
        {
            // A new type is defined on every call, so each load of a step gets a type that holds
            // just that step's keys.
            var asm = new DynamicAssembly("Wizard");

            var liste = _wizardConfig.Where(o => o.WizardInt == _wizardInt);
            if (liste != null)
            {
                foreach (SettingsWizardData wizard in liste)
                {
                    // Property names equal the Keys enum names, which _loadWizard and
                    // _saveWizardData rely on when they look up properties by setting.Key and
                    // wizard.Key.ToString().
                    asm.DefineProperty(wizard.Key.ToString());
                }
            }
            return asm.GetDynamicType();
        }

        /// <summary>
        /// Only logs; it runs after FormClosing has finished any save.
        /// </summary>
        private void InitialWizardForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            logClosed();
        }
        #endregion

        #region Designer Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private GroupBox groupBoxEdit;
        /// <summary>
        /// Shows the fields generated for the current step and holds the bound object that
        /// _saveWizardData reads back.
        /// </summary>
        private EditControl editControl;
        private Button buttonSave;
        private Button buttonCancel;
        private Button buttonBack;
        private Label labelTextEinstellungen;
        #endregion

        #region Designer Generated Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialWizardForm));
            this.groupBoxEdit = new System.Windows.Forms.GroupBox();
            this.editControl = new Core.Controls.EditControl();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.labelTextEinstellungen = new System.Windows.Forms.Label();
            this.groupBoxEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxEdit
            // 
            this.groupBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEdit.Controls.Add(this.editControl);
            this.groupBoxEdit.Location = new System.Drawing.Point(12, 22);
            this.groupBoxEdit.Name = "groupBoxEdit";
            this.groupBoxEdit.Size = new System.Drawing.Size(924, 490);
            this.groupBoxEdit.TabIndex = 4;
            this.groupBoxEdit.TabStop = false;
            // 
            // editControl
            // 
            this.editControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editControl.AutoScroll = true;
            this.editControl.Data = resources.GetObject("editControl.Data");
            this.editControl.Location = new System.Drawing.Point(19, 32);
            this.editControl.Name = "editControl";
            this.editControl.Size = new System.Drawing.Size(899, 442);
            this.editControl.TabIndex = 2;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(676, 518);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(127, 41);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Speichern";
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(809, 518);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(127, 41);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(543, 518);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(127, 41);
            this.buttonBack.TabIndex = 8;
            this.buttonBack.Text = "Zurück";
            this.buttonBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelTextEinstellungen
            // 
            this.labelTextEinstellungen.Location = new System.Drawing.Point(9, 517);
            this.labelTextEinstellungen.Name = "labelTextEinstellungen";
            this.labelTextEinstellungen.Size = new System.Drawing.Size(528, 42);
            this.labelTextEinstellungen.TabIndex = 9;
            this.labelTextEinstellungen.Text = "Die Einstellungen können auch später noch unter Verwalten->Einstellungen geändert" +
    " werden.";
            // 
            // InitialWizardForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(948, 571);
            this.Controls.Add(this.labelTextEinstellungen);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxEdit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitialWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Initial Einstellungen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InitialWizardForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InitialWizardForm_FormClosed);
            this.Load += new System.EventHandler(this.InitialWizardForm_Load);
            this.groupBoxEdit.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
