/*
 * Wraps a LightDataSourceElement as a bindable model for the project view. It forwards the
 * element's name, paths, data type and source control status, and folds the status flags into one
 * visual state. It listens to the element's SourceControlStateChanged event to re-notify both
 * status properties, while the name and path properties are re-notified only when Refresh is
 * called. A second class models a code-behind node that takes its test type and display name from
 * its parent and ignores renames.
 */
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Controls;
using Telerik.Windows.Controls.TreeView;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.TestingFramework.Wpf;
using ArtOfTest.WebAii.TestTemplates;
using System.Windows.Shapes;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A DataItem extentions to be used when its merged with project view models
    /// </summary>
    public class DataItemModel : PropertyChangeNotification
    {
        private readonly LightDataSourceElement _item;
        public LightDataSourceElement DataItem
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// Checks run in priority order and the first match wins, so combinations are tested before
        /// their single flags. Added beats any modification, and LocallyModified with
        /// RemotelyModified gives CheckedOutAndRemotelyModified before plain CheckedOut is reached.
        /// None, Uncontrolled, Offline and Included are matched by equality, not as flags.
        /// </summary>
        public VisualSourceControlStatus VisualSourceControlStatus
        {
            get
            {
                if (this.SourceControlStatus == SourceControlStatus.None ||
                    this.SourceControlStatus == SourceControlStatus.Uncontrolled)
                {
                    return VisualSourceControlStatus.Uncontrolled;
                }
                else if (this.SourceControlStatus == SourceControlStatus.Offline)
                {
                    return VisualSourceControlStatus.Offline;
                }
                else if (this.SourceControlStatus == SourceControlStatus.Included)
                {
                    return VisualSourceControlStatus.Unmodified;
                }
                else if ((this.SourceControlStatus & SourceControlStatus.Added) == SourceControlStatus.Added)
                {
                    return VisualSourceControlStatus.LocallyAdded;
                }
                else if ((this.SourceControlStatus & (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyModified)) == (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyModified))
                {
                    return VisualSourceControlStatus.CheckedOutAndRemotelyModified;
                }
                else if ((this.SourceControlStatus & (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyDeleted)) == (SourceControlStatus.LocallyModified | SourceControlStatus.RemotelyDeleted))
                {
                    return VisualSourceControlStatus.CheckedOutAndRemotelyDeleted;
                }
                else if ((this.SourceControlStatus & SourceControlStatus.LocallyModified) == SourceControlStatus.LocallyModified)
                {
                    return VisualSourceControlStatus.CheckedOut;
                }
                else if ((this.SourceControlStatus & SourceControlStatus.RemotelyDeleted) == SourceControlStatus.RemotelyDeleted)
                {
                    return VisualSourceControlStatus.RemotelyDeleted;
                }
                else if ((this.SourceControlStatus & SourceControlStatus.RemotelyModified) == SourceControlStatus.RemotelyModified)
                {
                    return VisualSourceControlStatus.RemotelyModified;
                }
                else
                {
                    // Reached when the status holds none of the flags tested above.
                    return VisualSourceControlStatus.Offline;
                }
            }
        }

        public SourceControlStatus SourceControlStatus
        {
            get
            {
                return _item.SourceControlStatus;
            }
        }


        public string FriendlyName
        {
            get
            {
                return _item.FriendlyName;
            }
        }

        public string Path
        {
            get
            {
                return _item.Path;
            }
        }

        public string VisualPath
        {
            get
            {
                return _item.VisualPath;
            }
        }

        /// <summary>
        /// Read through the element's DataSourceItem on every call rather than cached.
        /// </summary>
        public TestDataType DataType
        {
            get
            {
                return _item.DataSourceItem.DataType;
            }
        }

        public DataItemModel(LightDataSourceElement item)
        {
            this._item = item;

            // Subscribing here lets status changes on the element reach bindings through
            // SourceControlStateChanged below.
            _item.SourceControlStateChanged += SourceControlStateChanged;
        }


        /// <summary>
        /// The name and path getters read the element live, and no event here signals their change,
        /// so callers invoke this after they change to update bindings.
        /// </summary>
        public void Refresh()
        {
            this.OnPropertyChanged("FriendlyName");
            this.OnPropertyChanged("Path");
            this.OnPropertyChanged("VisualPath");
        }

        /// <summary>
        /// Both properties are raised because VisualSourceControlStatus is derived from
        /// SourceControlStatus.
        /// </summary>
        void SourceControlStateChanged()
        {
            this.OnPropertyChanged("SourceControlStatus");
            this.OnPropertyChanged("VisualSourceControlStatus");
        }
    }

    /// <summary>
    /// A CodeFile extentions to be used when its merged with project view models
    /// </summary>
    public class ProjectViewCodeFileItemModel : ProjectViewItemModelBase
    {
        public override string TestTypeStr
        {
            get
            {
                // Requires Parent to be set; the code-behind node mirrors its parent's test type.
                return Parent.TestTypeStr;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Parent.DisplayName;
            }
            // The value is discarded, so the node cannot be renamed apart from its parent and
            // DisplayName always reflects Parent.
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Kind is fixed to CodeBehind; Parent is not assigned here.
        /// </summary>
        public ProjectViewCodeFileItemModel()
            : base(ProjectViewItemKind.CodeBehind)
        {

        }
    }
}
