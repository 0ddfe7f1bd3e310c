using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
	/// <summary>
	/// Control translator group for RadProgressBar.
	/// </summary>
	public class ProgressBarTranslatorGroup : RadControlTranslatorGroup
	{
        /// <summary>
        /// Returns the name of this control.
        /// </summary>
        public override string ControlName
        {
            // Display name of the control shown in the recorder.
            get { return "RadProgressBar"; }
        }

        /// <summary>
        /// An image for your control that will be used in IntelliTest.
        /// </summary>
        public override Image IdentifyIcon
        {
            get {
                // Icon is taken from the embedded resources of this assembly.
                return Properties.Resources.ProgressBar;
            }
        }

        /// <summary>
        /// This method
        /// is called one time when the design
        /// extension loads so that you can 
        /// create the translator locators,
        /// add your translator actions (if any),
        /// register your verifications, and
        /// assign a comparer (if you have a different
        /// method of comparing controls in IntelliTest...
        /// you can do that here by assigning a control comparer).
        /// </summary>
        public override void LoadLocators()
        {
            // Add control translator(s)
            Translators.Add(new ProgressBarTranslator());
        }
	}
}
