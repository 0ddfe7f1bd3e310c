/*
 * Moves the scheduling service's config file from an older install into a shared config folder,
 * renaming references inside it. Main finds the old file first through a registry-stored bin
 * folder, then through two fixed Program Files paths. If a file is found, its text is rewritten
 * under the common application data folder and the original is deleted. Main swallows every
 * exception, so a failure ends the program without any message.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading;

namespace Telerik.TestStudio.Scheduling.ConfigMigrator
{
	public class Program
	{
		#region Consts
		private const string oldRoot = @"SOFTWARE\Telerik\WebUITestStudio";
		private const string fileName = "Telerik.WebUITestStudio.Scheduling.WindowsService.exe.Config";
		private const string newFileName = "Telerik.TestStudio.Scheduling.WindowsService.exe.Config";
		private const string newConfigPath = @"Telerik\Configs";
		#endregion
		#region Metod
		[STAThread]
		private static void Main(string[] args)
		{
			try
			{
				string configPath;
				bool found = LookUp(out configPath);
				if (found)
				{
					OverrideFile(configPath);
				}
			}
			catch (Exception)
			{
			}
		}
		private static bool LookUp(out string path)
		{
			// The registry lookup wins; the Program Files paths are only tried when it finds
			// nothing.
			if (TryRegistry(out path))
			{
				return true;
			}
			if (TryPrgmFolder(out path))
			{
				return true;
			}
			return false;
		}
		private static bool TryRegistry(out string path)
		{
			try
			{
				RegistryKey oldKey = Registry.LocalMachine.OpenSubKey(oldRoot, false);
				if (oldKey == null)
				{
					path = string.Empty;
					return false;
				}

				// A missing BinPath value makes GetValue return null, so ToString throws and the
				// catch below reports not found.
				string binPath = oldKey.GetValue("BinPath").ToString();

				string file = Path.Combine(binPath, fileName);
				if (File.Exists(file))
				{
					path = file;
					return true;
				}
				else
				{
					path = string.Empty;
					return false;
				}


			}
			catch (Exception)
			{
				path = string.Empty;
				return false;
			}
		}
		private static bool TryPrgmFolder(out string path)
		{
			try
			{
				string prgmFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

				// The Test Studio install is checked before the Test Execution one, so it wins
				// when both exist.
				string file =  Path.Combine(prgmFolder, "Telerik\\WebUI Test Studio 2010.3\\bin\\Telerik.WebUITestStudio.Scheduling.WindowsService.exe.Config");
				if (File.Exists(file))
				{
					path = file;
					return true;
				}

				file = Path.Combine(prgmFolder, "Telerik\\WebUI Test Execution 2010.3\\bin\\Telerik.WebUITestStudio.Scheduling.WindowsService.exe.Config");
				if (File.Exists(file))
				{
					path = file;
					return true;
				}

				path = string.Empty;
				return false;
			}
			catch (Exception)
			{
				path = string.Empty;
				return false;
			}

		}
		
		private static void OverrideFile(string oldFilePath)
		{
			//create the new file appropriately
			string pgmData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			// For example, this gives
			// CommonApplicationData\Telerik\Configs\Telerik.TestStudio.Scheduling.WindowsService.exe.Config.
			string newConfigFilePath = Path.Combine(Path.Combine(pgmData, newConfigPath), newFileName);

			string oldFileContent = File.ReadAllText(oldFilePath);
			// Every occurrence is replaced, including type and assembly names inside the content.
			oldFileContent = oldFileContent.Replace("WebUITestStudio", "TestStudio");

			Directory.CreateDirectory(Path.GetDirectoryName(newConfigFilePath));
			// The write replaces any existing file, and the old file is deleted only after the
			// write succeeds.
			File.WriteAllText(newConfigFilePath, oldFileContent);

			//and cleanup
			File.Delete(oldFilePath);
		}
		
		private static void RestartService()
		{
			try
			{
				//restart service to make it use new config!
				ServiceController scheduling = new ServiceController("TestStudioSchedulingService");
				if (scheduling.Status == ServiceControllerStatus.Running)
				{
					scheduling.Stop();
					// Stop does not wait for the service to stop, so this short pause comes before
					// Start.
					System.Threading.Thread.Sleep(300);
				}
				scheduling.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion
	}
}
