/*
 * Shows a borderless logo window with a loading message in the installed Windows UI language,
 * falling back to German for anything other than EN, IT or FR. On Load, three timers start:
 * fade-in, trailing dots, and polling of FormFactory.DoCloseSplashScreen. Either that flag or two
 * minutes on screen triggers FadeOut, which closes the form; closing then activates the main
 * window.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Core.Utilities;

namespace Core.Forms {
	public partial class SplashScreenForm : Form {
		private int          _counter;
		private DateTime     _start;
		private readonly int _speed = 40;
		private readonly string _text;

		public SplashScreenForm(int speed = 40) {
			InitializeComponent();
			Opacity = 0;
			_speed  = speed;

			var ger = "Das Programm wird geladen.";
			var fra = "Le programme est chargé.";
			var ita = "Il programma è caricato.";
			var eng = "The application is loading.";
			var axt = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpper();
			_text = ger;
			if (axt == "EN")
				_text = eng;
			if (axt == "IT")
				_text = ita;
			if (axt == "FR")
				_text = fra;

			labelLoading.Text  = _text;
			// Centres the autosized label using its width after the text is set.
			labelLoading.Left = (Width/2) - (labelLoading.Width/2);
		}

		/// <summary>
		/// Einblenden Methode
		/// </summary>
		public void FadeIn() {
			_start              = DateTime.Now;
			timerFadeIn.Interval = _speed;
			timerFadeIn.Enabled  = true;
			timerLoading.Interval = 200;
			timerLoading.Enabled  = true;
			timerClose.Interval   = 40;
			timerClose.Enabled    = true;
		}

		/// <summary>
		/// Ausblenden Methode
		/// </summary>
		public void FadeOut() {
			timerClose.Enabled   = false;
			timerFadeIn.Enabled = false;
			timerFadeOut.Interval = _speed;
			timerFadeOut.Enabled  = true;
		}

		/// <summary>
		/// Ausblenden Methode
		/// </summary>
		private void timerFadeOut_Tick(object sender, EventArgs e) {
			// From full opacity, four steps of 0.25 reach zero, about 160 ms at the default speed
			// of 40.
			Opacity -= 0.25;
			if (Opacity <= 0) {
				timerFadeOut.Enabled = false;
				Close();
			}
		}

		private void timerFadeIn_Tick(object sender, EventArgs e) {
			// From 0 it takes 13 steps of 0.08 to reach 1, about 520 ms at speed 40.
			Opacity += 0.08;
			if (Opacity >= 1) {
				timerFadeIn.Enabled = false;
			}
		}

		private void SplashScreenForm_Load(object sender, EventArgs e) {
			FadeIn();
		}

		private void timerLoading_Tick(object sender, EventArgs e) {
			// The counter cycles from 0 to 14, so the message shows zero to fourteen dots before
			// starting over.
			if (_counter >= 15)
				_counter = 0;
			labelLoading.Text = _text + string.Concat(Enumerable.Repeat(".", _counter++));
			if (DateTime.Now.Subtract(_start).TotalMinutes >= 2) {
				FadeOut();
			}
		}

		private void timerClose_Tick(object sender, EventArgs e) {
			if (FormFactory.DoCloseSplashScreen) {
				FadeOut();
			}
		}

		private void SplashScreenForm_FormClosed(object sender, FormClosedEventArgs e) {
			FormFactory.MainFormActivate();
		}
	}
}
