/*
 * Groups the slider translators under one icon; LoadLocators registers a single SliderTranslator
 * in the group's Translators collection.
 */
using System.Drawing;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Win32;
using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;


using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    /// <summary>
    /// Translator group containing Slider translators
    /// </summary>
    public class SliderTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// The icon comes from the Slider entry in the project's resources.
        /// </summary>
        public override Image IdentifyIcon
        {
            get { return Resources.Slider; }
        }

        /// <summary>
        /// Each call adds one new SliderTranslator instance.
        /// </summary>
        public override void LoadLocators()
        {
            Translators.Add(new SliderTranslator());
        }
    }

}
