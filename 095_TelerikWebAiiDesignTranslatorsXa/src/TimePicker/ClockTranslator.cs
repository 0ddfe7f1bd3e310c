/*
 * Supports RadClock elements found by tag base "radclock", which may sit under a DateTimePicker
 * translator according to ParentLocators. The clock translator itself records no actions. Clicks
 * on the clock's items are turned into ClockSelectTimeAction by ClockItemTranslator, which lists
 * this translator as a parent. Verifications cover the clock's string and integer properties. The
 * quick tasks each read a live value in Initialize: an item's text, the clock's title or its
 * number of item elements. GetTask then builds the matching verification from the stored element
 * and value.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using IFrameworkElement = ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    public class ClockTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                        "XamlTagBase=radclock");
                    findExpressions = new XamlFindExpression[]{xfe};
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(IRadClock); }
        }

        public override string Name
        {
            get
            {
                return "RadClock";
            }
        }

        /// <summary>
        /// A new array is returned on each read, naming the DateTimePicker translator as the only
        /// parent.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]{
                    typeof(DateTimePicker.DateTimePickerTranslator)
                };
            }
        }
        #endregion

        #region IVerificationProvider Members
        public Type[] GetVerifications()
        {
            return new Type[]
			{
                typeof(ClockStringPropertyVerification), 
                typeof(ClockIntegerPropertyVerification)
			};
        }
        #endregion

        /// <summary>
        /// Returns false for every command and sets recordedDescriptor to null, so nothing captured
        /// on the clock element itself is recorded here.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return !true;
        }
    }

    #region QuickTasks

    /// <summary>
    /// Captures a clock item's text and offers a string verification on "Text".
    /// </summary>
    public class ClockItemTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "text"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ClockItemStringPropertyVerification(
                ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            // The text is read through the item's IFrameworkElement view.
            string value = element.CastAs<IRadClockItem>().CastAs<IFrameworkElement>().Text;
            Initialize("radclockitem", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the clock's Title and offers a string verification on "Title".
    /// </summary>
    public class ClockTitleQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "title"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ClockStringPropertyVerification(
                ControlElement, Value, "Title", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            string value = element.CastAs<IRadClock>().Title;
            Initialize("radclock", element, value);
            return true;
        }
    }

    /// <summary>
    /// Captures the clock's item element count and offers an integer verification.
    /// </summary>
    public class ClockItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "item count"; } }

        public override AutomationDescriptor GetTask()
        {
            return new ClockIntegerPropertyVerification(
                ControlElement, Value, "Items.Count", PropertyDescription);
        }

        /// <summary>
        /// Unlike the combo box item-count task, this one returns true even when the clock has zero
        /// items.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;

            int value = element.CastAs<IRadClock>().ItemElements.Count;
            Initialize("radclock", element, value);
            return true;
        }
    } 
    #endregion
}
