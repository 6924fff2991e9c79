/*
 * An editable invoice line that copies one RechnungArtikel record into its controls when the row
 * loads, then writes each user edit back into that same record and raises DataChanged so the owner
 * can react. Text and number edits only change the in-memory record, and they are saved when the
 * owner calls UpdateData. Unit, VAT and currency picks are saved at once through the shared
 * repository. Delete and move actions build a new repository on the shared unit of work and then
 * raise DelDisplay or SortDisplay. Every edit handler is gated by _isInit, which Load sets only
 * after it has filled all the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Controls;
using Core.Forms;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;
using Syncfusion.Windows.Forms.Tools;

namespace Domain.Controls
{
    public class RechnungArtikelRowUserControl : UserControl
    {
        /// <summary>
        /// Stays false while Load fills the controls, so the change handlers fired by that filling
        /// neither write back into _data nor raise DataChanged.
        /// </summary>
        private bool _isInit = false;
        /// <summary>
        /// Chooses whether calcBetrag shows the amount without VAT (true) or with VAT (false).
        /// </summary>
        private readonly bool _betragExklMwst = true;

        /// <summary>
        /// The record shared with the owner; the handlers change it in place, so the owner sees the
        /// edits without copying them back.
        /// </summary>
        private readonly RechnungArtikel _data;
        private readonly Array _waehrung;
        private readonly Array _mwst;
        private readonly Array _einheit;
        private readonly decimal _einkaufspreis;
        /// <summary>
        /// Used for the immediate saves made by UpdateData and by the combo box handlers.
        /// </summary>
        private readonly RechnungArtikelRepository _entity;
        private readonly IUnitOfWork _unitOfWork;

        private IContainer components;
        private TextBox textBoxArtikelNr;
        private TextBox textBoxArtikeltext;
        private PrimeDecimalTextBox textBoxMenge;
        private ComboBox comboBoxEinheit;
        private PrimeDecimalTextBox textBoxRabatt;
        private ComboBox comboBoxMWST;
        private PrimeDecimalTextBox textBoxBetrag;
        private Button buttonDel;
        private ComboBox comboBoxWaehrung;
        private Button buttonUp;
        private Button buttonDown;
        private CheckBox checkBoxGruppe;
        private TableLayoutPanel tableLayoutPanel;
        private TableLayoutPanel tableLayoutPanelEk;
        private PrimeDecimalTextBox textBoxPreis;
        private Label labelEkp;

        /// <summary>
        /// Raised with this control as sender after any edit.
        /// </summary>
        public event EventHandler DataChanged;
        /// <summary>
        /// Raised with the RechnungArtikel record, not the control, as sender.
        /// </summary>
        public event EventHandler DelDisplay;
        /// <summary>
        /// Raised with the RechnungArtikel record as sender, after the repository has already moved
        /// the row.
        /// </summary>
        public event EventHandler SortDisplay;

        public RechnungArtikelRowUserControl(IUnitOfWork unitOfWork, bool betragExklMwst, RechnungArtikelRepository entity, RechnungArtikel data, Array mwst, Array waehrung, Array einheit, decimal einkaufspreis)
        {
            _unitOfWork = unitOfWork;
            _entity = entity;
            _data = data;
            _waehrung = waehrung;
            _mwst = mwst;
            _einheit = einheit;
            _betragExklMwst = betragExklMwst;
            _einkaufspreis = einkaufspreis;
            InitializeComponent();
        }

        /// <summary>
        /// Setting Value may fire the Rabatt TextChanged handler, which then writes the discount
        /// into _data and raises DataChanged once the row has loaded.
        /// </summary>
        public void SetRabatt(decimal rabatt)
        {
            textBoxRabatt.Value = decimal.ToDouble(rabatt);
        }

        /// <summary>
        /// Compares the displayed currency name, not its OID, with the given name, so the match
        /// depends on exact text.
        /// </summary>
        public bool Validate(string waehrung)
        {
            if (comboBoxWaehrung.Text != waehrung) { return false; }
            return true;
        }

        /// <summary>
        /// Saves the text, quantity, price and discount edits, which the TextChanged handlers keep
        /// only in _data.
        /// </summary>
        public void UpdateData()
        {
            _entity.Update(_data);
        }

        /// <summary>
        /// Every Suspend or BeginInit call below has a matching Resume or EndInit at the end, so
        /// the controls redraw only once after all values are set.
        /// </summary>
        private void ArtikelRowUserControl_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            tableLayoutPanel.SuspendLayout();

            // setstyle
            comboBoxMWST.BeginUpdate();
            comboBoxWaehrung.BeginUpdate();
            comboBoxEinheit.BeginUpdate();
            textBoxArtikelNr.SuspendLayout();
            textBoxArtikeltext.SuspendLayout();
            textBoxBetrag.BeginInit();
            textBoxMenge.BeginInit();
            textBoxPreis.BeginInit();
            textBoxRabatt.BeginInit();
            checkBoxGruppe.SuspendLayout();
            buttonDel.SuspendLayout();
            buttonDown.SuspendLayout();
            buttonUp.SuspendLayout();
            tableLayoutPanel.TabIndex = 0;
            tableLayoutPanelEk.TabIndex = 4;
           
            HelpFactory.AddToolTip(buttonUp, "Klick = 1 hoch{nl}Shift + Klick = 5 hoch{nl}Control + Klick = 10 hoch");
            HelpFactory.AddToolTip(buttonDown, "Klick = 1 runter{nl}Shift + Klick = 5 runter{nl}Control + Klick = 10 runter");
            HelpFactory.AddToolTip(buttonDel, "Löschen");

            // init
            // Mono: the members come before the data source, else the combo first shows the DTO's
            // type name, and shrinking that text scrolls its text box, where Mono's X11 ScrollWindow
            // can wait for ever for an expose event (the form hangs on "Artikel hinzufügen").
            comboBoxWaehrung.DisplayMember = "Name";
            comboBoxWaehrung.ValueMember = "OID";
            comboBoxWaehrung.DataSource = _waehrung.Clone();
            comboBoxMWST.DisplayMember = "ProzentD";
            comboBoxMWST.ValueMember = "OID";
            comboBoxMWST.DataSource = _mwst.Clone();
            comboBoxEinheit.DisplayMember = "Name";
            comboBoxEinheit.ValueMember = "OID";
            comboBoxEinheit.DataSource = _einheit.Clone();
            textBoxArtikelNr.MaxLength = 200;
            textBoxArtikeltext.MaxLength = 2000;
            textBoxPreis.MaxValue = 99999999.99;
            textBoxPreis.MinValue = -99999999.99;
            textBoxMenge.MaxValue = 99999999.99;
            textBoxMenge.MinValue = -99999999.99;
            // The discount is limited to 0 to 100 here, which replaces the much wider range set in
            // InitializeComponent.
            textBoxRabatt.MaxValue = 100;
            textBoxRabatt.MinValue = 0;
            textBoxArtikelNr.Text = _data.ArtikelNr;
            textBoxArtikeltext.Text = _data.Text;
            textBoxPreis.Value = decimal.ToDouble(_data.Preis);
            // calcBetrag reads _data, not the text boxes, so running it before the quantity and
            // discount boxes are filled still gives the right amount.
            calcBetrag();
            textBoxMenge.Value = decimal.ToDouble(_data.Menge);
            textBoxRabatt.Value = decimal.ToDouble(_data.Rabatt);
            comboBoxEinheit.SelectedValue = _data.Einheit_OID;
            comboBoxMWST.SelectedValue = _data.Mwst_OID;
            comboBoxWaehrung.SelectedValue = _data.Waehrung_OID;
            checkBoxGruppe.Checked = _data.Gruppe;
            // Applies the group or item layout directly, because the CheckedChanged handler
            // ignores this assignment while _isInit is still false.
            checkBoxGruppeCheckState(checkBoxGruppe.Checked);
            // Only from here on do edits reach _data and raise events.
            _isInit = true;

            // resumestyle
            textBoxArtikelNr.ResumeLayout(false);
            textBoxArtikeltext.ResumeLayout(false);
            textBoxBetrag.EndInit();
            textBoxMenge.EndInit();
            textBoxPreis.EndInit();
            textBoxRabatt.EndInit();
            checkBoxGruppe.ResumeLayout(false);
            buttonDel.ResumeLayout(false);
            buttonDown.ResumeLayout(false);
            buttonUp.ResumeLayout(false);
            comboBoxMWST.EndUpdate();
            comboBoxWaehrung.EndUpdate();
            comboBoxEinheit.EndUpdate();
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// If the user answers No, nothing is deleted and no event is raised.
        /// </summary>
        private void buttonDel_Click(object sender, EventArgs e)
        {
            if (PrimeMsgBox.Show("Wollen Sie wirklich löschen?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                RechnungArtikelRepository entity = new RechnungArtikelRepository(_unitOfWork);
                entity.Delete(_data.OID);
                DelDisplay?.Invoke(_data, e);
            }
        }

        /// <summary>
        /// A group row is 24 pixels high and shows only the text, the checkbox and the buttons; an
        /// item row is 40 pixels high with every field visible.
        /// </summary>
        private void checkBoxGruppeCheckState(bool state)
        {
            if (state)
            {
                textBoxArtikeltext.Multiline = false;
                Height = 24;
                textBoxArtikelNr.Visible = false;
                textBoxMenge.Visible = false;
                textBoxPreis.Visible = false;
                textBoxRabatt.Visible = false;
                textBoxBetrag.Visible = false;
                comboBoxEinheit.Visible = false;
                comboBoxMWST.Visible = false;
                comboBoxWaehrung.Visible = false;
                labelEkp.Visible = false;
            }
            else
            {
                textBoxArtikeltext.Multiline = true;
                Height = 40;
                textBoxArtikelNr.Visible = true;
                textBoxMenge.Visible = true;
                textBoxPreis.Visible = true;
                textBoxRabatt.Visible = true;
                textBoxBetrag.Visible = true;
                comboBoxEinheit.Visible = true;
                comboBoxMWST.Visible = true;
                comboBoxWaehrung.Visible = true;
                labelEkp.Visible = true;
            }
        }

        /// <summary>
        /// The repository computes the amount from the record's current values. The label shows the
        /// plain concatenation, e.g. a purchase price of 12.5 gives "EK: 12.5"; a price of zero
        /// clears the label.
        /// </summary>
        private void calcBetrag()
        {
            if (_betragExklMwst)
            {
                textBoxBetrag.Value = Convert.ToDouble(RechnungArtikelRepository.CalcBetragExklMwst(_data, 0, 0, 0));
            }
            else
            {
                textBoxBetrag.Value = Convert.ToDouble(RechnungArtikelRepository.CalcBetragInklMwst(_data, 0, 0, 0));
            }

            labelEkp.Text = "EK: " + _einkaufspreis;
            if (_einkaufspreis == 0) { labelEkp.Text = ""; }
        }

        private void checkBoxGruppe_CheckedChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Gruppe = checkBoxGruppe.Checked;
                checkBoxGruppeCheckState(checkBoxGruppe.Checked);
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxMenge_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Menge = Convert.ToDecimal(textBoxMenge.Value);
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxPreis_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                // Each numeric handler copies the control's double Value into a decimal field of
                // _data before recalculating the amount.
                _data.Preis = Convert.ToDecimal(textBoxPreis.Value); ;
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxRabatt_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Rabatt = Convert.ToDecimal(textBoxRabatt.Value); ;
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxArtikelNr_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.ArtikelNr = textBoxArtikelNr.Text;
                // Typing an article number drops the link to any stored article and hides the
                // purchase price hint. calcBetrag then resets the label text but does not make it
                // visible again.
                _data.Artikel_OID = null;
                labelEkp.Visible = false;
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxArtikeltext_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Text = textBoxArtikeltext.Text;
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void comboBoxEinheit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                // A null or non-Guid SelectedValue leaves _data unchanged and saves nothing, but
                // the amount is still recalculated and DataChanged is still raised.
                if (comboBoxEinheit.SelectedValue != null && Guid.TryParse(comboBoxEinheit.SelectedValue.ToString(), out Guid result))
                {
                    _data.Einheit_OID = result;
                    _entity.Update(_data);
                }
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void comboBoxMWST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                if (comboBoxMWST.SelectedValue != null && Guid.TryParse(comboBoxMWST.SelectedValue.ToString(), out Guid result))
                {
                    _data.Mwst_OID = result;
                    _entity.Update(_data);
                }
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void comboBoxWaehrung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                if (comboBoxWaehrung.SelectedValue != null && Guid.TryParse(comboBoxWaehrung.SelectedValue.ToString(), out Guid result))
                {
                    _data.Waehrung_OID = result;
                    _entity.Update(_data);
                }
                calcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        /// <summary>
        /// ModifierKeys must equal one key exactly. Ctrl moves the row up 10 steps and Shift moves
        /// it 5, so Ctrl+Shift together moves it just 1, like a plain click. Each UpSort call moves
        /// it one step.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            RechnungArtikelRepository entity = new RechnungArtikelRepository(_unitOfWork);
            if (Control.ModifierKeys == Keys.Control)
            {
                for (int i = 0; i < 10; i++)
                {
                    entity.UpSort(_data.Rechnung_OID, _data.OID);
                }
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                for (int i = 0; i < 5; i++)
                {
                    entity.UpSort(_data.Rechnung_OID, _data.OID);
                }
            }
            else
            {
                entity.UpSort(_data.Rechnung_OID, _data.OID);
            }
            SortDisplay?.Invoke(_data, e);
        }

        /// <summary>
        /// Mirrors buttonUp_Click with DownSort: Ctrl moves the row 10 steps, Shift 5, and any
        /// other modifier state 1.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            RechnungArtikelRepository entity = new RechnungArtikelRepository(_unitOfWork);
            if (Control.ModifierKeys == Keys.Control)
            {
                for (int i = 0; i < 10; i++)
                {
                    entity.DownSort(_data.Rechnung_OID, _data.OID);
                }
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                for (int i = 0; i < 5; i++)
                {
                    entity.DownSort(_data.Rechnung_OID, _data.OID);
                }
            }
            else
            {
                entity.DownSort(_data.Rechnung_OID, _data.OID);
            }
            SortDisplay?.Invoke(_data, e);
        }

        /// <summary>
        /// Marking the wheel event handled stops scrolling over a combo box from changing its
        /// selection.
        /// </summary>
        private void combobox_MouseWheel(object sender, MouseEventArgs e)
        {
            HandledMouseEventArgs hme = (HandledMouseEventArgs)e;
            hme.Handled = true;
        }

        /// <summary>
        /// The combo boxes take a pick from the opened list, because the KeyPress and KeyDown
        /// handlers below swallow typed characters and Delete.
        /// </summary>
        private void combobox_Click(object sender, EventArgs e)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        private void combobox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// While the user edits the item text the row grows to 104 pixels, and Leave shrinks it
        /// back to 40; group rows keep their 24-pixel height.
        /// </summary>
        private void textBoxArtikeltext_Enter(object sender, EventArgs e)
        {
            if (_isInit && !checkBoxGruppe.Checked)
            {
                Height = 104;
            }
        }

        private void textBoxArtikeltext_Leave(object sender, EventArgs e)
        {
            if (_isInit && !checkBoxGruppe.Checked)
            {
                Height = 40;
            }
        }

        /// <summary>
        /// Applies the discount from GetMaxProzent only when it is below 100; a result of 100 or
        /// more leaves the discount unchanged.
        /// </summary>
        private void LabelEkp_DoubleClick(object sender, EventArgs e)
        {
            double maxProzent = Convert.ToDouble(ArtikelRepository.GetMaxProzent(_data, _einkaufspreis));
            if (maxProzent < 100)
            {
                textBoxRabatt.Value = maxProzent;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the fields out in one row of a 13-column table. The first nine columns share the
        /// width by percentage and the last four have fixed widths for the group checkbox, delete,
        /// up and down. The price column holds a nested table that stacks the price box above the
        /// purchase price label.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxArtikeltext = new TextBox();
            this.comboBoxEinheit = new ComboBox();
            this.comboBoxMWST = new ComboBox();
            this.comboBoxWaehrung = new ComboBox();
            this.buttonDown = new Button();
            this.checkBoxGruppe = new CheckBox();
            this.textBoxBetrag = new PrimeDecimalTextBox();
            this.textBoxRabatt = new PrimeDecimalTextBox();
            this.textBoxMenge = new PrimeDecimalTextBox();
            this.textBoxArtikelNr = new TextBox();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.buttonUp = new Button();
            this.buttonDel = new Button();
            this.tableLayoutPanelEk = new TableLayoutPanel();
            this.textBoxPreis = new PrimeDecimalTextBox();
            this.labelEkp = new Label();
            ((ISupportInitialize)(this.textBoxBetrag)).BeginInit();
            ((ISupportInitialize)(this.textBoxRabatt)).BeginInit();
            ((ISupportInitialize)(this.textBoxMenge)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelEk.SuspendLayout();
            ((ISupportInitialize)(this.textBoxPreis)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxArtikeltext
            // 
            this.textBoxArtikeltext.AcceptsReturn = true;
            this.textBoxArtikeltext.BackColor = Color.FromArgb(234, 242, 248);
            this.textBoxArtikeltext.Dock = DockStyle.Fill;
            this.textBoxArtikeltext.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxArtikeltext.Location = new Point(69, 1);
            this.textBoxArtikeltext.Margin = new Padding(2, 1, 1, 1);
            this.textBoxArtikeltext.Multiline = true;
            this.textBoxArtikeltext.Name = "textBoxArtikeltext";
            this.textBoxArtikeltext.ScrollBars = ScrollBars.Vertical;
            this.textBoxArtikeltext.Size = new Size(234, 38);
            this.textBoxArtikeltext.TabIndex = 1;
            this.textBoxArtikeltext.TextChanged += new EventHandler(this.textBoxArtikeltext_TextChanged);
            this.textBoxArtikeltext.Enter += new EventHandler(this.textBoxArtikeltext_Enter);
            this.textBoxArtikeltext.Leave += new EventHandler(this.textBoxArtikeltext_Leave);
            // 
            // comboBoxEinheit
            // 
            this.comboBoxEinheit.BackColor = Color.FromArgb(234, 242, 248);
            this.comboBoxEinheit.Dock = DockStyle.Fill;
            this.comboBoxEinheit.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEinheit.FormattingEnabled = true;
            this.comboBoxEinheit.Location = new Point(344, 1);
            this.comboBoxEinheit.Margin = new Padding(2, 1, 1, 1);
            this.comboBoxEinheit.Name = "comboBoxEinheit";
            this.comboBoxEinheit.Size = new Size(57, 24);
            this.comboBoxEinheit.TabIndex = 3;
            this.comboBoxEinheit.SelectedIndexChanged += new EventHandler(this.comboBoxEinheit_SelectedIndexChanged);
            this.comboBoxEinheit.Click += new EventHandler(this.combobox_Click);
            this.comboBoxEinheit.KeyDown += new KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxEinheit.KeyPress += new KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxEinheit.MouseWheel += new MouseEventHandler(this.combobox_MouseWheel);
            // 
            // comboBoxMWST
            // 
            this.comboBoxMWST.BackColor = Color.FromArgb(234, 242, 248);
            this.comboBoxMWST.Dock = DockStyle.Fill;
            this.comboBoxMWST.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxMWST.FormattingEnabled = true;
            this.comboBoxMWST.Location = new Point(510, 1);
            this.comboBoxMWST.Margin = new Padding(2, 1, 1, 1);
            this.comboBoxMWST.Name = "comboBoxMWST";
            this.comboBoxMWST.Size = new Size(49, 24);
            this.comboBoxMWST.TabIndex = 6;
            this.comboBoxMWST.SelectedIndexChanged += new EventHandler(this.comboBoxMWST_SelectedIndexChanged);
            this.comboBoxMWST.Click += new EventHandler(this.combobox_Click);
            this.comboBoxMWST.KeyDown += new KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxMWST.KeyPress += new KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxMWST.MouseWheel += new MouseEventHandler(this.combobox_MouseWheel);
            // 
            // comboBoxWaehrung
            // 
            this.comboBoxWaehrung.BackColor = Color.FromArgb(234, 242, 248);
            this.comboBoxWaehrung.Dock = DockStyle.Fill;
            this.comboBoxWaehrung.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWaehrung.FormattingEnabled = true;
            this.comboBoxWaehrung.Location = new Point(628, 1);
            this.comboBoxWaehrung.Margin = new Padding(2, 1, 1, 1);
            this.comboBoxWaehrung.Name = "comboBoxWaehrung";
            this.comboBoxWaehrung.Size = new Size(56, 24);
            this.comboBoxWaehrung.TabIndex = 8;
            this.comboBoxWaehrung.SelectedIndexChanged += new EventHandler(this.comboBoxWaehrung_SelectedIndexChanged);
            this.comboBoxWaehrung.Click += new EventHandler(this.combobox_Click);
            this.comboBoxWaehrung.KeyDown += new KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxWaehrung.KeyPress += new KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxWaehrung.MouseWheel += new MouseEventHandler(this.combobox_MouseWheel);
            // 
            // buttonDown
            // 
            this.buttonDown.FlatAppearance.BorderColor = SystemColors.Control;
            this.buttonDown.FlatAppearance.BorderSize = 0;
            this.buttonDown.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.buttonDown.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.buttonDown.FlatStyle = FlatStyle.Flat;
            this.buttonDown.Image = Properties.Resources.impressions_general_down_16;
            this.buttonDown.Location = new Point(773, 1);
            this.buttonDown.Margin = new Padding(1);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new Size(24, 24);
            this.buttonDown.TabIndex = 12;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
            // 
            // checkBoxGruppe
            // 
            this.checkBoxGruppe.AutoSize = true;
            this.checkBoxGruppe.Dock = DockStyle.Top;
            this.checkBoxGruppe.Location = new Point(686, 1);
            this.checkBoxGruppe.Margin = new Padding(1);
            this.checkBoxGruppe.Name = "checkBoxGruppe";
            this.checkBoxGruppe.Padding = new Padding(9, 6, 0, 0);
            this.checkBoxGruppe.Size = new Size(33, 20);
            this.checkBoxGruppe.TabIndex = 9;
            this.checkBoxGruppe.UseVisualStyleBackColor = true;
            this.checkBoxGruppe.CheckedChanged += new EventHandler(this.checkBoxGruppe_CheckedChanged);
            // 
            // textBoxBetrag
            // 
            this.textBoxBetrag.BackGroundColor = Color.FromArgb(234, 242, 248);
            this.textBoxBetrag.BeforeTouchSize = new Size(65, 22);
            this.textBoxBetrag.Cursor = Cursors.IBeam;
            this.textBoxBetrag.DecimalDigits = 2;
            this.textBoxBetrag.Dock = DockStyle.Fill;
            this.textBoxBetrag.DoubleValue = 0D;
            this.textBoxBetrag.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.textBoxBetrag.Location = new Point(562, 1);
            this.textBoxBetrag.Margin = new Padding(2, 1, 1, 1);
            this.textBoxBetrag.MaxValue = 999999999999D;
            this.textBoxBetrag.Metrocolor = Color.FromArgb(22, 165, 220);
            this.textBoxBetrag.MinValue = -999999999999D;
            this.textBoxBetrag.Name = "textBoxBetrag";
            this.textBoxBetrag.NullString = "";
            this.textBoxBetrag.ReadOnly = true;
            this.textBoxBetrag.ReadOnlyBackColor = Color.FromArgb(234, 242, 248);
            this.textBoxBetrag.Size = new Size(63, 22);
            this.textBoxBetrag.Style = TextBoxExt.theme.Default;
            this.textBoxBetrag.TabIndex = 7;
            this.textBoxBetrag.Text = "0.00";
            this.textBoxBetrag.Value = 0D;
            // 
            // textBoxRabatt
            // 
            this.textBoxRabatt.BackGroundColor = Color.FromArgb(234, 242, 248);
            this.textBoxRabatt.BeforeTouchSize = new Size(65, 22);
            this.textBoxRabatt.Cursor = Cursors.IBeam;
            this.textBoxRabatt.DecimalDigits = 4;
            this.textBoxRabatt.Dock = DockStyle.Fill;
            this.textBoxRabatt.DoubleValue = 0D;
            this.textBoxRabatt.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.textBoxRabatt.Location = new Point(472, 1);
            this.textBoxRabatt.Margin = new Padding(2, 1, 1, 1);
            this.textBoxRabatt.MaxValue = 999999999999D;
            this.textBoxRabatt.Metrocolor = Color.FromArgb(22, 165, 220);
            this.textBoxRabatt.MinValue = -999999999999D;
            this.textBoxRabatt.Name = "textBoxRabatt";
            this.textBoxRabatt.NullString = "";
            this.textBoxRabatt.NumberDecimalDigits = 4;
            this.textBoxRabatt.ReadOnlyBackColor = Color.FromArgb(234, 242, 248);
            this.textBoxRabatt.Size = new Size(35, 22);
            this.textBoxRabatt.Style = TextBoxExt.theme.Default;
            this.textBoxRabatt.TabIndex = 5;
            this.textBoxRabatt.Text = "0.0000";
            this.textBoxRabatt.Value = 0D;
            this.textBoxRabatt.TextChanged += new EventHandler(this.textBoxRabatt_TextChanged);
            // 
            // textBoxMenge
            // 
            this.textBoxMenge.BackGroundColor = Color.FromArgb(234, 242, 248);
            this.textBoxMenge.BeforeTouchSize = new Size(65, 22);
            this.textBoxMenge.Cursor = Cursors.IBeam;
            this.textBoxMenge.DecimalDigits = 4;
            this.textBoxMenge.Dock = DockStyle.Fill;
            this.textBoxMenge.DoubleValue = 0D;
            this.textBoxMenge.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.textBoxMenge.Location = new Point(306, 1);
            this.textBoxMenge.Margin = new Padding(2, 1, 1, 1);
            this.textBoxMenge.MaxValue = 999999999999D;
            this.textBoxMenge.Metrocolor = Color.FromArgb(22, 165, 220);
            this.textBoxMenge.MinValue = -999999999999D;
            this.textBoxMenge.Name = "textBoxMenge";
            this.textBoxMenge.NullString = "";
            this.textBoxMenge.NumberDecimalDigits = 4;
            this.textBoxMenge.ReadOnlyBackColor = Color.FromArgb(234, 242, 248);
            this.textBoxMenge.Size = new Size(35, 22);
            this.textBoxMenge.Style = TextBoxExt.theme.Default;
            this.textBoxMenge.TabIndex = 2;
            this.textBoxMenge.Text = "0.0000";
            this.textBoxMenge.Value = 0D;
            this.textBoxMenge.TextChanged += new EventHandler(this.textBoxMenge_TextChanged);
            // 
            // textBoxArtikelNr
            // 
            this.textBoxArtikelNr.BackColor = Color.FromArgb(234, 242, 248);
            this.textBoxArtikelNr.Cursor = Cursors.IBeam;
            this.textBoxArtikelNr.Dock = DockStyle.Fill;
            this.textBoxArtikelNr.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.textBoxArtikelNr.Location = new Point(2, 1);
            this.textBoxArtikelNr.Margin = new Padding(2, 1, 1, 1);
            this.textBoxArtikelNr.Name = "textBoxArtikelNr";
            this.textBoxArtikelNr.Size = new Size(64, 22);
            this.textBoxArtikelNr.TabIndex = 0;
            this.textBoxArtikelNr.Text = "0";
            this.textBoxArtikelNr.TextChanged += new EventHandler(this.textBoxArtikelNr_TextChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 13;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.792626F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34.447F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.529954F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.75576F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.907834F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.645161F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7.603687F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.67742F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.640553F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 23F));
            this.tableLayoutPanel.Controls.Add(this.textBoxArtikelNr, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxArtikeltext, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonDown, 12, 0);
            this.tableLayoutPanel.Controls.Add(this.checkBoxGruppe, 9, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonUp, 11, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxMenge, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonDel, 10, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxEinheit, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxWaehrung, 8, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxRabatt, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.comboBoxMWST, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxBetrag, 7, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelEk, 4, 0);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Margin = new Padding(7, 0, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new Size(800, 40);
            this.tableLayoutPanel.TabIndex = 13;
            // 
            // buttonUp
            // 
            this.buttonUp.FlatAppearance.BorderColor = SystemColors.Control;
            this.buttonUp.FlatAppearance.BorderSize = 0;
            this.buttonUp.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.buttonUp.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.buttonUp.FlatStyle = FlatStyle.Flat;
            this.buttonUp.Image = Properties.Resources.impressions_general_up_16;
            this.buttonUp.Location = new Point(747, 1);
            this.buttonUp.Margin = new Padding(1);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new Size(24, 24);
            this.buttonUp.TabIndex = 11;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.FlatAppearance.BorderColor = SystemColors.Control;
            this.buttonDel.FlatAppearance.BorderSize = 0;
            this.buttonDel.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.buttonDel.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.buttonDel.FlatStyle = FlatStyle.Flat;
            this.buttonDel.Image = Properties.Resources.impressions_general_delete_16;
            this.buttonDel.Location = new Point(721, 1);
            this.buttonDel.Margin = new Padding(1);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new Size(24, 24);
            this.buttonDel.TabIndex = 10;
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new EventHandler(this.buttonDel_Click);
            // 
            // tableLayoutPanelEk
            // 
            this.tableLayoutPanelEk.ColumnCount = 1;
            this.tableLayoutPanelEk.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelEk.Controls.Add(this.textBoxPreis, 0, 0);
            this.tableLayoutPanelEk.Controls.Add(this.labelEkp, 0, 1);
            this.tableLayoutPanelEk.Dock = DockStyle.Fill;
            this.tableLayoutPanelEk.Location = new Point(402, 0);
            this.tableLayoutPanelEk.Margin = new Padding(0);
            this.tableLayoutPanelEk.Name = "tableLayoutPanelEk";
            this.tableLayoutPanelEk.RowCount = 2;
            this.tableLayoutPanelEk.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanelEk.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelEk.Size = new Size(68, 40);
            this.tableLayoutPanelEk.TabIndex = 13;
            // 
            // textBoxPreis
            // 
            this.textBoxPreis.BackGroundColor = Color.FromArgb(234, 242, 248);
            this.textBoxPreis.BeforeTouchSize = new Size(65, 22);
            this.textBoxPreis.Cursor = Cursors.IBeam;
            this.textBoxPreis.DecimalDigits = 4;
            this.textBoxPreis.Dock = DockStyle.Fill;
            this.textBoxPreis.DoubleValue = 0D;
            this.textBoxPreis.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.textBoxPreis.Location = new Point(2, 1);
            this.textBoxPreis.Margin = new Padding(2, 1, 1, 1);
            this.textBoxPreis.MaxValue = 999999999999D;
            this.textBoxPreis.Metrocolor = Color.FromArgb(22, 165, 220);
            this.textBoxPreis.MinValue = -999999999999D;
            this.textBoxPreis.Name = "textBoxPreis";
            this.textBoxPreis.NullString = "";
            this.textBoxPreis.NumberDecimalDigits = 4;
            this.textBoxPreis.ReadOnlyBackColor = Color.FromArgb(234, 242, 248);
            this.textBoxPreis.Size = new Size(65, 22);
            this.textBoxPreis.Style = TextBoxExt.theme.Default;
            this.textBoxPreis.TabIndex = 4;
            this.textBoxPreis.Text = "0.0000";
            this.textBoxPreis.Value = 0D;
            this.textBoxPreis.TextChanged += new EventHandler(this.textBoxPreis_TextChanged);
            // 
            // labelEkp
            // 
            this.labelEkp.AutoSize = true;
            this.labelEkp.Dock = DockStyle.Top;
            this.labelEkp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.labelEkp.Location = new Point(3, 24);
            this.labelEkp.Name = "labelEkp";
            this.labelEkp.Size = new Size(62, 13);
            this.labelEkp.TabIndex = 13;
            this.labelEkp.Text = "EK: 54.54";
            this.labelEkp.TextAlign = ContentAlignment.TopRight;
            this.labelEkp.DoubleClick += new EventHandler(this.LabelEkp_DoubleClick);
            // 
            // RechnungArtikelRowUserControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new Padding(0);
            this.Name = "RechnungArtikelRowUserControl";
            this.Size = new Size(800, 40);
            this.Load += new EventHandler(this.ArtikelRowUserControl_Load);
            ((ISupportInitialize)(this.textBoxBetrag)).EndInit();
            ((ISupportInitialize)(this.textBoxRabatt)).EndInit();
            ((ISupportInitialize)(this.textBoxMenge)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanelEk.ResumeLayout(false);
            this.tableLayoutPanelEk.PerformLayout();
            ((ISupportInitialize)(this.textBoxPreis)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
