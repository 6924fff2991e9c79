using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvdaNo
{
	/// <summary>
	/// Class FormMain
	/// Class responsible for the GUI and the main logic for executing the update or upload process.
	/// </summary>
	public class FormMain : Form
	{
		/// <summary>
		/// the args to start the programm
		/// </summary>
		private readonly string[] args;

		/// <summary>
		/// An ENUM with the possibilities what will be executed by the programm
		/// </summary>
		public enum OperationType
		{
			Update,
			Upload,
			Access
		}

		/// <summary>
		/// the operation type
		/// </summary>
		private OperationType type;

		/// <summary>
		/// This constructor prepares the object instance 
		/// and also the log4xx facilities
		/// </summary>
		public FormMain(string[] args)
		{
			// Setzt die Log-Methode für das Debugging
			LogFactory.SetMethod(MethodBase.GetCurrentMethod()?.DeclaringType?.ToString());
			LogFactory.WriteInfo("FormMain Constructor Started");
			InitializeComponent();
			this.args = args;
		}

		/// <summary>
		/// Event Handler for the onLoad event on the form that starts the background worker
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			// Setzt die Log-Methode für das Debugging
			LogFactory.SetMethod(MethodBase.GetCurrentMethod()?.DeclaringType?.ToString());

			// Log-Eintrag beim Laden der Hauptseite
			LogFactory.WriteInfo("FormMain Load Event Triggered");

			// Signalisiert eine kurze Pause vor dem Starten des Hintergrundarbeiters
			Thread.Sleep(1000);
			backgroundWorker1.RunWorkerAsync();
		}

		/// <summary>
		/// Event Handler for the onClose event on the form to write a log entry
		/// </summary>
		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Debug-Informationen zum Initialisierungsabschluss
			LogFactory.SetMethod("EvdaNo.FormMain");
			LogFactory.WriteInfo("Initialization Completed");
		}

		/// <summary>
		/// Führt je nach Startargument die Installation, den Upload oder die Rechtevergabe aus
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Füge Unterstützung für TLS 1.2 hinzu
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

			// Kurze Verzögerung zur Sicherstellung der Form-Initialisierung
			Thread.Sleep(1000);
			Application.DoEvents();

			Thread.Sleep(1000);
			Application.DoEvents();

			// Pfad zur entpackten Binärdatei
			string fileToDelete = Application.StartupPath + "\\MelnoVik.Updater.Binary.exe";

			// Pfad zur ZIP-Datei
			string fileToDeleteZip = Application.StartupPath + "\\EvdaNo.zip";

			#region ZIP Herunterladen, entpacken und aktualisieren

			// Überprüfen, ob Argumente übergeben wurden
			if (!args.Any())
			{

				// Log-Eintrag beim Start der Aktualisierung
				LogFactory.WriteInfo("No arguments received");

				return;
			}

			// Wenn install übergeben wurde
			if (args[0] == "install")
			{
				// Setze den Typ auf Update
				this.type = OperationType.Update;

				// .net framework install
				Task dotnet = DotNetInstaller.CheckAndInstallDotNet();
				Task.WhenAll(dotnet).GetAwaiter().GetResult();
				LogFactory.WriteInfo("Extract update zip");

				// Update herunterladen und anwenden
				UpdateDelivery.UpdateInstaller.DownloadAndApplyUpdate(backgroundWorker1);

				LogFactory.WriteInfo("Extract zip completed");
			}

			// Wenn update übergeben wurde
			if (args[0] == "update")
			{
				// Setze den Typ auf Update
				this.type = OperationType.Update;

				LogFactory.WriteInfo("Update angefordert, starte MelnoVik.Updater");
			}

			// Wenn upload übergeben wurde
			if (args[0] == "upload")
			{
				// Setze den Typ auf Upload
				this.type = OperationType.Upload;

				LogFactory.WriteInfo("Aktualisierungspfad gefunden. Starte changed File-Synchronisation");

				// Bestimme Claud-Verzeichnis
				String melnoVikDirectory = UpdateDelivery.UpdateInstaller.GetNormalizedStartupPath();

				// Pfad zum Upload-Paket
				String uploadPackagePath = Application.StartupPath + "\\MelnoVik.zip";

				// Update-Paket aus dem MelnoVik-Verzeichnis erstellen
				UpdateDelivery.UpdateInstaller.CreateUpdatePackage(melnoVikDirectory, fileToDeleteZip, backgroundWorker1);

				// Update-Paket hochladen
				UpdateDelivery.UpdateInstaller.UploadPackage(uploadPackagePath, fileToDeleteZip, backgroundWorker1);

				// Delete file 
				if (System.IO.File.Exists(uploadPackagePath))
				{
					System.IO.File.Delete(uploadPackagePath);
				}

				// Log-Eintrag beim Abschluss der Synchronisation
				LogFactory.WriteInfo("Alle changes aus EvdaNo.zip wurden angewendet");

				// Hauptform ausblenden
				HideMainForm();

				MessageBox.Show($"Alle changes aus EvdaNo.zip wurden angewendet",
				"MelnoVik Update Information",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			}

			// Wenn access übergeben wurde
			if (args[0] == "access")
			{
				// Setze den Typ auf Acces für das Anwenden der rechte
				this.type = OperationType.Access;

				// Log-Eintrag beim Start der Berechtigungsvergabe
				LogFactory.WriteInfo("Starte setzen von access rights");

				// Dynamischer Pfad zum Ordner, relativ zum Ausführungsort der Anwendung
				string folderPath = Application.StartupPath.ToString();

				// Setze Berechtigungen auf dem Ordner
				if (!string.IsNullOrWhiteSpace(folderPath) && Directory.Exists(folderPath))
				{
					SetDirectoryFullControl(folderPath);
				}

				// Log-Eintrag beim Abschluss der Berechtigungsvergabe
				LogFactory.WriteInfo("Full access auf die Directories wurde zugewiesen");
			}

			#endregion ZIP Herunterladen, entpacken und aktualisieren

			// Report 100% done
			backgroundWorker1.ReportProgress(100);

			// Warten bis Dateien entsperrt sind und Hauptprozess beendet werden kann
			Thread.Sleep(1000);

			// Starten des "MelnoVik.Updater.exe" Prozess
			if (this.type == OperationType.Update)
			{
				// Pfad zur MelnoVik.Updater.exe
				string updaterExePath = Application.StartupPath + "\\MelnoVik.Updater.exe";

				// Überprüfen, ob die Datei existiert
				if (System.IO.File.Exists(updaterExePath))
				{
					this.StartWithoutAdminRight(updaterExePath);
				}
			}
			// Delete the files 0 bytes error by some installation
			if (System.IO.File.Exists(fileToDelete))
			{
				System.IO.File.Delete(fileToDelete);
			}

			// Delete the files 0 bytes error by some installation
			if (System.IO.File.Exists(fileToDeleteZip))
			{
				System.IO.File.Delete(fileToDeleteZip);
			}
		}

		/// <summary>
		/// This Method start a process without administration privileges
		/// </summary>
		///<param name="str">The path to the target file as string</param>
		public void StartWithoutAdminRight(string str)
		{
			try
			{
				// Erstellen eines ProcessStartInfo-Objekts
				ProcessStartInfo startInfo = new ProcessStartInfo
				{
					FileName = System.IO.Path.Combine(Environment.SystemDirectory,
					"runas.exe"), // Programm ohne Admin-Rechte starten
					Arguments = "/trustlevel:0x20000 \"" + str + "\""
				};

				// Der Prozess wird jetzt gestartet
				Process.Start(startInfo);
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				// Falls der Start verweigert wird, wird eine Ausnahme geworfen
				String stringFileNotFoundException = "Fehler beim Starten des Prozesses: " + str
					+ "\r\nDer Vorgang wurde, möglicherweise wegen fehlender Berechtigung, abgebrochen:\r\n"
					+ ex.Message;

				// Log-Meldung Fehler wenn die Anwendung nicht gestartet werden konnte
				LogFactory.WriteError(stringFileNotFoundException);

				// Zusätzliche Nachricht zeigen
				MessageBox.Show(stringFileNotFoundException);
			}
			catch (System.IO.FileNotFoundException)
			{
				String stringFileNotFoundException = "Fehler beim Starten des Prozesses: " + str +
					"\r\nDie Anwendung wurde nicht gefunden.";

				LogFactory.WriteError(stringFileNotFoundException);

				// Zusätzliche Nachricht zeigen
				MessageBox.Show(stringFileNotFoundException);
			}

			// Ende der StartWithoutAdminRight-Methode
		}

		/// <summary>
		/// Blendet die Hauptform aus, auch aus einem anderen Thread
		/// </summary>
		private void HideMainForm()
		{
			if (this.InvokeRequired)
			{
				// Marshalle die Methode auf den UI-Thread
				this.Invoke(new Action(CloseEvdaNoWindow));
				return;
			}

			this.Visible = false;
		}

		/// <summary>
		/// Aktualisiert den Fortschrittsbalken
		/// </summary>
		private void BackgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressBar1.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// Zeigt bei einem Fehler eine Meldung an und schließt die Anwendung
		/// </summary>
		private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Kurze Pause, bis die Dateien entsperrt sind
			Thread.Sleep(1000);

			// Fehlerfall behandeln
			if (e.Error != null)
			{
				// Zeigt die Hauptform nicht an
				this.Visible = false;

				// Log-Meldung Fehler
				LogFactory.WriteError("Fehler beim Ausführen des Workers: " + e.Error?.ToString());

				if (this.type == OperationType.Update)
				{
					// Fehlernachricht anzeigen
					MessageBox.Show($"Beim Aktualisieren ist ein Fehler aufgetreten. "
					+ $"{Environment.NewLine} Bitte manuell die Aktualisierung vornehmen.",
					"MelnoVik Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

					Process.Start("http://127.0.0.1:8099/en/updates/EvdaNo.zip");
				}

				if (this.type == OperationType.Upload)
				{
					// Zusätzliche Nachricht zeigen
					MessageBox.Show("Bei der Übertragung ist ein interner Fehler aufgetreten:"
					   + e.Error.Message,
					   "MelnoVik Error",
					   MessageBoxButtons.OK,
					   MessageBoxIcon.Error);
				}

				if (this.type == OperationType.Access)
				{
					// Zusätzliche Zutrittsverzeichnis nachricht zeigen
					MessageBox.Show("Konnten keine Zutrittsrechte gesetzt werden. "
					   + "Bitte setzen sie die Zutrittsrechtemanuell im MelnoVik Zalrotra Ordner",
					   "MelnoVik Error",
					   MessageBoxButtons.OK,
					   MessageBoxIcon.Error);
				}
			}

			//Close Application
			this.Close();
		}

		/// <summary>
		/// Funktion zum Setzen von Vollzugriff für die Benutzergruppe (vererbt für alle Unterverzeichnisse und Dateien).
		/// </summary>
		private static void SetDirectoryFullControl(string directoryPath)
		{
			// Definiere den Vollzugriff
			var fullControl = FileSystemRights.FullControl;

			// Erstelle eine SecurityIdentifier für die Benutzergruppe
			var usersSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

			// Erstelle eine FileSystemAccessRule für Vollzugriff für Benutzer auf diesem Ordner
			var fullAccessRule = new FileSystemAccessRule(
				usersSid, // Identität der Gruppe "Users"
				fullControl, // Vollzugriff
				InheritanceFlags.None, // Keine Vererbung
				PropagationFlags.NoPropagateInherit, // Bei der Vererbung nicht weitergeben
				AccessControlType.Allow // Zugriff erlauben
			);

			// Verzeichnisinformationen für den Zielordner
			DirectoryInfo dirInfo = new System.IO.DirectoryInfo(directoryPath);

			// Hole Zugriffskontrollinformationen
			var directorySecurity = dirInfo.GetAccessControl(AccessControlSections.Access);

			// Füge die Berechtigung hinzu
			directorySecurity.ModifyAccessRule(AccessControlModification.Set, fullAccessRule, out bool applied);

			// Überprüfung, ob Berechtigung angewendet wurde
			if (!applied)
			{
				throw new InvalidOperationException("Fehler: Berechtigung konnte für Benutzer nicht gesetzt werden auf: " + directoryPath);
			}

			// Setze Vererbung für alle Unterordner und Dateien
			var inheritanceRule = new FileSystemAccessRule(
				usersSid, // Identität der Gruppe "Users"
				fullControl, // Vollzugriff
				InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, // Vererbt auf Unterordner und Dateien
				PropagationFlags.InheritOnly, // Nur für Kinder, nicht für diesen Ordner
				AccessControlType.Allow // Zugriff erlauben
			);

			// Füge die Berechtigung für die Vererbung hinzu
			directorySecurity.ModifyAccessRule(AccessControlModification.Add, inheritanceRule, out bool inheritApplied);

			// Überprüfung, ob die Vererbung angewendet wurde
			if (!inheritApplied)
			{
				throw new InvalidOperationException("Fehler: Vererbte Berechtigung konnte nicht gesetzt werden auf: " + directoryPath);
			}

			// Setze die neuen Berechtigungen
			dirInfo.SetAccessControl(directorySecurity);
		}

		/// <summary>
		/// Protokolliert unbehandelte Ausnahmen des UI-Threads
		/// </summary>
		/// <param name="sender">Die Quelle des Ereignisses</param>
		/// <param name="e">Die Ereignisdaten mit der Ausnahme</param>
		public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// Log-Eintrag für ThreadException
			LogFactory.WriteError("ThreadException Error Invoked: " + e.Exception?.ToString());
		}

		/// <summary>
		/// Protokolliert unbehandelte Ausnahmen der Anwendungsdomäne
		/// </summary>
		/// <param name="sender">Die Quelle des Ereignisses</param>
		/// <param name="e">Die Ereignisdaten mit der Ausnahme</param>
		public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception ex = (Exception)e.ExceptionObject;

			// Log-Eintrag für UnhandledException
			LogFactory.WriteError("UnhandledException Error Invoked: " + ex?.ToString());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Method to set all the properties
		/// and behaviors of the form.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();

			//
			// progressBar1
			//
			this.progressBar1.Location = new System.Drawing.Point(12, 23);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(345, 15);
			this.progressBar1.TabIndex = 0;

			//
			// backgroundWorker1
			//
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);

			//
			// FormMain
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(369, 57);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MelnoVik Update";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// This Method hides the main form
		/// </summary>
		private void CloseEvdaNoWindow()
		{
			this.Visible = false;
		}

		#endregion Windows Form Designer generated code

		#region properties

		/// <summary>
		/// Backgroung Worker to execute the update or the update process
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorker1;

		/// <summary>
		/// A generic container for the properties to manipulate the GUI in the designer
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// A GUI element
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar1;

		#endregion properties
	}
}
