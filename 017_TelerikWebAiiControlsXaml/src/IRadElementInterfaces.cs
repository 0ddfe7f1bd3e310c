using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A cell of a grid view's aggregate results row.
    /// </summary>
    public interface IGridViewAggregateResultCell : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The clock of a RadDateTimePicker: a RadClock in the picker's drop down.
    /// </summary>
    public interface IDateTimePickerClock : IRadClock
    {
    }

    /// <summary>
    /// The document host of a RadDocking control.
    /// </summary>
    public interface IDocumentHost : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The virtualizing panel that holds a grid view's rows.
    /// </summary>
    public interface IGridViewVirtualizingPanel : IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A group of a RadDiagramToolbox.
    /// </summary>
    public interface IRadDiagramToolboxGroup : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// An item of a RadDiagramToolbox.
    /// </summary>
    public interface IRadDiagramToolboxItem : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The settings pane of a RadDiagram.
    /// </summary>
    public interface ISettingsPane : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A drop down button of a RadRibbonBar, such as its application button.
    /// </summary>
    public interface IRadRibbonDropDownButton : IRadDropDownButton
    {
    }

    /// <summary>
    /// An item of a RadOutlookBar.
    /// </summary>
    public interface IRadOutlookBarItem : IRadTabItem, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A document pane of a RadDocking control.
    /// </summary>
    public interface IRadDocumentPane : IRadPane
    {
    }

    /// <summary>
    /// An item of a RadRibbonComboBox.
    /// </summary>
    public interface IRadRibbonComboBoxItem : IRadComboBoxItem
    {
    }

    /// <summary>
    /// A milestone of a RadTimeline.
    /// </summary>
    public interface IMilestone : IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A summary of a RadTimeline.
    /// </summary>
    public interface ISummary : IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A RadPathButton: a button whose content is a path.
    /// </summary>
    public interface IRadPathButton : IButton, IButtonBase, IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The virtualizing panel that holds a tree list view's rows.
    /// </summary>
    public interface ITreeListViewVirtualizingPanel : IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The panel that holds a tree view's items.
    /// </summary>
    public interface ITreeViewPanel : IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A RadCallout: a content control drawn as a callout shape.
    /// </summary>
    public interface IRadCallout : IContentControl, IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A RadSyntaxEditor: a code editor control.
    /// </summary>
    public interface IRadSyntaxEditor : IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A RadVirtualGrid: a grid that creates its cells on demand.
    /// </summary>
    public interface IRadVirtualGrid : IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// A RadVirtualKeyboard: an on-screen keyboard.
    /// </summary>
    public interface IRadVirtualKeyboard : IControl, IFrameworkElement, ITargetElement
    {
    }
}
