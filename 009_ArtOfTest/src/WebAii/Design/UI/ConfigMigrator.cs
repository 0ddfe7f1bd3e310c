/*
 * Moves a scheduling-service config file between a location the user picks and the shared config
 * folder under the common application data directory. ImportConfig reads the chosen file and
 * replaces "WebUITestStudio" with "TestStudio" in both its text and its file name. It writes the
 * result into that folder, creating the folder when absent, then restarts two scheduling services
 * by name so they reload it. ExportConfig copies one fixed config file out of the same folder into
 * a file the user picks. RestartService skips a service that is not installed and shows any other
 * failure in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ArtOfTest.Common;
using System.ServiceProcess;
using System.Threading;

namespace ArtOfTest.WebAii.Design.UI
{
	public static class ConfigMigrator
	{
		public static void ImportConfig()
		{
			var dialog = new OpenFileDialog();
			dialog.DefaultExt = "config";
			dialog.Filter = String.Format(
				"{1} files (*.{0})|*.{0}|All files (*.*)|*.*",
				"config",
				"Config");

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				String path = dialog.FileName;
				// The file is read whole; a read or write failure here is not caught and reaches
				// the caller.
				if (File.Exists(path))
				{
					String text = File.ReadAllText(path);
					text = text.Replace("WebUITestStudio", "TestStudio");

					String folder = Path.Combine(
						System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
						"Telerik\\Configs");

					String name = Path.GetFileName(path);
					name = name.Replace("WebUITestStudio", "TestStudio");
					if (!Directory.Exists(folder))
					{
						Directory.CreateDirectory(folder);
					}

					File.WriteAllText(Path.Combine(folder, name), text);

					// Both names are tried; whichever is not installed is skipped inside
					// RestartService.
					RestartService("Telerik.WebUI.TestStudio.SchedulingService");
					RestartService("TestStudioSchedulingService");
				}
			}
		}

		public static void ExportConfig()
		{
			var dialog = new SaveFileDialog();
			dialog.DefaultExt = "config";
			dialog.Filter = String.Format(
				"{1} files (*.{0})|*.{0}|All files (*.*)|*.*",
				"config",
				"Config");

			var folder = Path.Combine(
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
					"Telerik\\Configs");
			if (Directory.Exists(folder))
			{
				dialog.InitialDirectory = folder;
			}

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				using (var stream = dialog.OpenFile())
				{
					var path = Path.Combine(
						folder,
						"Telerik.TestStudio.Scheduling.WindowsService.exe.Config");

					// If the fixed config file is absent, nothing is written, so the file the user
					// chose is left empty.
					if (File.Exists(path))
					{
						Byte[] source = File.ReadAllBytes(path);
						stream.Write(source, 0, source.Length);
						stream.Close();
					}
				}
			}
		}

		private static void RestartService(String serviceName)
		{
			try
			{
				using (var controller = new ServiceController(serviceName))
				{
					try
					{
						var status = controller.Status;
					}
					catch
					{
						// The service is not installed.
						return;
					}

					// Restart the service so it picks up the new config.
					if (controller.Status == ServiceControllerStatus.Running)
					{
						controller.Stop();
						// Stop does not wait for the Stopped state, so wait for it here, at most
						// 30 seconds, before Start; any resulting error, a timeout too, is shown
						// in a message box.
						controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
					}

					controller.Start();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
