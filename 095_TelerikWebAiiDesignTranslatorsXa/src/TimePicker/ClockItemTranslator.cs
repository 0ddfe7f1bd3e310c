/*
 * Records clicks on a clock item as time-selection actions and offers verifications for clock
 * items. The translator finds its elements by tag base "radclockitem", and ParentLocators nests it
 * under either the plain clock translator or the DateTimePicker clock translator. On a left click,
 * TranslateCommand checks whether the item sits inside a DateTimePickerClock. If it does not, the
 * item's text is recorded as a selection on its parent IRadClock; if it does, the selection is
 * recorded on the picker clock.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    public class ClockItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// Locator array, built on the first read of Locators and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions = null;
        #endregion

        #region Overrides
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression xfe = new XamlFindExpression(
                        "XamlTagBase=radclockitem");
                    findExpressions = new XamlFindExpression[]{xfe};
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadClockItem); }
        }

        public override string Name
        {
            get
            {
                return "RadClockItem";
            }
        }

        /// <summary>
        /// A new array is returned on every read, listing the two translators this one can sit
        /// under.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]{
                    typeof(ClockTranslator),
                    typeof(DateTimePicker.DateTimePickerClockTranslator)
                };
            }
        }
        #endregion

        #region IVerificationProvider Members
        public Type[] GetVerifications()
        {
            return new Type[]
			{
				typeof(ClockItemStringPropertyVerification),
                typeof(ClockItemIsOrIsNotVerification)
			};
        }
        #endregion

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == MouseButtons.Left)
            {
                IRadClockItem item = translatorLocatorElement.CastAs<IRadClockItem>();
                // A null DateTimePickerClock ancestor means the item belongs to a standalone
                // clock, so the action targets the nearest IRadClock ancestor.
                if (item.Parent<DateTimePickerClock>() == null)
                {
                    recordedDescriptor = new ClockSelectTimeAction(
                        item.Parent<IRadClock>(), item.Text);
                }
                else
                {
                    recordedDescriptor = new DateTimePickerClockSelectTimeAction(
                        item.Parent<DateTimePickerClock>(), item.Text);
                }
                return true;
            }

            // Any command other than a left click records nothing.
            recordedDescriptor = null;
            return false;
        }
    }
}
