/*
 * Describes comparative measure elements to the recorder. A cached find expression locates them,
 * ControlType names their wrapper type, GetVerifications offers a dimensions and a color
 * verification, and TranslateCommand records no actions. ParentLocators names
 * ComparativeMeasuresContainerTranslator, which in turn names the horizontal and vertical bullet
 * graph translators, so these elements sit two levels below a graph.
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
    #region ComparativeMeasureTranslator Class

    public class ComparativeMeasureTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Locator cache, filled by the first read of Locators.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The array is built once, and the same instance is returned on later reads.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=ComparativeMeasure");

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
                // The base Name turns this into the translator name "ComparativeMeasure".
                return typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasure);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // A new one-element array is made on each read, naming the container translator as
                // the only parent.
                Type[] parentLocator = new Type[] { typeof(ComparativeMeasuresContainerTranslator)};
                return parentLocator;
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
                typeof(ComparativeMeasureDimensionsVerification),
                typeof(ComparativeMeasureColorVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Setting the out value to null and returning false tells the caller that no
            // descriptor was recorded.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
    #endregion
}
