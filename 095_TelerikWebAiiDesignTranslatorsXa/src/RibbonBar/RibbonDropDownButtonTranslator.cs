namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Buttons;

    /// <summary>
    /// A control translator for the RadRibbonDropDownButton control.
    /// </summary>
    public class RibbonDropDownButtonTranslator : DropDownButtonTranslator
    {
        #region Variables        
        /// <summary>
        /// Separate from the base class field, so the ribbon locator does not overwrite the plain
        /// drop-down locator.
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
                // Built on first read; the hierarchy constraint is added before the array is
                // published.
                if (findExpressions == null)
                {
                    XamlFindExpression d = new XamlFindExpression(new string[] { "XamlTagBase=radribbondropdownbutton" });
                    // Requires a strip panel ancestor at the "-1" offset, like the other ribbon
                    // buttons.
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
            get { return typeof(IRadRibbonDropDownButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadRibbonDropDownButton"; }
        }

        /// <summary>
        /// Gets a value representing the types of the translators providing capabilities for controls that may own the associated control in their Rendering Tree hierarchy.
        /// </summary>
        public override System.Type[] ParentLocators
        {
            get
            {
                // Unlike the other ribbon buttons, this one may also sit directly under the ribbon
                // bar, so that translator is listed as an owner too.
                return new System.Type[] { typeof(RibbonGroupTranslator), typeof(QuickAccessToolbarTranslator), typeof(RibbonBarTranslator) };
            }
        }
        #endregion
    }
}
