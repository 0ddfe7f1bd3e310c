/*
 * Describes the vertical label ticks of a bullet graph's scale to the recorder. A cached find
 * expression locates them, ControlType names their wrapper type, GetVerifications lists
 * dimensions, tick color and label text verification types, and TranslateCommand records no
 * actions. Its only declared parent is QuantitativeScaleContainerTranslator, which sits under the
 * horizontal and vertical graph translators.
 */
using System;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii;
using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;





namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    #region VerticalLabelTickTranslator Class

    public class VerticalLabelTickTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Locator cache, null until the getter first runs.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The array is built lazily on the first read, and later reads reuse it.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=verticallabeltick");

                    findExpressions = new ArtOfTest.WebAii.Silverlight.XamlFindExpression[] { find };
                }
                return findExpressions;
            }
        }

        #endregion

        #region ControlType

        public override Type ControlType
        {
            get
            {
                // Through the base Name, the translator is named "VerticalLabelTick".
                return typeof(Telerik.WebAii.Controls.Xaml.VerticalLabelTick);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // The scale container translator is the one parent; a new array is made on each
                // read.
                Type[] parentLocator = new Type[] { typeof(QuantitativeScaleContainerTranslator) };
                return parentLocator;
            }
        }

        #endregion

        #region Supported Commands


        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // A new array is built on each call, holding the entries in the order listed.
            Type[] supportedVerifications = new Type[]
            {
                typeof(VerticalLabelTickDimensionsVerification),
                typeof(VerticalTickColorVerification),
                typeof(VerticalLabelTextVerification),
                typeof(VerticalTickColorVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out value must be assigned; null with false leaves the command unrecorded here.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    #endregion
}
