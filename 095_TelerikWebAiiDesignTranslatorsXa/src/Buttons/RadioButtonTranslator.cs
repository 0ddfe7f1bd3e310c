using System;
using System.Drawing;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.RibbonBar;
using Telerik.WebAii.Design.Translators.Xaml.ToolBar;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    /// <summary>
    /// A control translator for the RadRadioButton control.
    /// </summary>
    public class RadioButtonTranslator : ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.RadioButtonTranslator
    {
        #region Variables
        /// <summary>
        /// Built on first read and reused afterwards; each instance keeps its own array.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value representing the part of the associated control which identifies the control in the UI (e.g. when serializing the control in a Control Definition file).
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The lazy check means the locator array is built once per translator instance,
                // and later callers share it.
                if (findExpressions == null)
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radradiobutton") };
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override Type ControlType
        {
            // Narrows the inherited intrinsic radio button translator to the Telerik radio button
            // interface.
            get { return typeof(Telerik.WebAii.Controls.Xaml.IRadRadioButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadRadioButton"; }
        }

        /// <summary>
        /// Gets a value representing the technology type the associated control belongs to.
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        /// <summary>
        /// When overriden in a derived class, gets a value that indicates whether this control/element can contain children elements/controls.
        /// </summary>
        public override bool IdentifyAsContainer
        {
            // Reported as a container so that elements inside the radio button can be located
            // beneath it.
            get { return true; }
        }

        /// <summary>
        /// Gets the 16x16 icon representing the control in the UI (e.g. for DNA property grid's LocatorBuilder dialog).
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            // Shares the same icon resource as the button translator.
            get { return Resources.Buttons; }
        }
        #endregion
   }
}
