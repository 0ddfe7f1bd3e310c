using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    /// <summary>
    /// Records deletes of auto-complete box items and lists their verifications.
    /// </summary>
    public class AutoCompleteBoxItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        // The findExpressions instance variable helps elevate the number of
        // times this property is executed by WebAii during the test run.  In most 
        // cases we do not want to hard code our locators, but when we do the 
        // best way to do it is assigning a pointer to your locators structure this
        // way WebAii will recognize the translator and avaoid scanning for it
        // multiple times, getting the same results... IMPORTANT:
        // It is important to make sure to verify if this is acceptable... Under some
        // conditions you might not want to do this
        //
        private IFindExpression[] findExpressions;

        /// <summary>
        /// The array is built on the first call and the same array is returned from then on.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression[] Locators
        {
            get
            {
                // Implemening this Xaml Find Exmpression is the Silverlight
                // equivalent to having something like: <input type='button'>
                // in HTML
                //
                if (findExpressions == null)
                {

                    XamlFindExpression findExpression1 = new XamlFindExpression("XamlTagBase=radautocompleteboxitem");
                    findExpressions = new XamlFindExpression[] { findExpression1 };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadAutoCompleteBoxItem); }
        }

        public override string Name
        {
            get
            {
                return "RadAutoCompleteBoxItem";
            }
        }

        /// <summary>
        /// Items are only matched inside an element that the auto-complete box translator has
        /// found.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return (new Type[] { 
                        typeof(AutoCompleteBoxTranslator)
                      });
            }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            FrameworkElement element = (FrameworkElement)command.Element;

            // Only left clicks can become a delete; any other command returns false and nothing is
            // recorded.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                IRadAutoCompleteBoxItem item = translatorLocatorElement.CastAs<IRadAutoCompleteBoxItem>();
                // The click counts only when it lands inside the button named "RemoveItemButton";
                // clicks elsewhere on the item are left to other translators.
                RadButton parent = element.Parent<RadButton>();

                if (parent != null && parent.Name == "RemoveItemButton")
                {
                    // The item text is read at record time, so the step shows the text the item
                    // had when it was clicked.
                    recordedDescriptor = new AutoCompleteBoxItemDeleteAction(translatorLocatorElement, item.Text);

                    return true;
                }
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(AutoCompleteBoxItemStringPropertyVerification),
            };
        }
    }
}
