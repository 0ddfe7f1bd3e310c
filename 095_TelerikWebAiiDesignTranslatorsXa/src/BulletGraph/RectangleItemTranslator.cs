/*
 * Lets the recorder recognize a bullet graph rectangle item by its XAML tag base, only beneath a
 * comparative measures container translator. It offers dimension and color verifications for the
 * item and records no actions.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
	public class RectangleItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
	    /// <summary>
	    /// Locator array, built on the first read of Locators and reused on every later read.
	    /// </summary>
	    private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matching is done only on the XAML tag base "rectangleitem".
                    this.findExpressions = new XamlFindExpression[]{
                        new XamlFindExpression(new string[]{"XamlTagBase=rectangleitem"})
                    };
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RectangleItem); }
        }

        public override Type[] ParentLocators
        {
            // A new array is built on each read; the only parent translator accepted is the
            // comparative measures container.
            get { return new Type[] { typeof(ComparativeMeasuresContainerTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Two verifications are listed: dimensions, which covers both height and width, and
            // color.
            return new Type[]{typeof(RectangleItemDimensionsVerification), typeof(RectangleItemColorVerification)};
        }

        /// <summary>
        /// Captures nothing: the out descriptor is set to null and false is returned for every
        /// command.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }
	}
}
