/*
 * Lets the recorder recognize the bar container of a bullet graph by its XAML tag base, but only
 * beneath a horizontal or vertical bullet graph translator. It offers the bar items count
 * verification for that element. It records no actions, because command translation reports
 * failure for every command.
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
	public class BarContainerTranslator : RadControlActionTranslatorBase, IVerificationProvider
	{
	    /// <summary>
	    /// Locator array, built on the first read of Locators and returned as the same instance on
	    /// every later read.
	    /// </summary>
	    private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matching is done only on the XAML tag base "barcontainer".
                    this.findExpressions = new XamlFindExpression[]{
                        new XamlFindExpression(new string[]{"XamlTagBase=barcontainer"})
                    };
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(BarContainer); }
        }

        public override Type[] ParentLocators
        {
            // A new array is built on each read; the bar container is located only under these two
            // bullet graph translators.
            get { return new Type[] { typeof(RadHorizontalBulletGraphTranslator), typeof(RadVerticalBulletGraphTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // The only verification offered here counts bar items. Its quick task supplies the
            // current count.
            return new Type[]{typeof(BarItemsCountVerification)};
        }

        /// <summary>
        /// No action is captured for this element: the out descriptor is set to null and false is
        /// returned whatever the command is.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }
	}
}
