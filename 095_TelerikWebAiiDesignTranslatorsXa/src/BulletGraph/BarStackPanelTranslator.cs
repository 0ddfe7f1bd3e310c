/*
 * Describes bar stack panel elements to the recorder. A cached find expression locates them,
 * ControlType names the wrapper type, GetVerifications offers a dimensions check and three range
 * color checks, and TranslateCommand records no actions. No parent translator is declared, and
 * BulletGraphGroup registers it with the other bullet graph parts.
 */
using System;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    #region BarStackPanelTranslator Class

    public class BarStackPanelTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Holds the locator array once it is built; it is null before the first read of Locators.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The expression array is created only on the first read and reused afterwards.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=barstackpanel");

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
                // Through the base Name, this gives the translator the name "BarStackPanel".
                return typeof(Telerik.WebAii.Controls.Xaml.BarStackPanel);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // An empty array: nothing is declared as this element's parent translator.
                return new Type[0];
            }
        }

        #endregion

        #region Supported Commands

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // A fresh array is made on each call; the three range color types follow the
            // dimensions type in first, second, third order.
            Type[] supportedVerifications = new Type[]
            {
                typeof(BarStackPanelDimensionsVerification),
                typeof(FirstRangeColorVerification),
                typeof(SecondRangeColorVerification),
                typeof(ThirdRangeColorVerification),

            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Null is assigned because out parameters must be set; returning false leaves the
            // command unrecorded by this translator.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    #endregion
}
