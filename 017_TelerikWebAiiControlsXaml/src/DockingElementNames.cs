/*
 * Collects the fixed element names inside a docking layout: drop indicators, pane headers and
 * their buttons, resizers, the four auto-hide areas, hosting panels, tool window parts, and the
 * active documents and panes lists. The values are const, so each referencing assembly holds its
 * own copy and must be rebuilt when one changes.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class DockingElementNames
    {
        /// <summary>
        /// One indicator per DockPosition value, with Center first; each name is PART_, then the
        /// position, then Indicator.
        /// </summary>
        public const string DockingCenterIndicatorName = "PART_CenterIndicator";		
        public const string DockingRightIndicatorName = "PART_RightIndicator";
        public const string DockingLeftIndicatorName = "PART_LeftIndicator";
        public const string DockingTopIndicatorName = "PART_TopIndicator";
        public const string DockingBottomIndicatorName = "PART_BottomIndicator"; 	

        public const string PaneHeaderName = "HeaderElement";
        public const string PanePopupContentElementName = "ContentElement";

        public const string GridResizerHorizontalTemplateName = "HorizontalTemplate";

        public const string DockResizerName = "DockResizer";
        
        public const string PaneHeaderContentControlName = "TitleElement";
        public const string PaneHeaderDropDownMenuName = "HeaderDropDownMenu";

        public const string PaneHeaderPinButtonName = "HeaderPinButton";
        public const string PaneHeaderUNPinButtonName = "HeaderUnPinButton";
        public const string PaneHeaderCloseButtonName = "HeaderCloseButton";

        /// <summary>
        /// Auto-hide area names follow the same Left, Right, Top, Bottom set, each followed by
        /// AutoHide.
        /// </summary>
        public const string LeftAutoHideAreaName = "LeftAutoHide";
        public const string RightAutoHideAreaName = "RightAutoHide";
        public const string TopAutoHideAreaName = "TopAutoHide";
        public const string BottomAutoHideAreaName = "BottomAutoHide";

        public const string DocumentHostName = "DocumentHost";
        public const string DockingPanelName = "DockingPanel";
        public const string PopupPanelCanvasName = "PopupPanel";

        /// <summary>
        /// Same value as PaneHeaderName, so the name by itself does not tell a tool window header
        /// from a pane header.
        /// </summary>
        public const string ToolWindowHeaderName = "HeaderElement";
        public const string ToolWindowVisualRootName = "VisualRoot";
        public const string ToolWindowCloseButtonName = "CloseButton";

        public const string ActiveDocumentsListName = "PART_ActiveDocumentsList";
        public const string ActivePanesListName = "PART_ActivePanesList";
    }
}
