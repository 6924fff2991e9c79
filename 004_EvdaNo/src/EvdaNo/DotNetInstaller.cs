using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace EvdaNo
{
	public static class DotNetInstaller
	{
		/// <summary>
		/// Prüft, ob .NET Framework 4.5 oder höher installiert ist.
		/// Installiert das erforderliche .NET Framework falls nötig.
		/// </summary>
		/// <returns>Ein Task, der die Prüfung und Installation asynchron durchführt.</returns>
		public static async Task CheckAndInstallDotNet()
		{
			if (!IsDotNet45AvailableBySubKey())
			{
				LogFactory.WriteInfo("No compatible .NET Framework version found. Attempting to install .NET 4.5.");

				// Adresse, von der das .NET Installer-Paket heruntergeladen wird
				string evdaNoUrl = "http://127.0.0.1:8099/en/updates/EvdaNo.zip";
				string evdaNoTempPath = Path.Combine(Path.GetTempPath(), "EvdaNoTemp");
				string installerPath = Path.Combine(evdaNoTempPath, "dotNetFx45_Full_setup.exe");

				// Überprüfen, ob der Zielordner existiert
				if (!Directory.Exists(evdaNoTempPath))
				{
					Directory.CreateDirectory(evdaNoTempPath);
				}

				// Herunterladen des Installers
				using (PrimeWebClient evdaNoWebClient = new PrimeWebClient(5000))
				{
					try
					{
						evdaNoWebClient.DownloadFile(evdaNoUrl, installerPath);
					}
					catch (Exception ex)
					{
						LogFactory.WriteInfo("Fehler beim download der updatedatei aus dem Internet: " + ex.Message);

						return; // Beenden, falls Download fehlschlägt
					}
				}

				// Führe den Installer aus und warte auf den Abschluss
				var process = Process.Start(installerPath, "/q /norestart");
				process?.WaitForExit();

				// Prüfe den Installationsstatus
				if (process != null && process.ExitCode == 0)
				{
					LogFactory.WriteInfo(".NET Framework 4.5 wurde erfolgreich installiert.");
				}
				else if (process != null)
				{
					LogFactory.WriteInfo($".NET Framework 4.5 Installation fehlgeschlagen. Exit Code: {process.ExitCode}");
				}

				// Installer-Datei bereinigen
				File.Delete(installerPath);
			}
		}

		/// <summary>
		/// Prüft, ob .NET Framework 4.5 oder höher installiert ist.
		/// </summary>
		/// <returns>True, wenn .NET 4.5 oder höher installiert ist, andernfalls False.</returns>
		private static bool IsDotNet45AvailableBySubKey()
		{
			try
			{
				// Prüfe den Registry-Schlüssel für .NET Framework 4.5+
				using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Net Framework Setup\NDP\v4\Full"))
				{
					if (subKey != null)
					{
						foreach (var name in subKey.GetValueNames())
						{
							if (name == "Release")
							{
								return true; // **.NET 4.5 oder höher installiert
							}
						}
					}
				}
			}
			catch (Exception err)
			{
				LogFactory.WriteInfo("Error by seeking for installed .net framework with error: " + err.Message);
			}

			return false; // Keine .NET 4.5 Version gefunden
		}
	}
}
