/*
 * Ribbon variant of the combo box item wrapper. It adds only its own XamlTag, so all item behavior
 * comes from RadComboBoxItem.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Handles automation requests for RadRibbonComboBoxItem objects.
    /// </summary>
    public class RadRibbonComboBoxItem : RadComboBoxItem, IRadRibbonComboBoxItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RadRibbonComboBoxItem() : base() { }

        /// <summary>
        /// Replaces the inherited tag with "radribboncomboboxitem", the tag this wrapper is
        /// identified by.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radribboncomboboxitem";
            }
        }
    }
}
