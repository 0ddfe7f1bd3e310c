/*
 * Describes bar item elements of a bullet graph to the recorder. Locators finds them, ControlType
 * names their wrapper type, GetVerifications offers two verification types and TranslateCommand
 * records no actions. It declares no parent translator, and BulletGraphGroup registers it with the
 * other bullet graph parts.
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
    #region BarItem Translator Class

    public class BarItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cache for Locators; it stays null until the getter first runs.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The array is built on the first read only; later reads return the same cached
                // array.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=baritem");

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
                // The base Name keeps the last dotted segment of this type's full name, so the
                // translator is named "BarItem".
                return typeof(Telerik.WebAii.Controls.Xaml.BarItem);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // No parent translator types are declared; a new empty array is made on each read.
                return new Type[0];
            }
        }

        #endregion

        #region Supported Commands

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            Type[] supportedVerifications = new Type[]
            {
                typeof(BarItemDimensionsVerification),
                typeof(BarItemColorVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out value must be set before returning; null with false means nothing was
            // recorded for this command.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    #endregion
}
