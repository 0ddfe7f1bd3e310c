using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    /// <summary>
    /// This is the main class the user will work with when creating 
    /// the top level translator for the Telerik.WebAii.RadSlider
    /// control.
    /// </summary>
    public class SliderTranslatorGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Gets the translator's mapping types.
        /// </summary>
        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if(mappings == null)
                {
                    mappings = new Dictionary<string, string>();
                    mappings.Add(
                        "Telerik.Web.UI.Translators.RadSlider.RadSliderHtmlControl",
                        "Telerik.WebAii.Controls.Html.RadSlider"
                        );
                }

                return mappings;
            }
        }
        private Dictionary<String, String> mappings;

        /// <summary>
        /// Gets the translator's image icon that is seen in the Project Explorer.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get
            {
                return Resources.Slider;
            }
        }

        /// <summary>
        /// Called by the framework to load all locators used by the control.
        /// </summary>
        public override void LoadLocators()
        {
            // A single translator handles every slider element.
            this.Translators.Add(new SliderTranslator());
        }

    }
}
