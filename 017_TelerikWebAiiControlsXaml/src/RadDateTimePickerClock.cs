using System.Windows.Automation;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;

/// <TemplatedControl Name="RadDateTimePickerClock" />

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadDateTimePickerClock : RadClock
    {
        #region Constructors
        public RadDateTimePickerClock()
        {
        }
        #endregion

        /// <summary>
        /// Returns the Xaml Tag of the control as indicated in one of your 
        /// mappings files.
        /// </summary>
        public override string XamlTag
        {
            // The key must match the one registered in InitializeMappings; a mappings file can map
            // it to a different tag, so the returned value is whatever the mapping holds.
            get { return this.Mappings.Get("raddatetimepickerclock"); }
        }

        public override void InitializeMappings(MappingsCollection mappings)
        {
            // Registers the default, mapping the key to itself, so the tag resolves even when no
            // mappings file overrides it.
            mappings.Add("raddatetimepickerclock", "raddatetimepickerclock");
        }

    }
}
