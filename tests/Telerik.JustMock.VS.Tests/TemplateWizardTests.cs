using System;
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
		[InlineData("11.0", "t2012")]
		[InlineData("14.0", "t2015")]
		public void SupportedIdeVersionAddsItsTemplatesProjectWithSolutionOpenedHandlingOff(string version, string template)
		{
			string added = null;
			var solution = InterfaceFake<Solution>.Create(new Dictionary<string, object>
			{
				{ "GetProjectTemplate", (Func<object[], object>)(a => a[0] + "|" + a[1]) },
				{ "AddFromTemplate", (Func<object[], object>)(a => { added = string.Join(",", a) + ":" + SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent; return null; }) }
			});
			var dte = InterfaceFake<DTE>.Create(new Dictionary<string, object> { { "Version", version }, { "Solution", solution } });
			var replacements = Replacements();
			replacements["$targetframeworkversion$"] = "4.5";
			var wizard = new EntryPointTemplateWizard();
			SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent = true;

			wizard.RunStarted(dte, replacements, WizardRunKind.AsNewProject, null);
			Assert.False(SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent);
			wizard.RunFinished();

			Assert.Equal(template + "|CSharp|$targetframeworkversion$=4.5,/tmp/x,Tests,False:False", added);
			Assert.True(SolutionEventsSynchronizer.Instance.ShouldHandleSoulutionOpenedEvent);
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
