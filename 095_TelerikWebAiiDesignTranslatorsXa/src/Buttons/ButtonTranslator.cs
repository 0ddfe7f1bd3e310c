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
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    /// <summary>
    /// A control translator for the Button control.
    /// </summary>
    public class ButtonTranslator : ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.ButtonTranslator
    {
        #region Variables
        /// <summary>
        /// Built on first read and reused for the life of this translator instance.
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
                // Lazily creates a single tag-based locator; subclasses replace it through their
                // own override.
                if (findExpressions == null)
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radbutton") };
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override System.Type ControlType
        {
            get { return typeof(IRadButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadButton"; }
        }

        /// <summary>
        /// Gets a value representing the types of the translators providing capabilities for controls that may own the associated control in their Rendering Tree hierarchy.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Lists the ribbon split button translator as a possible owner, so a plain button
                // can be located inside one.
                return new Type[] { typeof(RibbonSplitButtonTranslator) };
            }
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
            // Reported as a container so that elements inside the button can be located beneath
            // it.
            get { return true; }
        }

        /// <summary>
        /// Gets the 16x16 icon representing the control in the UI (e.g. for DNA property grid's LocatorBuilder dialog).
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.Buttons; }
        }
        #endregion
    }
}
