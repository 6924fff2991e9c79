/*
 * Lets an administrator tick or untick roles for users of their own group, staging each change in
 * the shared unit of work until it is saved or discarded. Load fills the user combo box and adds
 * one list entry per role description, then _initDisplay ticks the entries the selected user
 * already holds. While _loaded is true, each tick or untick inserts or deletes a UserRole row at
 * once; Save commits them all and Cancel rejects them. Roles are matched to list entries by their
 * Beschreibung text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataAccess.DAL;
using DataAccess.Models;
using Core.Forms;
using Core.Controls;
using Core.Utilities;

namespace Core.Login
{
    public class UserRoles : BaseForm
    {
        /// <summary>
        /// False while _initDisplay sets tick marks in code, so the ItemCheck handler does not turn
        /// those into inserts or deletes.
        /// </summary>
        private bool _loaded = false;
        private IContainer components;
        private User _user = new User();
        private List<Role> _roles = new List<Role>();
        private PictureBox pictureBoxLizenz;
        private Label labelUser;
        private Label labelUserRoles;
        private Button buttonSpeichern;
        private Button buttonCancel;
        private ComboBox comboBoxUser;
        private PrimeCheckedListBox checkedListBoxUserRoles;

        public UserRoles()
        {
            InitializeComponent();
            StyleFactory.SetWindowColor(this);
            SprachFactory.SetControlText(this.Controls);
            StyleFactory.SetControlStyles(this.Controls);
        }

        private void UserRoles_Load(object sender, EventArgs e)
        {
            // Reloads UserRole data so the ticks reflect the stored state rather than entities
            // already held in the context.
            _unitOfWork.Repository<UserRole>().RefreshContext();
            var lf = new LoginFactory(_unitOfWork);
            comboBoxUser.DisplayMember = "Username";
            comboBoxUser.ValueMember = "OID";
            comboBoxUser.DataSource = lf.GetUserFromOwnGroup();
            // Selecting the first user lets the SelectedIndexChanged handler load _user; with no
            // users, _user stays the empty instance created with the field.
            if (comboBoxUser.Items.Count > 0) comboBoxUser.SelectedIndex = 0;
            _roles = lf.GetRoles();
            checkedListBoxUserRoles.Items.Clear();
            foreach (var role in _roles)
            {
                checkedListBoxUserRoles.Items.Add(role.Beschreibung);
            }
            // Runs again because a selection change that happened before _roles was filled found
            // no roles to tick.
            _initDisplay();
        }

        private void _initDisplay()
        {
            _loaded = false;
            _unitOfWork.Context.Set<UserRole>()
                .Where(o => o.User_OID == _user.OID).ToList();
            var uRoles = _unitOfWork.Context.Set<UserRole>().Local
                .Where(o => o.User_OID == _user.OID || o.User == _user).ToList();
            foreach (var role in _roles)
            {
                var check = uRoles.Any(o => o.Role_OID == role.OID || o.Role == role);
                // IndexOf finds the entry by its text, so every role's Beschreibung must match an
                // entry added at load.
                var index = checkedListBoxUserRoles.Items.IndexOf(role.Beschreibung);
                if (!check)
                {
                    checkedListBoxUserRoles.SetItemChecked(index, false);
                }
                else
                {
                    checkedListBoxUserRoles.SetItemChecked(index, true);
                }
            }
            _loaded = true;
        }

        private void buttonSpeichern_Click(object sender, EventArgs e)
        {
            // Commits every insert and delete staged by the ItemCheck handler since load, for
            // every user selected in the meantime.
            _unitOfWork.Save();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Discards those staged changes, so nothing changed in this dialog is stored.
            _unitOfWork.RejectChanges();
            Close();
        }

        private void UserRoles_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void comboBoxUser_SelectedIndexChanged(object sender, EventArgs e)
        {
            _user = _unitOfWork.Context.Set<User>()
                .SingleOrDefault(o => o.OID == (Guid)comboBoxUser.SelectedValue);
            _initDisplay();
        }

        private void checkedListBoxUserRoles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_loaded) return;
            var ufl = _unitOfWork.Repository<UserRole>();
            var curItem = checkedListBoxUserRoles.Items[e.Index].ToString();
            // ItemCheck fires before the tick mark changes, so NewValue, not the list's current
            // state, holds what the user chose.
            if (e.NewValue == CheckState.Checked)
            {
                var uRole = ufl.Create();
                uRole.Role = _roles.SingleOrDefault(o => o.Beschreibung == curItem);
                uRole.User = _user;
                ufl.Insert(uRole);
            }
            else
            {
                // Removes every link between this user and a role with that description, so
                // duplicate links go together.
                var uRoles = _unitOfWork.Context.Set<UserRole>()
                    .Where(o => o.Role.Beschreibung == curItem &&
                    o.User_OID == _user.OID).ToList();
                uRoles.AddRange(_unitOfWork.Context.Set<UserRole>().Local
                    .Where(o => o.User == _user && o.Role != null && o.Role.Beschreibung == curItem)
                    .Except(uRoles).ToList());
                foreach (var role in uRoles)
                {
                    ufl.Delete(role);
                }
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

        private void InitializeComponent()
        {
            this.pictureBoxLizenz = new System.Windows.Forms.PictureBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelUserRoles = new System.Windows.Forms.Label();
            this.buttonSpeichern = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxUser = new System.Windows.Forms.ComboBox();
            this.checkedListBoxUserRoles = new Core.Controls.PrimeCheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLizenz
            // 
            this.pictureBoxLizenz.Image = global::Core.Properties.Resources.windows7_general_administrator_48;
            this.pictureBoxLizenz.Location = new System.Drawing.Point(27, 17);
            this.pictureBoxLizenz.Name = "pictureBoxLizenz";
            this.pictureBoxLizenz.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxLizenz.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLizenz.TabIndex = 24;
            this.pictureBoxLizenz.TabStop = false;
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(92, 15);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(49, 13);
            this.labelUser.TabIndex = 26;
            this.labelUser.Text = "Benutzer";
            // 
            // labelUserRoles
            // 
            this.labelUserRoles.AutoSize = true;
            this.labelUserRoles.Location = new System.Drawing.Point(91, 62);
            this.labelUserRoles.Name = "labelUserRoles";
            this.labelUserRoles.Size = new System.Drawing.Size(74, 13);
            this.labelUserRoles.TabIndex = 28;
            this.labelUserRoles.Text = "Benutzerrollen";
            // 
            // buttonSpeichern
            // 
            this.buttonSpeichern.Location = new System.Drawing.Point(373, 572);
            this.buttonSpeichern.Name = "buttonSpeichern";
            this.buttonSpeichern.Size = new System.Drawing.Size(105, 27);
            this.buttonSpeichern.TabIndex = 4;
            this.buttonSpeichern.Text = "Speichern";
            this.buttonSpeichern.UseVisualStyleBackColor = true;
            this.buttonSpeichern.Click += new System.EventHandler(this.buttonSpeichern_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(484, 572);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(105, 27);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxUser
            // 
            this.comboBoxUser.FormattingEnabled = true;
            this.comboBoxUser.Location = new System.Drawing.Point(95, 32);
            this.comboBoxUser.Name = "comboBoxUser";
            this.comboBoxUser.Size = new System.Drawing.Size(494, 21);
            this.comboBoxUser.TabIndex = 2;
            this.comboBoxUser.SelectedIndexChanged += new System.EventHandler(this.comboBoxUser_SelectedIndexChanged);
            // 
            // checkedListBoxUserRoles
            // 
            this.checkedListBoxUserRoles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBoxUserRoles.FormattingEnabled = true;
            this.checkedListBoxUserRoles.Location = new System.Drawing.Point(95, 79);
            this.checkedListBoxUserRoles.Name = "checkedListBoxUserRoles";
            this.checkedListBoxUserRoles.Size = new System.Drawing.Size(494, 472);
            this.checkedListBoxUserRoles.TabIndex = 3;
            this.checkedListBoxUserRoles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxUserRoles_ItemCheck);
            // 
            // UserRoles
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(607, 607);
            this.ControlBox = false;
            this.Controls.Add(this.checkedListBoxUserRoles);
            this.Controls.Add(this.comboBoxUser);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSpeichern);
            this.Controls.Add(this.labelUserRoles);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.pictureBoxLizenz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "UserRoles";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Benutzerrollen verwalten";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserRoles_FormClosing);
            this.Load += new System.EventHandler(this.UserRoles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLizenz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
