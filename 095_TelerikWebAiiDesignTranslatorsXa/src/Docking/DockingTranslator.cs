/*
 * Describes how a docking control is recognised during recording. Locators matches any element
 * whose XAML base tag is raddocking, and Name and ControlType label and type the match.
 * GetVerifications offers the docking integer-property verification. TranslateCommand declines
 * every captured command, so the element can be located and verified but never yields a recorded
 * action.
 */
using System;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;   using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public class DockingTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Holds the locator array. It is null until Locators is first read, and every later read
        /// returns the same array.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The expression matches on the base tag alone, with no hierarchy constraint,
                    // so every raddocking element qualifies.
                    XamlFindExpression fx = new XamlFindExpression("XamlTagBase=raddocking");

                    findExpressions = new XamlFindExpression[] { fx };
                }

                return findExpressions;
            }
        }

        public override string Name
        {
            get
            {
                return "RadDocking";
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadDocking);
            }
        }

        #endregion

        #region Methods

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(DockingIntegerPropertyVerification) };
        }

        /// <summary>
        /// This always sets the out descriptor to null and returns false, so no command captured on
        /// this element is turned into an action.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
}
