/*
 * Extends the file dialog wrapper with just an open button, searched for inside the inherited
 * OperationsPane by the name OpenButton.
 */
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    using System.Linq;

   using Telerik.WebAii.Controls.Xaml.Wpf;


    using ArtOfTest.WebAii.Controls.Xaml.Wpf;

    public class RadOpenFolderDialog : RadFileDialog
    {
        public RadOpenFolderDialog()
        {
        }

        public RadButton OpenButton
        {
            get { return OperationsPane.Find.AllByName<RadButton>("OpenButton").FirstOrDefault(); }
        }
    }
}
