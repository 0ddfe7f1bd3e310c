/*
 * Describes the vertical bullet graph to the recorder. A cached find expression locates it,
 * ControlType names its wrapper type, GetVerifications offers a dimensions and a type
 * verification, and TranslateCommand records no actions. Like the horizontal graph translator, it
 * keeps the base ParentLocators. The group's containers, featured measure presenter and
 * positioning indicator panel name it as a parent.
 */
using System;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Controls.Xaml;


using Telerik.WebAii.Design.Translators.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    #region RadVerticalBulletGraphTranslator Class

    public class RadVerticalBulletGraphTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cached locator array, null before the first read.
        /// </summary>
        ArtOfTest.Common.IFindExpression[] findExpressions;
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // The array is created only on the first read; each later read returns the stored
                // array.
                if (findExpressions == null)
                {
                    ArtOfTest.WebAii.Silverlight.XamlFindExpression find = new
                        ArtOfTest.WebAii.Silverlight.XamlFindExpression("XamlTagBase=radverticalbulletgraph");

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
                // The base Name gives the translator the name "RadVerticalBulletGraph".
                return typeof(Telerik.WebAii.Controls.Xaml.RadVerticalBulletGraph);
            }
        }

        #endregion

        #region Supported Commands

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // Returns a new two-element array on every call.
            Type[] supportedVerifications = new Type[]
            {
                typeof(VerticalBulletGraphDimensionsVerification),
                typeof(VerticalBulletGraphTypeVerification),
            };
            return supportedVerifications;
        }

        #endregion

        #region Recording

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The required out value is null and the result is false, so this translator records
            // nothing.
            recordedDescriptor = null;
            return false;
        } 

        #endregion
    }

    #endregion
}
