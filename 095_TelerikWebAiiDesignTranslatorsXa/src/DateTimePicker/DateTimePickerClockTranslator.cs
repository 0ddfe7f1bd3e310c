/*
 * Lets the recorder recognise the clock part of a date-time picker. Elements whose XAML tag base
 * is datetimepickerclock are located, with DateTimePickerTranslator named as their parent locator,
 * and they offer the clock's string and integer property verifications. TranslateCommand records
 * nothing, so captured commands on the clock produce no descriptor from this translator.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.TimePicker;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerClockTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first read and cached in findExpressions, so later reads return the
                // same array instance.
                if (findExpressions == null)
                {
                    findExpressions = new IFindExpression[] { new XamlFindExpression(new string[] { "XamlTagBase=datetimepickerclock" }) };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IDateTimePickerClock);
            }
        }

        public override string Name
        {
            get
            {
                return "DateTimePickerClock";
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(DateTimePickerTranslator) };
            }
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(DateTimePickerClockStringPropertyVerification), typeof(DateTimePickerClockIntegerPropertyVerification)
            };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned before returning; false tells the caller this
            // translator did not turn the command into an action.
            recordedDescriptor = null;
            return false;
        }
    }
}
