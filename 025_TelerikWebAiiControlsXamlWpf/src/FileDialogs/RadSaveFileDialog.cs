/*
 * Extends the file dialog wrapper with the save button and the filter combo box. Both are searched
 * for inside the inherited OperationsPane on every read, and each is null when not found.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using System.Linq;

   using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadSaveFileDialog : RadFileDialog
    {
        public RadSaveFileDialog()
        {
        }

        public RadButton SaveButton
        {
            get { return OperationsPane.Find.AllByName<RadButton>("SaveButton").FirstOrDefault(); }
        }
        
        public RadComboBox FilterComboBox
        {
            get { return OperationsPane.Find.AllByName<RadComboBox>("PART_FilterComboBox").FirstOrDefault(); }
        }
        
    }
}
