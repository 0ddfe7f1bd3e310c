/*
 * Recognises ribbon galleries for recording. Locators matches elements whose XAML base tag is
 * radribbongallery, and ParentLocators places them under the ribbon view group translator.
 * GetVerifications offers two checks, one for the compressed threshold and one for is-or-is-not
 * states. TranslateCommand declines every captured command, so a gallery is located and verified
 * but never produces a recorded action.
 */
using System;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design; using ArtOfTest.WebAii.ObjectModel; using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewGalleryTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// The locator array is created on the first Locators read and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The expression matches on the base tag alone, so every radribbongallery
                    // element qualifies regardless of its position.
                    XamlFindExpression fx = new XamlFindExpression("XamlTagBase=radribbongallery");

                    findExpressions = new XamlFindExpression[] { fx };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadRibbonViewGallery);
            }
        }

        public override string Name
        {
            get
            {
                return "RadRibbonViewGallery";
            }
        }

        public override System.Type[] ParentLocators
        {
            get
            {
                // Only the ribbon view group translator is accepted as a parent, and a new array
                // is returned on each read.
                return new System.Type[] { typeof(RibbonViewGroupTranslator) };
            }
        }

        #endregion

        #region Methods

        public System.Type[] GetVerifications()
        {
            // The order of this array is the order in which the two verification types are
            // supplied.
            return new System.Type[] { typeof(RibbonGalleryCompressedThresholdProperty), typeof(RibbonViewGalleryIsOrIsNotVerification)};
        }

        /// <summary>
        /// The out descriptor is always null and the result is always false, so no command on a
        /// gallery becomes an action.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
