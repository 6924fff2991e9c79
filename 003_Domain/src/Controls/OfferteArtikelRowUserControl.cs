/*
 * Binds one OffertArtikel to a row of input controls. The constructor only stores the repository,
 * unit of work, lookup arrays and purchase price; Load fills the controls from _data, and _isInit
 * is set only after that. From then on, each edit handler writes the control value back into
 * _data, recomputes the shown amount with CalcBetrag and raises DataChanged. Combo box changes
 * also save through _entity at once, while text and number edits stay in memory until UpdateData
 * is called. Delete and move go through a new OffertArtikelRepository on the same unit of work,
 * then raise DelDisplay or SortDisplay so the container can rebuild its rows.
 */
using System;
using System.Windows.Forms;
using Core.Controls;
using Core.Forms;
using Core.Utilities;
using DataAccess.DAL;
using DataAccess.Models;
using Domain.Domains;

namespace Domain.Controls
{
    public class OfferteArtikelRowUserControl : UserControl
    {
        /// <summary>
        /// DataChanged is raised with this row as sender, while DelDisplay and SortDisplay pass the
        /// OffertArtikel itself as sender.
        /// </summary>
        public event EventHandler DataChanged;
        public event EventHandler DelDisplay;
        public event EventHandler SortDisplay;

        /// <summary>
        /// Stays false until Load has copied _data into the controls. Every change handler tests
        /// it, so filling the controls never writes back into _data, saves, or raises DataChanged.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// The entity edited in place. Handlers change it directly, and it is saved only by
        /// _entity.Update in the combo handlers or by UpdateData.
        /// </summary>
        private readonly OffertArtikel _data;

        /// <summary>
        /// Lookup lists shared by the caller. Load binds each combo box to a clone, so the combo
        /// boxes never bind to the caller's array instance.
        /// </summary>
        private readonly Array _waehrung;
        private readonly Array _mwst;
        private readonly Array _einheit;
        /// <summary>
        /// Shown in labelEkp as "EK: …", with the text left empty when it is zero. It is also
        /// passed to GetMaxProzent when the label is double-clicked.
        /// </summary>
        private readonly decimal _einkaufspreis;
        private readonly OffertArtikelRepository _entity;
        private readonly IUnitOfWork _unitOfWork;


        /// <summary>
        /// Chooses whether CalcBetrag shows the amount without or with VAT.
        /// </summary>
        private bool _betragExklMwst = true;


        private System.ComponentModel.IContainer components = null;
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
        /// InitializeComponent runs last and only builds the controls; no value from data reaches
        /// them until Load.
        /// </summary>
        public OfferteArtikelRowUserControl(IUnitOfWork unitOfWork, bool betragExklMwst, OffertArtikelRepository entity, OffertArtikel data, Array mwst, Array waehrung, Array einheit, decimal einkaufspreis)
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
        /// The new value reaches _data.Rabatt only through textBoxRabatt_TextChanged, and only
        /// after Load has set _isInit.
        /// </summary>
        public void SetRabatt(decimal rabatt)
        {
            textBoxRabatt.Value = (double)rabatt;
        }

        /// <summary>
        /// Compares the shown currency text, which is the Name member of the bound item, with the
        /// given string. It returns true only on an exact, case-sensitive match.
        /// </summary>
        public bool Validate(string waehrung)
        {
            return comboBoxWaehrung.Text == waehrung;
        }

        /// <summary>
        /// Saves the edits that the text and number handlers made only in memory.
        /// </summary>
        public void UpdateData()
        {
            _entity.Update(_data);
        }

        /// <summary>
        /// Suspends layout and opens init/update batches so that the many property sets below do
        /// not redraw or lay out one by one. Each one is closed again at the end of the method.
        /// </summary>
        private void ArtikelRowUserControl_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            tableLayoutPanel.SuspendLayout();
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

            // DataSource and the member names must be set before SelectedValue further down, or
            // the OID values could not be matched to items.
            comboBoxWaehrung.DataSource = (Array) _waehrung.Clone();
            comboBoxWaehrung.DisplayMember = "Name";
            comboBoxWaehrung.ValueMember = "OID";
            
            comboBoxMWST.DataSource = (Array)_mwst.Clone();
            comboBoxMWST.DisplayMember = "ProzentD";
            comboBoxMWST.ValueMember = "OID";

            comboBoxEinheit.DataSource = (Array)_einheit.Clone();
            comboBoxEinheit.DisplayMember = "Name";
            comboBoxEinheit.ValueMember = "OID";

            // Limits for input. The discount is kept in the range 0 to 100, while quantity and
            // price may be negative.
            textBoxArtikelNr.MaxLength = 200;
            textBoxArtikeltext.MaxLength = 2000;
            textBoxPreis.MaxValue = 99999999.99;
            textBoxPreis.MinValue = -99999999.99;
            textBoxMenge.MaxValue = 99999999.99;
            textBoxMenge.MinValue = -99999999.99;
            textBoxRabatt.MaxValue = 100;
            textBoxRabatt.MinValue = 0;

            textBoxArtikelNr.Text = _data.ArtikelNr;
            textBoxArtikeltext.Text = _data.Text;
            textBoxPreis.Value = (double) _data.Preis;
            // CalcBetrag reads _data, not the controls, so calling it before quantity and discount
            // are filled in still gives the full amount.
            CalcBetrag();
            textBoxMenge.Value = (double)_data.Menge;
            textBoxRabatt.Value =  (double)_data.Rabatt;
            // These settings fire SelectedIndexChanged, but _isInit is still false, so nothing is
            // written or saved.
            comboBoxEinheit.SelectedValue = _data.Einheit_OID;
            comboBoxMWST.SelectedValue = _data.Mwst_OID;
            comboBoxWaehrung.SelectedValue = _data.Waehrung_OID;
            checkBoxGruppe.Checked = _data.Gruppe;
            CheckBoxGruppeCheckState(checkBoxGruppe.Checked);

            // Only from here on do user edits flow back into _data.
            _isInit = true;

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

        private void buttonDel_Click(object sender, EventArgs e)
        {
            // Deletes only after the user answers Yes; on No nothing changes and no event is
            // raised.
            if (PrimeMsgBox.Show(
                "Wollen Sie wirklich löschen?",
                "Löschen",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var ent = new OffertArtikelRepository(_unitOfWork);
                ent.Delete(_data.OID);
                // Passes the deleted entity as sender so the container knows which row to remove.
                DelDisplay?.Invoke(_data, e);
            }
        }

        /// <summary>
        /// A checked state turns the row into a one-line heading 24 pixels high, with every amount
        /// field hidden. Unchecked restores the two-line row of 40 pixels. The check box and the
        /// delete and move buttons stay visible in both states.
        /// </summary>
        private void CheckBoxGruppeCheckState(bool state)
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
        /// Computes the amount from the values in _data through the static repository methods, each
        /// given three zero decimals, and turns the decimal into a double for the text box.
        /// </summary>
        private void CalcBetrag()
        {
            if (_betragExklMwst)
            {
                textBoxBetrag.Value = Convert.ToDouble(OffertArtikelRepository.CalcBetragExklMwst(_data, decimal.Zero, decimal.Zero, decimal.Zero));
            }
            else
            {
                textBoxBetrag.Value = Convert.ToDouble(OffertArtikelRepository.CalcBetragInklMwst(_data, decimal.Zero, decimal.Zero, decimal.Zero));
            }
            labelEkp.Text = "EK: " + _einkaufspreis;
            // A purchase price of zero clears the label text instead of showing "EK: 0".
            if (_einkaufspreis == decimal.Zero)
            {
                labelEkp.Text = "";
            }
        }

        private void checkBoxGruppe_CheckedChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                // Only changes _data; saving is left to UpdateData.
                _data.Gruppe = checkBoxGruppe.Checked;
                CheckBoxGruppeCheckState(checkBoxGruppe.Checked);
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxMenge_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                // Converts the box's double back to decimal, so the stored quantity depends on
                // that round trip.
                _data.Menge = Convert.ToDecimal(textBoxMenge.Value);
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxPreis_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Preis = Convert.ToDecimal(textBoxPreis.Value);
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxRabatt_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Rabatt = Convert.ToDecimal(textBoxRabatt.Value);
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxArtikelNr_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.ArtikelNr = textBoxArtikelNr.Text;
                // Typing an article number by hand drops the link to a stored article and hides
                // the purchase-price label. CalcBetrag resets the label text but not its
                // visibility, so the label stays hidden until the group check box shows it again.
                _data.Artikel_OID = null;
                labelEkp.Visible = false;
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void textBoxArtikeltext_TextChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                _data.Text = textBoxArtikeltext.Text;
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Only a selected value that parses as a Guid is stored and saved at once. A null or
        /// unparsable value leaves _data unchanged, but the amount is still recomputed and
        /// DataChanged still fires. The VAT and currency handlers below work the same way.
        /// </summary>
        private void comboBoxEinheit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                if (comboBoxEinheit.SelectedValue != null)
                {
                    Guid guid;
                    if (Guid.TryParse(comboBoxEinheit.SelectedValue.ToString(), out guid))
                    {
                        _data.Einheit_OID = guid;
                        _entity.Update(_data);
                    }
                }
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void comboBoxMWST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                if (comboBoxMWST.SelectedValue != null)
                {
                    Guid guid;
                    if (Guid.TryParse(comboBoxMWST.SelectedValue.ToString(), out guid))
                    {
                        _data.Mwst_OID = guid;
                        _entity.Update(_data);
                    }
                }
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        private void comboBoxWaehrung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInit)
            {
                if (comboBoxWaehrung.SelectedValue != null)
                {
                    Guid guid;
                    if (Guid.TryParse(comboBoxWaehrung.SelectedValue.ToString(), out guid))
                    {
                        _data.Waehrung_OID = guid;
                        _entity.Update(_data);
                    }
                }
                CalcBetrag();
                DataChanged?.Invoke(this, e);
            }
        }

        /// <summary>
        /// The number of steps is set by the modifier key: Control gives 10, Shift gives 5, and no
        /// modifier gives 1. Because the comparison is exact, Control+Shift moves only 1 step.
        /// UpSort runs once per step, so Shift calls it five times.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            var ent = new OffertArtikelRepository(_unitOfWork);
            if (ModifierKeys == Keys.Control)
            {
                for (var i = 0; i < 10; i++)
                {
                    ent.UpSort(_data.Offerte_OID, _data.OID);
                }
            }
            else if (ModifierKeys == Keys.Shift)
            {
                for (var i = 0; i < 5; i++)
                {
                    ent.UpSort(_data.Offerte_OID, _data.OID);
                }
            }
            else
            {
                ent.UpSort(_data.Offerte_OID, _data.OID);
            }
            SortDisplay?.Invoke(_data, e);
        }

        /// <summary>
        /// Mirrors buttonUp_Click with DownSort.
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            var ent = new OffertArtikelRepository(_unitOfWork);
            if (ModifierKeys == Keys.Control)
            {
                for (var i = 0; i < 10; i++)
                {
                    ent.DownSort(_data.Offerte_OID, _data.OID);
                }
            }
            else if (ModifierKeys == Keys.Shift)
            {
                for (var i = 0; i < 5; i++)
                {
                    ent.DownSort(_data.Offerte_OID, _data.OID);
                }
            }
            else
            {
                ent.DownSort(_data.Offerte_OID, _data.OID);
            }
            SortDisplay?.Invoke(_data, e);
        }

        /// <summary>
        /// Stops the mouse wheel from changing the selection, and with it the stored OID, while the
        /// user scrolls the list of rows. The cast relies on Windows Forms passing
        /// HandledMouseEventArgs to MouseWheel.
        /// </summary>
        private void combobox_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Opens the list on any click, because typed input is blocked below.
        /// </summary>
        private void combobox_Click(object sender, EventArgs e)
        {
            ((ComboBox)sender).DroppedDown = true;
        }

        /// <summary>
        /// Swallows typed characters, so a value can only be picked from the list.
        /// </summary>
        private void combobox_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Swallows Delete as well, so the selection cannot be cleared from the keyboard.
        /// </summary>
        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Gives the text four lines, 104 pixels, while it is being edited. Heading rows are
        /// skipped so that they keep their 24-pixel height.
        /// </summary>
        private void textBoxArtikeltext_Enter(object sender, EventArgs e)
        {
            if (_isInit && !checkBoxGruppe.Checked)
            {
                Height = 104; //4 Zeilen
            }
        }

        private void textBoxArtikeltext_Leave(object sender, EventArgs e)
        {
            if (_isInit && !checkBoxGruppe.Checked)
            {
                // Returns to the two-line height that CheckBoxGruppeCheckState uses for normal
                // rows.
                Height = 40; //2 Zeilen
            }
        }

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion dispose

        /// <summary>
        /// Asks ArtikelRepository.GetMaxProzent for a discount based on the line and the purchase
        /// price. The result is used only when it is below 100; for example, 12.5 puts 12.5 into
        /// the discount box, which then updates _data.Rabatt through its TextChanged handler.
        /// </summary>
        private void LabelEkp_DoubleClick(object sender, EventArgs e)
        {
            var percent = Convert.ToDouble(ArtikelRepository.GetMaxProzent(_data, _einkaufspreis));
            if (percent < 100)
            {
                textBoxRabatt.Value = percent;
            }
        }



        #region Code generated by the form designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxArtikeltext = new System.Windows.Forms.TextBox();
            this.comboBoxEinheit = new System.Windows.Forms.ComboBox();
            this.comboBoxMWST = new System.Windows.Forms.ComboBox();
            this.comboBoxWaehrung = new System.Windows.Forms.ComboBox();
            this.buttonDown = new System.Windows.Forms.Button();
            this.checkBoxGruppe = new System.Windows.Forms.CheckBox();
            this.textBoxBetrag = new Core.Controls.PrimeDecimalTextBox();
            this.textBoxRabatt = new Core.Controls.PrimeDecimalTextBox();
            this.textBoxMenge = new Core.Controls.PrimeDecimalTextBox();
            this.textBoxArtikelNr = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.tableLayoutPanelEk = new System.Windows.Forms.TableLayoutPanel();
            this.labelEkp = new System.Windows.Forms.Label();
            this.textBoxPreis = new Core.Controls.PrimeDecimalTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBetrag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRabatt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMenge)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelEk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPreis)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxArtikeltext
            // 
            this.textBoxArtikeltext.AcceptsReturn = true;
            this.textBoxArtikeltext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxArtikeltext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxArtikeltext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxArtikeltext.Location = new System.Drawing.Point(69, 1);
            this.textBoxArtikeltext.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxArtikeltext.Multiline = true;
            this.textBoxArtikeltext.Name = "textBoxArtikeltext";
            this.textBoxArtikeltext.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxArtikeltext.Size = new System.Drawing.Size(234, 38);
            this.textBoxArtikeltext.TabIndex = 1;
            this.textBoxArtikeltext.TextChanged += new System.EventHandler(this.textBoxArtikeltext_TextChanged);
            this.textBoxArtikeltext.Enter += new System.EventHandler(this.textBoxArtikeltext_Enter);
            this.textBoxArtikeltext.Leave += new System.EventHandler(this.textBoxArtikeltext_Leave);
            // 
            // comboBoxEinheit
            // 
            this.comboBoxEinheit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.comboBoxEinheit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxEinheit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEinheit.FormattingEnabled = true;
            this.comboBoxEinheit.Location = new System.Drawing.Point(344, 1);
            this.comboBoxEinheit.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.comboBoxEinheit.Name = "comboBoxEinheit";
            this.comboBoxEinheit.Size = new System.Drawing.Size(57, 24);
            this.comboBoxEinheit.TabIndex = 3;
            this.comboBoxEinheit.SelectedIndexChanged += new System.EventHandler(this.comboBoxEinheit_SelectedIndexChanged);
            this.comboBoxEinheit.Click += new System.EventHandler(this.combobox_Click);
            this.comboBoxEinheit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxEinheit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxEinheit.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.combobox_MouseWheel);
            // 
            // comboBoxMWST
            // 
            this.comboBoxMWST.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.comboBoxMWST.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxMWST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxMWST.FormattingEnabled = true;
            this.comboBoxMWST.Location = new System.Drawing.Point(510, 1);
            this.comboBoxMWST.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.comboBoxMWST.Name = "comboBoxMWST";
            this.comboBoxMWST.Size = new System.Drawing.Size(49, 24);
            this.comboBoxMWST.TabIndex = 6;
            this.comboBoxMWST.SelectedIndexChanged += new System.EventHandler(this.comboBoxMWST_SelectedIndexChanged);
            this.comboBoxMWST.Click += new System.EventHandler(this.combobox_Click);
            this.comboBoxMWST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxMWST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxMWST.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.combobox_MouseWheel);
            // 
            // comboBoxWaehrung
            // 
            this.comboBoxWaehrung.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.comboBoxWaehrung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxWaehrung.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxWaehrung.FormattingEnabled = true;
            this.comboBoxWaehrung.Location = new System.Drawing.Point(628, 1);
            this.comboBoxWaehrung.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.comboBoxWaehrung.Name = "comboBoxWaehrung";
            this.comboBoxWaehrung.Size = new System.Drawing.Size(56, 24);
            this.comboBoxWaehrung.TabIndex = 8;
            this.comboBoxWaehrung.SelectedIndexChanged += new System.EventHandler(this.comboBoxWaehrung_SelectedIndexChanged);
            this.comboBoxWaehrung.Click += new System.EventHandler(this.combobox_Click);
            this.comboBoxWaehrung.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox_KeyDown);
            this.comboBoxWaehrung.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.combobox_KeyPress);
            this.comboBoxWaehrung.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.combobox_MouseWheel);
            // 
            // buttonDown
            // 
            this.buttonDown.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonDown.FlatAppearance.BorderSize = 0;
            this.buttonDown.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonDown.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDown.Image = global::Domain.Properties.Resources.impressions_general_down_16;
            this.buttonDown.Location = new System.Drawing.Point(773, 1);
            this.buttonDown.Margin = new System.Windows.Forms.Padding(1);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(24, 24);
            this.buttonDown.TabIndex = 12;
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // checkBoxGruppe
            // 
            this.checkBoxGruppe.AutoSize = true;
            this.checkBoxGruppe.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkBoxGruppe.Location = new System.Drawing.Point(686, 1);
            this.checkBoxGruppe.Margin = new System.Windows.Forms.Padding(1);
            this.checkBoxGruppe.Name = "checkBoxGruppe";
            this.checkBoxGruppe.Padding = new System.Windows.Forms.Padding(9, 6, 0, 0);
            this.checkBoxGruppe.Size = new System.Drawing.Size(33, 20);
            this.checkBoxGruppe.TabIndex = 9;
            this.checkBoxGruppe.UseVisualStyleBackColor = true;
            this.checkBoxGruppe.CheckedChanged += new System.EventHandler(this.checkBoxGruppe_CheckedChanged);
            // 
            // textBoxBetrag
            // 
            this.textBoxBetrag.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxBetrag.BeforeTouchSize = new System.Drawing.Size(65, 22);
            this.textBoxBetrag.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxBetrag.DecimalDigits = 2;
            this.textBoxBetrag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxBetrag.DoubleValue = 0D;
            this.textBoxBetrag.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxBetrag.Location = new System.Drawing.Point(562, 1);
            this.textBoxBetrag.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxBetrag.MaxValue = 999999999999D;
            this.textBoxBetrag.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxBetrag.MinValue = -999999999999D;
            this.textBoxBetrag.Name = "textBoxBetrag";
            this.textBoxBetrag.NullString = "";
            this.textBoxBetrag.ReadOnly = true;
            this.textBoxBetrag.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxBetrag.Size = new System.Drawing.Size(63, 22);
            this.textBoxBetrag.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.None;
            this.textBoxBetrag.TabIndex = 7;
            this.textBoxBetrag.Text = "0.00";
            this.textBoxBetrag.Value = 0D;
            // 
            // textBoxRabatt
            // 
            this.textBoxRabatt.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxRabatt.BeforeTouchSize = new System.Drawing.Size(65, 22);
            this.textBoxRabatt.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxRabatt.DecimalDigits = 4;
            this.textBoxRabatt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRabatt.DoubleValue = 0D;
            this.textBoxRabatt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxRabatt.Location = new System.Drawing.Point(472, 1);
            this.textBoxRabatt.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxRabatt.MaxValue = 999999999999D;
            this.textBoxRabatt.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxRabatt.MinValue = -999999999999D;
            this.textBoxRabatt.Name = "textBoxRabatt";
            this.textBoxRabatt.NullString = "";
            this.textBoxRabatt.NumberDecimalDigits = 4;
            this.textBoxRabatt.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxRabatt.Size = new System.Drawing.Size(35, 22);
            this.textBoxRabatt.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.None;
            this.textBoxRabatt.TabIndex = 5;
            this.textBoxRabatt.Text = "0.0000";
            this.textBoxRabatt.Value = 0D;
            this.textBoxRabatt.TextChanged += new System.EventHandler(this.textBoxRabatt_TextChanged);
            // 
            // textBoxMenge
            // 
            this.textBoxMenge.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxMenge.BeforeTouchSize = new System.Drawing.Size(65, 22);
            this.textBoxMenge.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxMenge.DecimalDigits = 4;
            this.textBoxMenge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxMenge.DoubleValue = 0D;
            this.textBoxMenge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxMenge.Location = new System.Drawing.Point(306, 1);
            this.textBoxMenge.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxMenge.MaxValue = 999999999999D;
            this.textBoxMenge.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxMenge.MinValue = -999999999999D;
            this.textBoxMenge.Name = "textBoxMenge";
            this.textBoxMenge.NullString = "";
            this.textBoxMenge.NumberDecimalDigits = 4;
            this.textBoxMenge.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxMenge.Size = new System.Drawing.Size(35, 22);
            this.textBoxMenge.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.None;
            this.textBoxMenge.TabIndex = 2;
            this.textBoxMenge.Text = "0.0000";
            this.textBoxMenge.Value = 0D;
            this.textBoxMenge.TextChanged += new System.EventHandler(this.textBoxMenge_TextChanged);
            // 
            // textBoxArtikelNr
            // 
            this.textBoxArtikelNr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxArtikelNr.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxArtikelNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxArtikelNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxArtikelNr.Location = new System.Drawing.Point(2, 1);
            this.textBoxArtikelNr.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxArtikelNr.Name = "textBoxArtikelNr";
            this.textBoxArtikelNr.Size = new System.Drawing.Size(64, 22);
            this.textBoxArtikelNr.TabIndex = 0;
            this.textBoxArtikelNr.Text = "0";
            this.textBoxArtikelNr.TextChanged += new System.EventHandler(this.textBoxArtikelNr_TextChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 13;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.792626F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.447F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.529954F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.75576F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.907834F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5.645161F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.603687F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.67742F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.640553F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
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
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(800, 40);
            this.tableLayoutPanel.TabIndex = 13;
            // 
            // buttonUp
            // 
            this.buttonUp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonUp.FlatAppearance.BorderSize = 0;
            this.buttonUp.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonUp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUp.Image = global::Domain.Properties.Resources.impressions_general_up_16;
            this.buttonUp.Location = new System.Drawing.Point(747, 1);
            this.buttonUp.Margin = new System.Windows.Forms.Padding(1);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(24, 24);
            this.buttonUp.TabIndex = 11;
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonDel.FlatAppearance.BorderSize = 0;
            this.buttonDel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonDel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDel.Image = global::Domain.Properties.Resources.impressions_general_delete_16;
            this.buttonDel.Location = new System.Drawing.Point(721, 1);
            this.buttonDel.Margin = new System.Windows.Forms.Padding(1);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(24, 24);
            this.buttonDel.TabIndex = 10;
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // tableLayoutPanelEk
            // 
            this.tableLayoutPanelEk.ColumnCount = 1;
            this.tableLayoutPanelEk.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelEk.Controls.Add(this.labelEkp, 0, 1);
            this.tableLayoutPanelEk.Controls.Add(this.textBoxPreis, 0, 0);
            this.tableLayoutPanelEk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelEk.Location = new System.Drawing.Point(402, 0);
            this.tableLayoutPanelEk.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelEk.Name = "tableLayoutPanelEk";
            this.tableLayoutPanelEk.RowCount = 2;
            this.tableLayoutPanelEk.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelEk.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelEk.Size = new System.Drawing.Size(68, 40);
            this.tableLayoutPanelEk.TabIndex = 13;
            // 
            // labelEkp
            // 
            this.labelEkp.AutoSize = true;
            this.labelEkp.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEkp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEkp.Location = new System.Drawing.Point(3, 24);
            this.labelEkp.Name = "labelEkp";
            this.labelEkp.Size = new System.Drawing.Size(62, 13);
            this.labelEkp.TabIndex = 13;
            this.labelEkp.Text = "EK: 54.54";
            this.labelEkp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelEkp.DoubleClick += new System.EventHandler(this.LabelEkp_DoubleClick);
            // 
            // textBoxPreis
            // 
            this.textBoxPreis.BackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxPreis.BeforeTouchSize = new System.Drawing.Size(65, 22);
            this.textBoxPreis.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.textBoxPreis.DecimalDigits = 4;
            this.textBoxPreis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPreis.DoubleValue = 0D;
            this.textBoxPreis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.textBoxPreis.Location = new System.Drawing.Point(2, 1);
            this.textBoxPreis.Margin = new System.Windows.Forms.Padding(2, 1, 1, 1);
            this.textBoxPreis.MaxValue = 999999999999D;
            this.textBoxPreis.Metrocolor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.textBoxPreis.MinValue = -999999999999D;
            this.textBoxPreis.Name = "textBoxPreis";
            this.textBoxPreis.NullString = "";
            this.textBoxPreis.NumberDecimalDigits = 4;
            this.textBoxPreis.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(248)))));
            this.textBoxPreis.Size = new System.Drawing.Size(65, 22);
            this.textBoxPreis.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.None;
            this.textBoxPreis.TabIndex = 4;
            this.textBoxPreis.Text = "0.0000";
            this.textBoxPreis.Value = 0D;
            this.textBoxPreis.TextChanged += new System.EventHandler(this.textBoxPreis_TextChanged);
            // 
            // OfferteArtikelRowUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "OfferteArtikelRowUserControl";
            this.Size = new System.Drawing.Size(800, 40);
            this.Load += new System.EventHandler(this.ArtikelRowUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxBetrag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRabatt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxMenge)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanelEk.ResumeLayout(false);
            this.tableLayoutPanelEk.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPreis)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
