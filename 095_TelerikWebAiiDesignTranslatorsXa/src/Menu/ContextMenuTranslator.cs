/*
 * Describes the context-menu control to the recording tools. It finds elements whose XAML tag base
 * is radcontextmenu, reports IRadContextMenu as the control type with a display name and icon, and
 * lists three verification descriptor types that can be offered for the control. It records no
 * actions of its own, because TranslateCommand declines every captured command.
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


namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class ContextMenuTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radcontextmenu") };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadContextMenu);
            }
        }

        public override string Name
        {
            get
            {
                return "RadContextMenu";
            }
        }

        public override System.Drawing.Image IdentifyIcon
        {
            get { return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.ContextMenu; }
        }

        /// <summary>
        /// A new array is built on each call, so changing the returned array does not affect later
        /// results.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            { 
                typeof(ContextMenuDoublePropertyVerification),
                typeof(ContextMenuIntegerPropertyVerification),
                typeof(ContextMenuStringPropertyVerification)                
            };
        }

        /// <summary>
        /// Always clears the out descriptor and returns false, so no captured command becomes an
        /// action through this translator.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
    }
}
