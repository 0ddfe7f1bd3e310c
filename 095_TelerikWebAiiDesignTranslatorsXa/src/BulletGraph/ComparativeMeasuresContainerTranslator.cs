/*
 * Describes the container holding a bullet graph's comparative measures. A cached find expression
 * locates it, ControlType names its wrapper type, GetVerifications offers a count verification,
 * and TranslateCommand records no actions. It lists the horizontal and vertical bullet graph
 * translators as parents. ComparativeMeasureTranslator names it as its parent, so it links the
 * graph to its individual measures.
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
    #region ComparativeMeasuresContainerTranslator Class

    public class ComparativeMeasuresContainerTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Null until Locators is first read; after that it holds the cached expression array.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The expression is created only once; later reads skip this block.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=comparativemeasurescontainer");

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
                // Through the base Name, the translator is named "ComparativeMeasuresContainer".
                return typeof(Telerik.WebAii.Controls.Xaml.ComparativeMeasuresContainer);
            }
        }

        #endregion

        #region Parent Locators

        public override Type[] ParentLocators
        {
            get
            {
                // Either orientation of bullet graph can be the parent, so both graph translator
                // types are listed; a new array is built on each read.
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
            Type[] supportedVerifications = new Type[]
            {
                typeof(ComparativeMeasuresCountVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter is assigned null; false means this translator recorded nothing for
            // the command.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
    #endregion
}
