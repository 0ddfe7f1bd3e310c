/*
 * Wraps one project's library reference as an item for the update-reference dialog: it exposes the
 * reference path, a read-only flag, the edition and a version-comparison icon, and notifies the
 * presenter when its checkbox changes. Edition and version comparison are computed once on demand
 * and cached in nullable fields. Equality is by path.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System;
using EnvDTE80;
using VSLangProj;
using Telerik.JustMock.VS.Core;
using Telerik.JustMock.VS.Helpers;
using Telerik.JustMock.VS.Tracking;

namespace Telerik.JustMock.VS
{
	public class JustMockReferenceInfo : IEquatable<JustMockReferenceInfo>, INotifyPropertyChanged
	{
		/// <summary>
		/// WPF pack URI prefix for images in the implementation assembly; image file names are
		/// appended to it.
		/// </summary>
		private const string prefix = "pack://application:,,,/Telerik.JustMock.VS.Implementation;component/Images/";
		private Tuple<ImageSource, string> versionIcon;
		private ProjectDescription projectDescription;
		private Dialogs.UpdateReferencePresenter updateReferencePresenter;
		private string path;
		private bool isChecked;
		private bool isReferenceFileReadOnly;
		private bool? isReferenceCommercialVersion;
		private int? compareInstalledVersionAndReferenceVersion;

		/// <summary>
		/// Requires a non-null JmReference: icons are computed here, which triggers the version
		/// comparison, and the file's read-only state is sampled once.
		/// </summary>
		public JustMockReferenceInfo(ProjectDescription projectDescription, Dialogs.UpdateReferencePresenter updateReferencePresenter)
		{
			this.projectDescription = projectDescription;
			this.updateReferencePresenter = updateReferencePresenter;

			InitializeIcons();

			var info = new FileInfo(projectDescription.JmReference.Path);
			this.isReferenceFileReadOnly = info.IsReadOnly;
		}

		public Tuple<ImageSource, string> VersionIcon
		{
			get
			{
				return versionIcon;
			}
		}

		/// <summary>
		/// Cached after the first successful read; an exception from the reference leaves it null,
		/// so a later call tries again.
		/// </summary>
		public string Path
		{
			get
			{
				if (this.path == null && projectDescription != null && projectDescription.JmReference != null)
				{
					try
					{
						this.path = projectDescription.JmReference.Path;
					}
					catch (Exception)
					{ }
				}

				return path;
			}
		}

		/// <summary>
		/// Each set raises the change notification and has the presenter recompute its update-all
		/// state, even when the value is unchanged.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				isChecked = value;

				OnPropertyChanged("IsChecked");
				updateReferencePresenter.RefreshUpdateAll();
			}
		}

		public bool IsReferenceFileReadOnly
		{
			get { return isReferenceFileReadOnly; }
		}

		public bool IsReferenceCommercialVersion
		{
			get
			{
				if (isReferenceCommercialVersion == null)
				{
					isReferenceCommercialVersion = AssemblyLoadHelper.LoadAssemblyAndCheckVersion(Path);
				}

				return (bool)isReferenceCommercialVersion;
			}
		}

		/// <summary>
		/// Compares the referenced file with the same-named file in the install folder; per
		/// InitializeIcons, positive means the reference is older, negative newer.
		/// </summary>
		public int CompareInstalledVersionAndReferenceVersion
		{
			get
			{
				if (compareInstalledVersionAndReferenceVersion == null)
				{
					var installedVersionPath = System.IO.Path.Combine(InstallPathHelper.JustMockInstallPath.Value, projectDescription.JustMockLibFileName);
					compareInstalledVersionAndReferenceVersion = AddUpdateReferenceHelper.GetReferenceInstalledVersionComparison(Path, installedVersionPath);
				}

				return (int)compareInstalledVersionAndReferenceVersion;
			}
		}

		public string VersionString
		{
			get
			{
				if (this.IsReferenceCommercialVersion)
				{
					return "JustMock Full";
				}
				else
				{
					return "JustMock Lite";
				}
			}
		}

		/// <summary>
		/// When the versions compare equal, versionIcon stays null and VersionIcon returns null.
		/// </summary>
		private void InitializeIcons()
		{
			if (CompareInstalledVersionAndReferenceVersion > 0)
			{
				var icon = (ImageSource)new ImageSourceConverter().ConvertFrom(prefix + "old-version.png");
				versionIcon = new Tuple<ImageSource, string>(icon, "The version referenced in project is older than the installed version. The update is recommended.");
			}
			else if (CompareInstalledVersionAndReferenceVersion < 0)
			{
				var icon = (ImageSource)new ImageSourceConverter().ConvertFrom(prefix + "new-version.png");
				versionIcon = new Tuple<ImageSource, string>(icon, "The version referenced in project is newer than the installed version.");
			}
		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		#region IEquatable<JustMockReferenceInfo> Members

		/// <summary>
		/// Two items are equal when their paths are equal, including both being null.
		/// </summary>
		public bool Equals(JustMockReferenceInfo other)
		{
			return object.Equals(Path, other.Path);
		}
		#endregion

		public override int GetHashCode()
		{
			return 0;
		}

		#endregion

		/// <summary>
		/// Copies the handler to a local so a subscriber removed on another thread cannot null it
		/// between the check and the call.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
