/*
 * Describes the quantitative scale container of a bullet graph to the recorder. A cached find
 * expression locates it, ControlType names its wrapper type, GetVerifications offers counts of
 * horizontal and vertical label ticks plus a dimensions check, and TranslateCommand records no
 * actions. Its parents are the horizontal and vertical graph translators. Both label tick
 * translators name it as their parent, so it sits between a graph and its ticks.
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
    #region QuantitativeScaleContainerTranslator Class

    public class QuantitativeScaleContainerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Locator cache, null until the first read.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // On the first read only, the expression is built and stored; later reads return
                // it unchanged.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=quantitativescalecontainer");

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
                // The base Name gives this translator the name "QuantitativeScaleContainer".
                return typeof(Telerik.WebAii.Controls.Xaml.QuantitativeScaleContainer);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // Both orientations of bullet graph are listed as possible parents; a new array is
                // built on each read.
                Type[] parentLocator = new Type[] { typeof(RadHorizontalBulletGraphTranslator),
                typeof(RadVerticalBulletGraphTranslator) };
                return parentLocator;
            }
        }

        #endregion

        #region Supported Commands

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // Both tick count types are offered whatever the graph's orientation; the array is new
            // on each call.
            Type[] supportedVerifications = new Type[]
            {
                typeof(HorizontalLabelTicksCountVerification),
                typeof(QuantitativeScaleContainerDimensionsVerification),
                typeof(VerticalLabelTicksCountVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // A null out value and false mean that no descriptor is recorded here.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }

    #endregion
}
