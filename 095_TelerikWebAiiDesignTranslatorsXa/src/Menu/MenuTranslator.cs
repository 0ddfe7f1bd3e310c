/*
 * Translator for the RadMenu control as a whole. It finds menus by their radmenu tag and provides
 * the menu-level verifications. TranslateCommand returns false for every command, so this
 * translator records no actions for the menu.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    using System;
    using System.Windows.Forms;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    public class MenuTranslator : RadControlActionTranslatorBase, ArtOfTest.Common.Design.Extensibility.IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// Null until Locators is first read; that read fills it once, and later reads reuse it.
        /// </summary>
        private IFindExpression[] findExpressions = null;
        #endregion

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { "XamlTagBase=radmenu" }) };
                }
                return findExpressions;    
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadMenu);
            }
        }

        public override string Name
        {
            get { return "RadMenu"; }
        }

        #endregion

        public Type[] GetVerifications()
        {
            // Each call returns a new array of the three verification types offered for a menu.
            return new Type[] {           
                    typeof(MenuIntegerPropertyVerification),
                    typeof(MenuOrientationPropertyVerification),
                    typeof(MenuIsOrIsNotVerification)
            };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out descriptor is set to null to meet the out-parameter rule, and false is
            // returned for every command, left clicks included.
            recordedDescriptor = null;
            return false;
        }
    }
}
