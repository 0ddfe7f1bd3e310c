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
    /// Handles automation requests for RadButtonGroupItem objects.
    /// </summary>
    public class RadButtonGroupItem : RadButton, IRadButtonGroupItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RadButtonGroupItem() : base() { }

        /// <summary>
        /// Returns the inner ribbon button.
        /// </summary>
        public IRadRIbbonViewButton RadRibbonButton { get { return Find.ByType<IRadRIbbonViewButton>(); } }

        /// <summary>
        /// Returns the inner ribbon toggle button.
        /// </summary>
        public IRadRibbonViewToggleButton RadRibbonToggleButton { get { return Find.ByType<IRadRibbonViewToggleButton>(); } }

        /// <summary>
        /// Returns the inner ribbon split button.
        /// </summary>
        public IRadRibbonViewSplitButton RadRibbonSplitButton { get { return Find.ByType<IRadRibbonViewSplitButton>(); } }

        /// <summary>
        /// Returns the inner ribbon drop down button.
        /// </summary>
        public IRadRibbonViewDropDownButton RadRibbonDropDownButton { get { return Find.ByType<IRadRibbonViewDropDownButton>(); } }

        /// <summary>
        /// Returns the inner ribbon radio button.
        /// </summary>
        public IRadRibbonViewRadioButton RadRibbonRadioButton { get { return Find.ByType<IRadRibbonViewRadioButton>(); } }
    }
}
