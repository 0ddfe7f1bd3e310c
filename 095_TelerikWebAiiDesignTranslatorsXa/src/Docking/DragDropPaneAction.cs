/*
 * Describes a recorded drag-and-drop of a docking pane, holding the pane's text and a dock type
 * alongside the drag data kept by the base descriptor. The constructor forwards the targets,
 * offsets, window data, drop target, mouse-check flag and the "radpane" tag to the base, and keeps
 * only the two strings itself. The step's description is built from those strings and the base
 * DropOffset.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    [Serializable]
    [DataContract(Name = "RadDockingDragDropPaneAction")]
    public class DragDropPaneAction : RadControlSimpleDragDropActionDescriptor
    {
        #region Fields

        /// <summary>
        /// Pane caption, used here only to name the pane in Description.
        /// </summary>
        private string text;
        /// <summary>
        /// Null or empty means the drag undocks the pane; any other value is shown as the kind of
        /// docking.
        /// </summary>
        private string dockType;

        #endregion

        #region Constructors

        public DragDropPaneAction(
            FrameworkElement initialTarget,
            ActionPoint initialOffset,
            FrameworkElement finalTarget,
            ActionPoint finalOffset, DragDropWindowData windowData,
            DropTarget dropTarget, bool validateMouseLocation,
            string paneText,
            string dockType)
            : base(initialTarget, initialOffset, finalTarget,
            finalOffset, windowData,
            dropTarget, validateMouseLocation, "radpane")
        {
            text = paneText;
            this.dockType = dockType;
        }

        #endregion

        #region Properties

        [Description("The pane text value.")]
        [Category("Execution")]
        [ReadOnly(true)]
        [DataMember(Name = "PaneText")]
        public string PaneText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        [Category("Execution")]
        [Browsable(false)]
        [Description("The dock type value.")]
        [DataMember(Name = "DockType")]
        public string DockType
        {
            get
            {
                return dockType;
            }
            set
            {
                dockType = value;
            }
        }

        protected override string Description
        {
            get
            {
                string offset = string.Format("({0},{1})", DropOffset.X, DropOffset.Y);
                // Example: DockType empty and DropOffset (30,-12) give "undock by dragging with
                // offset '(30,-12)'", while DockType "Left" gives "Left docking".
                string undockInfo = string.IsNullOrEmpty(DockType) ? string.Format("undock by dragging with offset '{0}'",
                    offset) : DockType + " docking";

                // A full result reads "pane 'Files' Left docking."; a null PaneText formats as
                // empty quotes.
                return string.Format("pane '{0}' {1}.", PaneText, undockInfo);
            }
        }
        #endregion
    }
}
