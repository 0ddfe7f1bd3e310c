/*
 * Describes the toolbar tray to the recording tools. It finds elements whose XAML tag base is
 * radtoolbartray, reports IRadToolBarTray as the control type, and lists the tray verification
 * types. It records no actions, because TranslateCommand declines every captured command.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    public class ToolBarTrayTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Filled on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get 
            {
                // The array is created only on first access, so later reads return the same
                // instance.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radtoolbartray") };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadToolBarTray);
            }
        }

        public override string Name
        {
            get
            {
                return "RadToolBarTray";
            }
        }

        /// <summary>
        /// Always clears the out descriptor and returns false, so no captured command becomes a
        /// tray action.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        /// <summary>
        /// Lists the integer, orientation and is/is-not verifications for trays. A new array is
        /// returned on each call.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            { 
                typeof(ToolBarTrayIntegerPropertyVerification),
                typeof(ToolBarTrayOrientationPropertyVerification),
                typeof(ToolBarTrayIsOrIsNotVerification)
            };
        }
    }
}
