/*
 * Borderless splash window showing a logo; a timer first waits, then fades the window out and
 * closes it. On close, FormFactory.MainFormActivate is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Properties;

namespace Core.Forms
{
    public class LogoForm : Form
    {
        private readonly DateTime _start;
        private readonly int _speed = 40;
        private readonly int _wait = 14;
        private IContainer components;
        private PictureBox pictureBox;
        private Timer timerFadeOut;

        public LogoForm()
        {
            InitializeComponent();

            _start = DateTime.Now;
            // Overrides the 50 ms set in InitializeComponent, so ticks come every 40 ms.
            timerFadeOut.Interval = _speed;
            timerFadeOut.Enabled = true;
        }

        private void timerFadeOut_Tick(object sender, EventArgs e)
        {
            // TimeSpan.Seconds is only the seconds component, so with _wait at 14 fading starts
            // once 15 whole seconds have passed. Each tick then lowers Opacity by 0.1, which takes
            // about ten ticks, or 400 ms, to reach zero.
            if ((DateTime.Now - _start).Seconds > _wait)
            {
                Opacity -= 0.1;
                if (Opacity <= 0)
                {
                    timerFadeOut.Enabled = false;
                    Close();
                }
            }
        }

        private void SplashScreenForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormFactory.MainFormActivate();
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
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LogoForm));
            pictureBox = new PictureBox();
            timerFadeOut = new Timer(components);
            ((ISupportInitialize)(pictureBox)).BeginInit();
            SuspendLayout();
            pictureBox.BackColor = Color.White;
            pictureBox.BorderStyle = BorderStyle.FixedSingle;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.Image = Resources.logo_800;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(951, 545);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            timerFadeOut.Interval = 50;
            timerFadeOut.Tick += new EventHandler(timerFadeOut_Tick);
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(951, 545);
            ControlBox = false;
            Controls.Add(pictureBox);
            FormBorderStyle = FormBorderStyle.None;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LogoForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Prime Software";
            FormClosed += new FormClosedEventHandler(SplashScreenForm_FormClosed);
            ((ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);
        }
    }
}
