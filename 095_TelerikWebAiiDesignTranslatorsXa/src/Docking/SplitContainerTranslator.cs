/*
 * Lets the recorder recognise split containers. Locators matches elements whose XAML base tag is
 * radsplitcontainer. ParentLocators ties them to either the docking translator or the tool window
 * translator. GetVerifications offers the split-container integer-property verification.
 * TranslateCommand turns no captured command into an action, so a split container can only be
 * located and verified.
 */
using System;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;   using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public class SplitContainerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// The locator array is built on the first Locators read and returned unchanged on every
        /// later read.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {

                    // The expression matches on the base tag only, so every radsplitcontainer
                    // element qualifies whatever its position.
                    XamlFindExpression fx = new XamlFindExpression("XamlTagBase=radsplitcontainer");

                    findExpressions = new XamlFindExpression[] { fx };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadSplitContainer);
            }
        }

        public override string Name
        {
            get
            {
                return "RadSplitContainer";
            }
        }

        /// <summary>
        /// A new array is allocated on each read. It names two translator types as accepted
        /// parents, so a split container under a docking root or under a tool window can both be
        /// related to a parent.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(DockingTranslator), typeof(ToolWindowTranslator) };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The out value is set to null and false is reported for every command, whatever its kind.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(SplitContainerIntegerPropertyVerification) };
        }

        #endregion
    }
}
