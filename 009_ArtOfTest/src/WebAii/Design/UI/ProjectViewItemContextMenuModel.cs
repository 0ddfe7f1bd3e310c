/*
 * Plain data holder for one context-menu entry or separator: a command with its parameter, header
 * and icon, plus a lazily created list of child entries that BuildContextMenu methods fill.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.TestStudio.BaseUI.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ProjectViewItemContextMenuModel
    {
        ObservableList<ProjectViewItemContextMenuModel> _subItems;

        public ICommand Command
        {
            get;
            set;
        }

        public object CommandParam
        {
            get;
            set;
        }

        public ImageSource Icon
        {
            get;
            set;
        }

        
        public string Header
        {
            get;
            set;
        }

        public bool IsSeparator
        {
            get;
            set;
        }

        public ProjectViewItemContextMenuModel()
        {
        }

        /// <summary>
        /// Header defaults to the command's Text; callers may overwrite it afterwards, as the test
        /// entries do.
        /// </summary>
        public ProjectViewItemContextMenuModel(RoutedUICommand command)
        {
            this.Command = command;
            this.Header = command.Text;
        }

        /// <summary>
        /// Created on first read, so SubItems never returns null, and entries that are never given
        /// children do not allocate a list.
        /// </summary>
        public ObservableList<ProjectViewItemContextMenuModel> SubItems
        {
            get
            {
                if (_subItems == null)
                {
                    _subItems = new ObservableList<ProjectViewItemContextMenuModel>();
                }

                return _subItems;
            }
        }
    }
}
