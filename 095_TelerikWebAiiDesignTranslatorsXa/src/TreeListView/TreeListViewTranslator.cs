using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// A Translator for the RadTreeListView, responsible for translating actions.
    /// </summary>
    public class TreeListViewTranslator : Common.RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the locator of the control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Built once on first access and reused on later calls.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] {"XamlTagBase=radtreelistview"}) };  
                }
                return findExpressions;                
            }
        }    

        /// <summary>
        /// Gets the type of the control that the translator is for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadTreeListView); }
        }

        /// <summary>
        /// Gets the string verifications that the translated control supports.
        /// </summary>
        /// <returns>Array of verifications that the translated control supports.</returns>
        public Type[] GetVerifications()
        {
            // Only the integer verification is offered at grid level.
            return new Type[] { typeof(TreeListViewIntegerPropertyVerification) };
        }

        /// <summary>
        /// Overrides the translate command method
        /// </summary>
        /// <param name="translatorLocatorElement">The element that the command was applied</param>
        /// <param name="command">The command to translate</param>
        /// <param name="recordedDescriptor">The translated action descriptor</param>
        /// <returns>A value indicating whether the control was translated by this translator or not</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The grid itself records no actions; it is only a parent locator and a source of
            // verifications.
            recordedDescriptor = null;
            return false;
        }
    }
}
