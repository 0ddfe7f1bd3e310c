/*
 * Identifies RadBusyIndicator elements for recording, by a single XAML tag locator built on first
 * use and then cached. It reports the control interface, a display name and one verification type.
 * It records no actions: TranslateCommand returns false with a null descriptor for every command.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BusyIndicator
{
    using System;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.Common.Design.Extensibility;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common;
    using Telerik.WebAii.Controls.Xaml;

    public class BusyIndicatorTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Properties

        /// <summary>
        /// Caches the locator array so that later reads of Locators return the same instance.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // Built lazily on the first read; once set, the array is never rebuilt.
                if (this.findExpressions == null)
                {
                    XamlFindExpression locator = new XamlFindExpression(new string[] { "XamlTagBase=radbusyindicator" });
                    this.findExpressions = new XamlFindExpression[] { locator };
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadBusyIndicator);
            }
        }

        public override string Name
        {
            get
            {
                return "RadBusyIndicator";
            }
        }

        #endregion
        #region Methods

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(RadBusyIndicatorIsOrIsNotVerification) };
        }

        /// <summary>
        /// Every captured command is declined, so no action step is recorded through this
        /// translator.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
