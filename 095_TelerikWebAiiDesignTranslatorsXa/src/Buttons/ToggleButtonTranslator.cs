/*
 * Translator for toggle buttons in this XAML control set, built on the intrinsic toggle button
 * translator. It matches elements by the radtogglebutton tag and reports IRadToggleButton as the
 * control type. It also names RibbonSplitButtonTranslator as its parent locator and marks matched
 * elements as containers with the shared buttons icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using Telerik.WebAii.Design.Translators.Xaml.RibbonBar;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class ToggleButtonTranslator : ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.ToggleButtonTranslator
    {
        /// <summary>
        /// Locator array built lazily on first read and cached, so every later Locators read
        /// returns the same instance.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // There is a single expression, XamlTagBase=radtogglebutton.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radtogglebutton") };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadToggleButton);
            }
        }

        public override string Name
        {
            get { return "RadToggleButton"; }
        }

        public override Type[] ParentLocators {
            // Unlike Locators, this builds a new array on every read, so no caller shares or
            // alters a cached copy.
            get { return new Type[] { typeof(RibbonSplitButtonTranslator) }; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.Buttons; }
        }
    }
}
