/*
 * Recognises ribbon view buttons by reusing the plain button translator and narrowing what it
 * matches. Locators accepts radribbonbutton elements only when they also satisfy a hierarchy
 * constraint on a border named ButtonBackground. ParentLocators places these buttons under the
 * ribbon view group translator, and GetVerifications offers the current-size verification.
 * TranslateCommand is not overridden, so captured commands are handled by ButtonTranslator.
 */
using System;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design; using ArtOfTest.WebAii.ObjectModel; using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using Telerik.WebAii.Design.Translators.Xaml.Buttons;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewButtonTranslator : ButtonTranslator, IVerificationProvider
    {
        /// <summary>
        /// The locator array is built once on the first Locators read and reused after that, so the
        /// constraint is attached only once.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {

                    XamlFindExpression fx = new XamlFindExpression("XamlTagBase=radribbonbutton");

                    // The constraint adds a second condition: a border named ButtonBackground must
                    // be found at the relation given by "1, 1". A radribbonbutton without it does
                    // not match this translator.
                    HierarchyConstraint HC_ButtonBackground = new HierarchyConstraint(new XamlFindExpression("XamlTagBase=border", "Name=ButtonBackground"), "1, 1");
                    fx.AddHierarchyConstraint(HC_ButtonBackground);

                    findExpressions = new XamlFindExpression[] { fx };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadRIbbonViewButton);
            }
        }

        public override string Name
        {
            get
            {
                return "RadRibbonViewButton";
            }
        }

        public override System.Type[] ParentLocators
        {
            get
            {
                // A new array is returned on each read. Only the ribbon view group translator is
                // accepted as a parent.
                return new System.Type[] { typeof(RibbonViewGroupTranslator) };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Offers one verification type, added to whatever the recorder presents for the matched
        /// button.
        /// </summary>
        public System.Type[] GetVerifications()
        {
            return new System.Type[] { typeof(RibbonButtonCurrentSizeProperty) };
        }
        #endregion
    }
}
