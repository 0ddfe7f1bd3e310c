/*
 * Resolves a project from a DTE project, a Solution Explorer item or an IVsHierarchy, then looks
 * up its reference to the library once in the constructor. The expected assembly name depends on
 * whether the project carries the Silverlight extender, which is detected on first use and cached.
 */
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;

namespace Telerik.JustMock.VS
{
	public class ProjectDescription
	{
		private EnvDTE.Project project;
		private bool? isSilverlightProject;
		private VSLangProj.Reference jmReference;

		public ProjectDescription(Project project)
		{
			this.project = project;
			this.FindJustMockReferences();
		}

		public ProjectDescription(Project project, Action<string> logger)
		{
			this.project = project;
			this.FindJustMockReferences();
		}

		/// <summary>
		/// The item is treated as a node under a project, so its collection's parent item holds the
		/// project object.
		/// </summary>
		public ProjectDescription(UIHierarchyItem uIHierarchyItem)
		{
			var parentHierarchyItem = (UIHierarchyItem)uIHierarchyItem.Collection.Parent;
			this.project = (Project)parentHierarchyItem.Object;
			this.FindJustMockReferences();
		}

		public ProjectDescription(IVsHierarchy hierarchy)
		{
			this.project = this.GetProject(hierarchy);
			this.FindJustMockReferences();
		}

		/// <summary>
		/// Any failure reading the extender names counts as not Silverlight.
		/// </summary>
		private bool IsSilverlightProject
		{
			get
			{
				if (this.isSilverlightProject == null)
				{
					try
					{
						var extenders = this.project.ExtenderNames as string[];
						this.isSilverlightProject = extenders != null && extenders.Contains("SilverlightProject");
					}
					catch (Exception)
					{
						this.isSilverlightProject = false;
					}
				}
				return (bool)this.isSilverlightProject;
			}
		}

		public string JustMockLibFileName
		{
			get { return this.IsSilverlightProject ? "Telerik.JustMock.Silverlight.dll" : "Telerik.JustMock.dll"; }
		}

		public VSLangProj.Reference JmReference
		{
			get
			{
				return this.jmReference;
			}
		}

		public EnvDTE.Project Project
		{
			get
			{
				return this.project;
			}
		}

		public string ProjectName
		{
			get
			{
				return this.project.Name;
			}
		}


		/// <summary>
		/// Returns an empty string, not null, when no reference was found.
		/// </summary>
		public string JMReferencePath
		{
			get
			{
				if (jmReference == null)
				{
					return "";
				}
				return jmReference.Path;
			}
		}

		#region Helpers

		/// <summary>
		/// The root item's extensibility object is taken as the DTE project; the cast assumes the
		/// hierarchy is a project.
		/// </summary>
		private EnvDTE.Project GetProject(IVsHierarchy hierarchy)
		{
			object project;

			hierarchy.GetProperty(
					VSConstants.VSITEMID_ROOT,
					(int)__VSHPROPID.VSHPROPID_ExtObject,
					out project);

			return (EnvDTE.Project)project;

		}

		/// <summary>
		/// Matches by name without extension, e.g. "Telerik.JustMock.dll" gives "Telerik.JustMock";
		/// only the first match is kept, and a project whose Object is not a VSProject keeps a null
		/// reference.
		/// </summary>
		private void FindJustMockReferences()
		{

			if (this.project != null)
			{
				VSProject vsproject = this.project.Object as VSProject;
				if (vsproject != null)
				{
					string justMockLibName = Path.GetFileNameWithoutExtension(this.JustMockLibFileName);
					this.jmReference = vsproject.References.OfType<VSLangProj.Reference>().FirstOrDefault(reference => reference.Name == justMockLibName);
				}
			}
		}

		#endregion
	}
}
