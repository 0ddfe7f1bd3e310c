namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    using System;
    using System.Drawing;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Buttons;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;

    /// <summary>
    /// A control translator for the RadRibbonButton control.
    /// </summary>
    public class RibbonButtonTranslator : ButtonTranslator, IVerificationProvider
    {
        #region Variables        
        /// <summary>
        /// Separate from the private ButtonTranslator field, so the ribbon locator does not
        /// overwrite the base one.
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
                // Built on first read; the strip panel constraint is attached before the array is
                // stored.
                if (findExpressions == null)
                {
                    XamlFindExpression d = new XamlFindExpression(new string[] { "XamlTagBase=radribbonbutton" });
                    // Same strip panel ancestor rule as the other ribbon translators, so ribbon
                    // buttons are matched only inside a strip panel.
                    d.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression(new string[] { "XamlTagBase=strippanel" }), "-1"));
                    findExpressions = new XamlFindExpression[] { d };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override System.Type ControlType
        {
            get { return typeof(IRadRibbonButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadRibbonButton"; }
        }

        /// <summary>
        /// Gets a value representing the types of the translators providing capabilities for controls that may own the associated control in their Rendering Tree hierarchy.
        /// </summary>
        public override System.Type[] ParentLocators
        {
            get
            {
                // Allows both ribbon groups and the quick access toolbar as owners, because the
                // same button type can appear in either.
                return new System.Type[] { typeof(RibbonGroupTranslator), typeof(QuickAccessToolbarTranslator) };
            }
        }

        /// <summary>
        /// Gets the 16x16 icon representing the control in the UI (e.g. for DNA property grid's LocatorBuilder dialog).
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            get { return Resources.RibbonBar; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Offers only the ribbon string property check; none of the inherited button verifications
        /// are listed here.
        /// </summary>
        public Type[] GetVerifications()
        {           
            return new Type[] { typeof(RibbonButtonStringPropertyVerification) };

        }
        #endregion
    }
}
