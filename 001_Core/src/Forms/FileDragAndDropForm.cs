/*
 * Small top-most window whose only drop target is its label: dragging files onto the label stores
 * their paths and closes the window, after which the caller reads them through GetFiles.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Core.Forms
{
    public class FileDragAndDropForm : Form
    {
        private IContainer components;
        private Label labelFile;
        /// <summary>
        /// Starts as an empty array, so GetFiles returns zero paths rather than null when the
        /// window is closed without a drop.
        /// </summary>
        private string[] _files = new string[0];

        public FileDragAndDropForm()
        {
            this.InitializeComponent();
        }

        public string[] GetFiles()
        {
            return this._files;
        }

        private void labelFile_DragDrop(object sender, DragEventArgs e)
        {
            this._files = (string[])e.Data.GetData(DataFormats.FileDrop);
            this.Close();
        }

        private void labelFile_DragEnter(object sender, DragEventArgs e)
        {
            // Any other data leaves the effect at None, so only file drops are accepted.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelFile = new Label();
            base.SuspendLayout();
            this.labelFile.AllowDrop = true;
            this.labelFile.AutoSize = true;
            this.labelFile.Font = new Font("Arial", 18f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelFile.Location = new Point(0x19, 0x16);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new Size(0x106, 0x1b);
            this.labelFile.TabIndex = 0;
            this.labelFile.Text = "Datei hier drauf ziehen.";
            this.labelFile.DragDrop += new DragEventHandler(this.labelFile_DragDrop);
            this.labelFile.DragEnter += new DragEventHandler(this.labelFile_DragEnter);
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x138, 0x49);
            base.Controls.Add(this.labelFile);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FileDragAndDropForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datei auswählen";
            base.TopMost = true;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
