/*
 * Locates a RadListBox by its XAML tag base and offers string and integer verifications on it, but
 * records no actions itself. Clicks on items are translated by ListBoxItemTranslator, whose
 * descriptors target the list box that this translator finds.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    public class ListBoxTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Created on the first read of Locators and returned unchanged afterwards.
        /// </summary>
        IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {

                    this.findExpressions = new IFindExpression[]
                    {
                        new XamlFindExpression
                            (
                            "XamlTagBase=radlistbox"
                            )
                    };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadListBox); }
        }

        public override string Name
        {
            get { return "RadListBox"; }
        }



        /// <summary>
        /// Only these two verification types are offered for a list box as a whole.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            { 
                typeof (ListBoxStringPropertyVerification),
                typeof (ListBoxIntegerPropertyVerification)
            };
        }

        /// <summary>
        /// Lets a list box also be matched when it sits inside an AutoCompleteBox, through that
        /// control's translator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] 
                { 
                    typeof(AutoCompleteBox.AutoCompleteBoxTranslator)
                };
            }
        }

        /// <summary>
        /// Always clears the out descriptor and returns false, whatever the command, so no action
        /// is ever recorded against the list box element itself.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
    }

}
