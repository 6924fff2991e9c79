using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Controls;

namespace Core.Forms
{
    partial class NoRepForm
    {
        private IContainer components;
        private GroupBox groupBoxConfigEdit;
        private EditControl editControl;
        private Button buttonSaveExit;
        private Button buttonCancel;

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
            var resources = new ComponentResourceManager(typeof(NoRepForm));
            groupBoxConfigEdit = new GroupBox();
            editControl = new EditControl();
            buttonSaveExit = new Button();
            buttonCancel = new Button();
            groupBoxConfigEdit.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxConfigEdit
            // 
            groupBoxConfigEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxConfigEdit.Controls.Add(editControl);
            groupBoxConfigEdit.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            groupBoxConfigEdit.Location = new Point(12, 22);
            groupBoxConfigEdit.Name = "groupBoxConfigEdit";
            groupBoxConfigEdit.Size = new Size(1060, 680);
            groupBoxConfigEdit.TabIndex = 10;
            groupBoxConfigEdit.TabStop = false;
            // 
            // editControl
            // 
            editControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            editControl.AutoScroll = true;
            editControl.Data = resources.GetObject("editControl.Data");
            editControl.Location = new Point(19, 32);
            editControl.Margin = new Padding(4);
            editControl.Name = "editControl";
            editControl.Size = new Size(1018, 628);
            editControl.TabIndex = 6;
            editControl.DataChanged += editControl_DataChanged;
            // 
            // buttonSaveExit
            // 
            buttonSaveExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSaveExit.ImageAlign = ContentAlignment.TopLeft;
            buttonSaveExit.Location = new Point(812, 708);
            buttonSaveExit.Name = "buttonSaveExit";
            buttonSaveExit.Size = new Size(127, 41);
            buttonSaveExit.TabIndex = 12;
            buttonSaveExit.Text = "Speichern";
            buttonSaveExit.TextImageRelation = TextImageRelation.ImageAboveText;
            buttonSaveExit.UseVisualStyleBackColor = false;
            buttonSaveExit.Click += buttonSaveExit_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ImageAlign = ContentAlignment.TopLeft;
            buttonCancel.Location = new Point(945, 708);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(127, 41);
            buttonCancel.TabIndex = 13;
            buttonCancel.Text = "Abbrechen";
            buttonCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // NoRepForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new Size(1084, 761);
            Controls.Add(buttonSaveExit);
            Controls.Add(buttonCancel);
            Controls.Add(groupBoxConfigEdit);
            Name = "NoRepForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "EditForm";
            FormClosing += EditForm_FormClosing;
            FormClosed += EditForm_FormClosed;
            Load += EditForm_Load;
            SizeChanged += EditForm_SizeChanged;
            groupBoxConfigEdit.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
