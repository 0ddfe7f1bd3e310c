/*
 * Verifies that a RadWindow's Top value does or does not equal an expected integer. The
 * constructor stores the expected value, which is exposed as the data-driven Top property, and
 * registers the window wrapper type. Verify reads Top from the live window, compares the two ints
 * under the IsOrIsNot polarity and throws a VerificationException on a mismatch. ToCode emits the
 * same check, and GetQuickTasks offers the Top quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// RadWindow TopVerificationDescriptor.
    /// <remarks>
    /// Represents a Top comparison of the Window.
    /// </remarks>
    /// </summary>
    [Serializable]
    [RuleEditor("Window Top", typeof(TopVerificationDescriptor))]
    [DataContract(Name = "TopVerificationDescriptor")]
    public class TopVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected Top; it stays 0 when the parameterless constructor is used and the property is
        /// never set.
        /// </summary>
        private int expectedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="TopVerificationDescriptor"/> class.
        /// </summary>
        public TopVerificationDescriptor() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TopVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="radWindow">The window element.</param>
        /// <param name="expectedValue">The expected value.</param>
        public TopVerificationDescriptor(Element radWindow, int expectedValue)
            :base(radWindow)
        {
            this.expectedValue = expectedValue;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        [Description("The Top of the Window.")]
        [Category("Behavior")]
       [DataMember(Name = "Top")]
        [DataDriven]
        public int Top
        {
            get { return expectedValue; }
            set
            {
                expectedValue = value;
                OnPropertyChanged("Top");
            }
        }

        protected override string Description
        {
            get
            {
                // The placeholders are swapped so the polarity comes first, e.g. Top 120 with Is
                // gives " Top is '120'."
                return string.Format(" Top {1} '{0}'.",
                    Top, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        
        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();
            int actualValue = radWindow.Top;
            int expect = Top;

            // This is an exact integer comparison with no tolerance: Is fails unless the values
            // match, and IsNot fails when they match. For example, Top 100 and actual 100 under
            // IsNot throw with expected "not 100" and actual "100".
            if (IsOrIsNot == SimpleBooleanLogic.Is
                ? actualValue != expect
                :actualValue == expect)
            {
                string message = "RadWindow: Top verification failed";
                string expectString = IsOrIsNot == SimpleBooleanLogic.Is 
                    ? expect.ToString() : "not " + expect;
                throw new VerificationException(targetBrowser, this, message, expectString.ToString(), actualValue.ToString());
            }
        }

        #region IQuickTaskProvider Members
        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TopQuickTask() };
        }
        #endregion

        #region IDataDrive Members

        public override void ToCode()
        {
            base.ToCode();
            string message = "RadWindow: Top verification failed";
            // Passes the property name, the expected Top and the polarity as a bool, true for Is.
            this.ToCode(message, typeof(RadWindowHtmlControl), "Top", Top, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
