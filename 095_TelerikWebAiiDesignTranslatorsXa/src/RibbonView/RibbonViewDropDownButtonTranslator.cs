/*
 * Recognises ribbon view drop-down buttons by reusing the drop-down button translator. Locators
 * matches any element whose XAML base tag is radribbondropdownbutton, with no hierarchy
 * constraint, and ParentLocators places these buttons under the ribbon view group translator.
 * GetVerifications offers the drop-down current-size verification, and command translation is left
 * to DropDownButtonTranslator.
 */
using System;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design; using ArtOfTest.WebAii.ObjectModel; using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using Telerik.WebAii.Design.Translators.Xaml.Buttons;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewDropDownButtonTranslator : DropDownButtonTranslator, IVerificationProvider
    {
        /// <summary>
        /// The locator array stays null until the first Locators read, and every later read returns
        /// the same array.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Unlike the ribbon view button locator, there is no hierarchy constraint
                    // here, so the base tag alone decides a match.
                    XamlFindExpression fx = new XamlFindExpression("XamlTagBase=radribbondropdownbutton");

                    findExpressions = new XamlFindExpression[] { fx };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadRibbonViewDropDownButton);
            }
        }

        public override string Name
        {
            get
            {
                return "RadRibbonViewDropDownButton";
            }
        }

        public override System.Type[] ParentLocators
        {
            get
            {
                // A new array is built on each read, naming the ribbon view group translator as
                // the only parent.
                return new System.Type[] { typeof(RibbonViewGroupTranslator) };
            }
        }

        #endregion

        #region Methods

        public System.Type[] GetVerifications()
        {
            return new System.Type[] { typeof(RibbonDropDownButtonCurrentSizeProperty) };
        }
        #endregion
    }
}
