/*
 * Extends the file dialog wrapper with the open button and the read-only check box. Both are
 * searched for inside the inherited OperationsPane, so every read first finds that grid again.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using System.Linq;

   using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadOpenFileDialog : RadFileDialog
    {
        public RadOpenFileDialog()
        {
        }

        public RadButton OpenButton
        {
            get { return OperationsPane.Find.AllByName<RadButton>("OpenButton").FirstOrDefault(); }
        }
        
        public CheckBox ReadOnlyCheckBox
        {
            get { return OperationsPane.Find.AllByName<CheckBox>("ReadOnlyCheckBox").FirstOrDefault(); }
        }
    }
}
