/*
 * Recognises RadProgressBar controls for verification only; it records no actions. Locators
 * matches the XamlTagBase "radprogressbar" and is built once and cached. GetVerifications offers
 * the double, orientation and is-or-is-not verifications. ParentLocators lists
 * UploadItemTranslator as the parent locator type.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Upload;

namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
    public class ProgressBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Locator cache, null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if(findExpressions == null)
                {
                    XamlFindExpression translatorLocator = new XamlFindExpression("XamlTagBase=radprogressbar");

                    findExpressions = new XamlFindExpression[] { translatorLocator };
                }
                return findExpressions;
            }
        }

        //Needed when creating an action
        public override Type ControlType
        {
            get { return typeof(IRadProgressBar); }
        }

        public override string Name
        {
            get { return "RadProgressBar"; }
        }

        /// <summary>
        /// Returns a new array on each read, unlike Locators, which caches its array.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(UploadItemTranslator) };
            }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Three verification types are listed, covering the double properties, Orientation and
            // IsIndeterminate that the progress bar quick tasks produce.
            return new Type[] { typeof(ProgressBarDoublePropertyVerification), typeof(ProgressBarOrientationPropertyVerification), typeof(ProgressBarIsOrIsNotVerification)};
        }
		#endregion

        #region Commands Support
        /// <summary>
        /// Every command is declined: the descriptor is set to null and false is returned.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }
		#endregion
    }
}
