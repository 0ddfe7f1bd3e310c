using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.JustMock.VS.VSTemplateWizard;
using Xunit;

namespace Telerik.JustMock.VS.Tests
{
	public class TemplateWizardTests
	{
		private static Dictionary<string, string> Replacements()
		{
			return new Dictionary<string, string>
			{
				{ "$VS2012Template$", "t2012" }, { "$VS2013Template$", "t2013" }, { "$VS2015Template$", "t2015" },
				{ "$Language$", "CSharp" }, { "$safeprojectname$", "Tests" }, { "$destinationdirectory$", "/tmp/x" }
			};
		}

		[Theory]
		[InlineData("11.0")]
		[InlineData("14.0")]
		public void SupportedIdeVersionStartsAndKeepsSolutionOpenedHandlingOff(string version)
		{
			var dte = InterfaceFake<DTE>.Create(new Dictionary<string, object> { { "Version", version } });

			new EntryPointTemplateWizard().RunStarted(dte, Replacements(), WizardRunKind.AsNewProject, null);

			Assert.False(SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent);
			SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = true;
		}

		[Fact]
		public void OtherIdeVersionCancelsTheWizard()
		{
			var dte = InterfaceFake<DTE>.Create(new Dictionary<string, object> { { "Version", "17.0" } });

			Assert.Throws<WizardCancelledException>(() => new EntryPointTemplateWizard().RunStarted(dte, Replacements(), WizardRunKind.AsNewProject, null));
			SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = true;
		}

		[Fact]
		public void GeneratedProjectIsHandedOutOnce()
		{
			var project = InterfaceFake<Project>.Create(new Dictionary<string, object>());
			((IWizard)new TemplateWizard()).ProjectFinishedGenerating(project);

			Assert.Same(project, TemplateWizard.GetProject());
			Assert.Null(TemplateWizard.GetProject());
		}
	}
}
