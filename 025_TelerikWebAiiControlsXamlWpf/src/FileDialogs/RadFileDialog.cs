/*
 * Base wrapper for the file dialogs. Its properties find the close button, the explorer and the
 * operations pane by element name, and the dialog header is read through an automation property.
 * The open, folder and save dialog wrappers derive from it and search for their buttons inside
 * OperationsPane.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using System.Linq;

    using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    using ArtOfTest.WebAii.Controls.Xaml;

    public interface IRadFileDialog : IControl, ArtOfTest.Common.ITargetElement
    {
        ExplorerControl Explorer { get; }
        Grid OperationsPane { get; }
        RadButton CancelButton { get; }
        RadAutoCompleteBox SelectedFilesAutoCompleteBox { get; }
        RadButton CloseButton { get; }
        string Header { get; }
    }

    public class RadFileDialog : Control, IRadFileDialog
    {
        public RadFileDialog()
        {
        }

        /// <summary>
        /// Hides the inherited Header with new and reads the Header automation property, cast to
        /// string.
        /// </summary>
        public new string Header
        {
            get { return (string) base.GetProperty(dialogHeaderProperty); }
        }

        public RadButton CloseButton
        {
            get { return this.Find.AllByName<RadButton>("PART_CloseButton").FirstOrDefault(); }
        }
        
        public ExplorerControl Explorer
        {
            // Refreshes the dialog before searching, so the explorer is found in the dialog's
            // current tree.
            get { this.Refresh();
                return this.Find.AllByName<ExplorerControl>("PART_Explorer").FirstOrDefault(); }
        }
        
        public Grid OperationsPane
        {
            get { return this.Find.AllByName<Grid>("PART_OperationsPane").FirstOrDefault(); }
        }
        
        public RadButton CancelButton
        {
            // Searches inside OperationsPane, so it throws a null reference if that grid is not
            // found.
            get { return OperationsPane.Find.AllByName<RadButton>("CancelButton").FirstOrDefault(); }
        }
        
        public RadAutoCompleteBox SelectedFilesAutoCompleteBox
        {
            get { return OperationsPane.Find.AllByName<RadAutoCompleteBox>("PART_SelectedFilesAutoCompleteBox").FirstOrDefault(); }
        }

         public static AutomationProperty dialogHeaderProperty = new AutomationProperty("Header", typeof(string));
    }
}
