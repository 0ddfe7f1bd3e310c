// Stands in for the IDE's template wizard interface (Microsoft.VisualStudio.TemplateWizard), which
// no package serves. The IDE calls these members while it generates a project from a template.
using System;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
	public enum WizardRunKind
	{
		AsNewItem = 1,
		AsMultiProject = 2,
		AsNewProject = 3
	}

	public interface IWizard
	{
		void BeforeOpeningFile(ProjectItem projectItem);

		void ProjectFinishedGenerating(Project project);

		void ProjectItemFinishedGenerating(ProjectItem projectItem);

		void RunFinished();

		void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

		bool ShouldAddProjectItem(string filePath);
	}

	/// <summary>
	/// Thrown by a wizard to cancel the generation; the IDE then removes what it generated.
	/// </summary>
	public class WizardCancelledException : Exception
	{
		public WizardCancelledException()
		{
		}

		public WizardCancelledException(string message) : base(message)
		{
		}
	}
}
