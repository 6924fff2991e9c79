/*
 * Opens record dialogs, runs a splash screen on its own thread and offers timing and GUI-handle
 * diagnostics. The three dialog helpers all follow the same steps: build the form, apply the
 * owner's window state, set the icon, load the named field list, attach the repository, show it
 * modally over the owner, then dispose it. The splash is never closed directly: CloseSplashScreen
 * sets a static flag that the splash form polls from its own thread. SetTimerStart and GetTimerEnd
 * share one static start time.
 */
using Core.Controls;
using Core.Fields;
using Core.Utilities;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Form = System.Windows.Forms.Form;

namespace Core.Forms {
	public static class FormFactory {
		public static bool DoCloseSplashScreen = false;
		private static System.Threading.Thread _splashThread;
		private static DateTime _startDateTime = DateTime.Now;

		/// <summary>
		/// Zeigt bzw. kreiert ein ListEditForm auf Basis der übergebenen Felder
		/// </summary>
		public static void ShowListEditForm(Form form, string windowTitle, bool allowDelete, StyleFactory.ImageTyp icon, FieldFactory.FieldList nameFieldList, dynamic repository) {
			// Passes allowDelete and two fixed true flags; the edit-only variant below passes
			// false for all three.
			var f = new ListEditForm(SprachFactory.Get(windowTitle), allowDelete, true, true);
			StyleFactory.SetWindowState(form, f);
			f.SetGroupBoxIcon(icon);
			f.LoadFields(FieldFactory.GetFieldList(nameFieldList));
			f.SetRepository(repository);
			// ShowDialog blocks until the user closes the dialog, and Dispose follows because a
			// form shown modally is not disposed when it closes.
			f.ShowDialog(form);
			f.Dispose();
		}
		/// <summary>
		/// Zeigt bzw. kreiert ein ListEditForm (nur Edit Button) auf Basis der übergebenen Felder
		/// </summary>
		public static void ShowListEditFormEditOnly(Form form, string windowTitle, StyleFactory.ImageTyp icon, FieldFactory.FieldList nameFieldList, dynamic repository) {
			var f = new ListEditForm(SprachFactory.Get(windowTitle), false, false, false);
			StyleFactory.SetWindowState(form, f);
			f.SetGroupBoxIcon(icon);
			f.LoadFields(FieldFactory.GetFieldList(nameFieldList));
			f.SetRepository(repository);
			f.ShowDialog(form);
			f.Dispose();
		}
		/// <summary>
		/// Zeigt bzw. kreiert ein EditForm auf Basis der übergebenen Felder 
		/// </summary>
		public static Guid ShowEditForm(bool edit, bool del, Guid oid, Form form, string windowTitle, StyleFactory.ImageTyp icon, FieldFactory.FieldList nameFieldList, dynamic repository, bool dosave = true) {
			var f = new EditForm(SprachFactory.Get(windowTitle), edit, del, oid, dosave, true);
			StyleFactory.SetWindowState(form, f);
			f.SetGroupBoxIcon(icon);
			f.LoadFields(FieldFactory.GetFieldList(nameFieldList));
			f.SetRepository(repository);
			f.ShowDialog(form);
			// The Oid is read after the modal dialog has closed but before Dispose, so the caller
			// gets what GetOid reports once editing is over.
			var ff = f.GetOid();
			f.Dispose();
			return ff;
		}

		public static void SetTimerStart() {
			_startDateTime = DateTime.Now;
		}
		/// <summary>
		/// Prints seconds formatted with N4 in the current culture, e.g. 1.25 s becomes "Load:
		/// 1.2500s", then restarts the clock so successive calls time consecutive steps.
		/// </summary>
		public static void GetTimerEnd(string name) {
			Console.WriteLine(name + ": " + DateTime.Now.Subtract(_startDateTime).TotalSeconds.ToString("N4") + "s");
			_startDateTime = DateTime.Now;
		}
		public static void ShowSplashScreen() {
			// ShowDialog runs the splash's own message loop on this separate thread, so it keeps
			// animating while the calling thread loads. WinForms needs this thread to be STA, so
			// the apartment state must be set before Start.
			var thread = new System.Threading.Thread(() => {
				using (var splashScreenForm = new SplashScreenForm()) splashScreenForm.ShowDialog();
			});
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
			_splashThread = thread;
		}
		public static void CloseSplashScreen() {
			// Only sets the flag; the splash's close timer sees it on its next tick and starts
			// fading out.
			DoCloseSplashScreen = true;
			// Mono's X11 driver shares window state between threads: a window the caller opens while
			// the splash still runs on its thread races with it (hangs or breaks), so wait until it closed.
			if (Type.GetType("Mono.Runtime") != null && _splashThread != null && _splashThread != System.Threading.Thread.CurrentThread)
				_splashThread.Join(2000);
		}
		public static void MainFormActivate() {
			// Brings the first open form to the front. It goes through Invoke when called from
			// another thread, such as the splash thread on close, and any exception from that call
			// is swallowed.
			if (Application.OpenForms.Count > 0) {
				if (Application.OpenForms[0].InvokeRequired) {
					try { Application.OpenForms[0].Invoke(new System.Action(() => { Application.OpenForms[0].Activate(); })); } catch { }
				} else {
					Application.OpenForms[0].Activate();
				}
			}
		}
		#region GDI Handles
		/// <summary>
		/// A uiFlags value of 0 counts the process's GDI objects and 1 counts its USER objects.
		/// </summary>
		[DllImport("User32")]
		public static extern int GetGuiResources(IntPtr hProcess, int uiFlags);
		/// <summary>
		/// Total GDI-object handles, that are actually being used in the moment
		/// </summary>
		public static int GetGuiResourcesGDIHandleCount() {
			return GetGuiResources(Process.GetCurrentProcess().Handle, 0);
		}
		/// <summary>
		/// Total USER-object handles, that are actually being used in the moment
		/// </summary>
		public static int GetGuiResourcesUserHandleCount() {
			return GetGuiResources(Process.GetCurrentProcess().Handle, 1);
		}
		public static void ConsoleWriteMemory() {
			Console.WriteLine("GDI Handle: {0}", GetGuiResourcesGDIHandleCount());
			Console.WriteLine("USER Handle: {0}", GetGuiResourcesUserHandleCount());
		}
		#endregion
	}
}
