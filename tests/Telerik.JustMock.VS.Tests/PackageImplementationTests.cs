using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using EnvDTE80;
using Microsoft.Win32;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.VSIntegration;
using Telerik.JustMock.VS.Commands;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telerik.JustMock.VS.Tests
{
	/// <summary>
	/// HKLM of the tests: Mono keeps it in the folder named by MONO_REGISTRY_PATH, which points at a temp folder
	/// before the registry is first used and is removed after the last test of the collection.
	/// HKCU is Mono's user registry under ~/.mono/registry: the folders down to the extension's key's parent that
	/// the tests make are removed after the last test too, where nothing else was put in them.
	/// </summary>
	public sealed class PrivateRegistry : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "justmock-registry-" + Guid.NewGuid().ToString("N"));
		private readonly List<string> newUserFolders = new List<string>();

		public PrivateRegistry()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Root);
			var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			foreach (var name in new[] { ".mono", "registry", "CurrentUser", "software", "telerik" })
			{
				folder = Path.Combine(folder, name);
				if (!Directory.Exists(folder))
					newUserFolders.Insert(0, folder);
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(Root))
				Directory.Delete(Root, true);
			foreach (var folder in newUserFolders)
			{
				if (Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length == 0)
					Directory.Delete(folder);
			}
		}
	}

	[CollectionDefinition("Registry")]
	public class RegistryCollection : ICollectionFixture<PrivateRegistry>
	{
	}

	/// <summary>
	/// Every test starts and ends without the extension's user registry key.
	/// </summary>
	public abstract class RegistryTestBase : IDisposable
	{
		protected RegistryTestBase()
		{
			Registry.CurrentUser.DeleteSubKeyTree(RegistryHelper.RootKeyName, false);
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(RegistryHelper.RootKeyName, false);
		}

		protected static object InstanceValue(string name)
		{
			using (var key = Registry.CurrentUser.OpenSubKey(RegistryHelper.InstancesKeyName + @"\" + JustMockConstants.CurrentProcessId))
				return key == null ? null : key.GetValue(name);
		}

		protected static DTE2 Dte(string version = "17.0")
		{
			return InterfaceFake<DTE2>.Create(new Dictionary<string, object> { { "Version", version } });
		}
	}

	[Collection("Registry")]
	public class PackageImplementationTests : RegistryTestBase
	{
		[Fact]
		public void EnableAndDisableTheProfilerWriteTheInstanceValueThatTheProfilerReads()
		{
			var implementation = new JustMockPackageImplementation(Dte());

			Assert.True(implementation.Enabled);
			Assert.Equal(1, InstanceValue("Enabled"));

			implementation.Enabled = false;

			Assert.False(implementation.Enabled);
			Assert.Equal(0, InstanceValue("Enabled"));
			Assert.Equal(JustMockConstants.CurrentProcessId.ToString(), Environment.GetEnvironmentVariable("JUSTMOCK_INSTANCE"));
		}

		[Fact]
		public void LeftoverKeysOfEndedProcessesAreRemovedAndTheCurrentOneKept()
		{
			using (var instances = Registry.CurrentUser.CreateSubKey(RegistryHelper.InstancesKeyName))
			{
				instances.CreateSubKey("2147483000").Dispose();
				instances.CreateSubKey("not-a-process").Dispose();
			}
			RegistryHelper.CreateCurrentInstanceKey();

			RegistryHelper.DeleteAllRegistryLeftoversIfAny();

			using (var instances = Registry.CurrentUser.OpenSubKey(RegistryHelper.InstancesKeyName))
				Assert.Equal(new[] { JustMockConstants.CurrentProcessId.ToString() }, instances.GetSubKeyNames());
		}

		[Fact]
		public void SolutionOptionsWrittenToTheStreamAreReadBack()
		{
			var writer = new JustMockPackageImplementation(Dte());
			writer.SolutionConfiguration.DontShowUpdateReferencesAgain = true;
			var stream = new MemoryOleStream();
			writer.WriteUserOptions(stream, JustMockSolutionConfiguration.SettingsKey);

			var reader = new JustMockPackageImplementation(Dte());
			Assert.False(reader.SolutionConfiguration.DontShowUpdateReferencesAgain);
			reader.ReadUserOptions(stream, JustMockSolutionConfiguration.SettingsKey);

			Assert.True(reader.SolutionConfiguration.DontShowUpdateReferencesAgain);
			reader.OnBeforeOpenSolution("other.sln");
			Assert.False(reader.SolutionConfiguration.DontShowUpdateReferencesAgain);
		}

		[Theory]
		[InlineData("10.0", true, false)]
		[InlineData("9.0", false, true)]
		[InlineData("11.0", false, false)]
		public void VersionChecksMatchThePrefixOfTheIdeVersion(string version, bool is2010, bool is2008)
		{
			var implementation = new JustMockPackageImplementation(Dte(version));

			Assert.Equal(is2010, implementation.IsVisualStudio2010);
			Assert.Equal(is2008, implementation.IsVisualStudio2008);
		}
	}

	/// <summary>
	/// No licence is valid and, unless a test records one, no trial is recorded in the tests' HKLM, so
	/// the trial counts as expired and the checks refuse.
	/// </summary>
	[Collection("Registry")]
	public class TrialCheckTests : IDisposable
	{
		private const string InstallKeyName = @"Software\Telerik\JustMock";
		private static readonly CommandID Id = new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 1);

		public void Dispose()
		{
			Registry.LocalMachine.DeleteSubKeyTree(InstallKeyName, false);
		}

		private static void RecordTrialStart(DateTime start)
		{
			using (var key = Registry.LocalMachine.CreateSubKey(InstallKeyName))
				key.SetValue("TrialStartDate", start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		}

		[Fact]
		public void WithoutLicenceOrTrialTheTrialIsExpired()
		{
			Assert.False(TrialVersionManager.IsLicensed());
			Assert.Equal(0, TrialVersionManager.TrialDaysLeft());
			Assert.True(TrialVersionManager.IsExpired());
			Assert.False(TrialVersionManager.SoonToExpireTrialDialog());
		}

		[Fact]
		public void TrialStartedDaysAgoRunsOnAndWarnsInItsLastDays()
		{
			RecordTrialStart(DateTime.UtcNow.Date.AddDays(-27));

			Assert.Equal(3, TrialVersionManager.TrialDaysLeft());
			Assert.False(TrialVersionManager.IsExpired());
			Assert.True(TrialVersionManager.SoonToExpireTrialDialog());
			Assert.True(new EnableJustMockCommand(new StateAddIn { Enabled = false }, null, Id).CanExecute());
		}

		[Fact]
		public void TrialStartDateLaterThanNowCountsAsExpired()
		{
			RecordTrialStart(new DateTime(2099, 1, 1));

			Assert.Equal(0, TrialVersionManager.TrialDaysLeft());
			Assert.True(TrialVersionManager.IsExpired());
			Assert.False(new EnableJustMockCommand(new StateAddIn { Enabled = false }, null, Id).CanExecute());
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ExpiredTrialDisablesBothProfilerCommands(bool enabled)
		{
			var state = new StateAddIn { Enabled = enabled };

			Assert.False(new EnableJustMockCommand(state, null, Id).CanExecute());
			Assert.False(new DisableJustMockCommand(state, null, Id).CanExecute());
			Assert.True(new WhyProfilerIsDisabledCommand(state, null, Id).IsVisible());
		}

		[Fact]
		public void ExpiredTrialDisablesTheAsyncPackageCommands()
		{
			var state = new StateAddIn();

			Assert.False(new Async.Commands.EnableJustMockCommand(state, null, null, Id).CanExecute());
			Assert.False(new Async.Commands.DisableJustMockCommand(state, null, null, Id).CanExecute());
			Assert.False(new Async.Commands.EnableDebugWindowCommand(state, null, null, Id).CanExecute());
			Assert.False(new Async.Commands.ShowDebugWindowCommand(state, null, null, Id).CanExecute());
			Assert.True(new Async.Commands.WhyProfilerIsDisabledCommand(state, null, null, Id).IsVisible());
		}
	}
}
