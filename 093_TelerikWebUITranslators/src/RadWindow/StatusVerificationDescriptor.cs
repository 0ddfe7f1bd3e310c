/*
 * Verifies that a RadWindow's status string does or does not equal an expected value. The expected
 * string lives in one field, set by the constructor and exposed as the data-driven Status
 * property, while IsOrIsNot sets the polarity. Verify reads Status from the live window, compares
 * it by ordinal string equality and throws a VerificationException on a mismatch. ToCode emits the
 * same check, and GetQuickTasks offers the status quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;
using System.Security.Permissions;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// RadWindow StatusVerificationDescriptor.
    /// <remarks>
    /// Represents an Status comparsion of the RadWindow.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "StatusVerificationDescriptor")]
    [RuleEditor("Window Status Comparision", typeof(StatusVerificationDescriptor))]
    public class StatusVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected status; it backs the Status property and is serialized under the name "Status".
        /// </summary>
        private string expectedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusVerificationDescriptor"/> class.
        /// </summary>
        public StatusVerificationDescriptor() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="radWindow">The window element.</param>
        /// <param name="expectedValue">The expected value.</param>
        public StatusVerificationDescriptor(Element radWindow, string expectedValue)
            :base(radWindow)
        {
            this.expectedValue = expectedValue;
            // Registers the window wrapper type under ControlName, the same type Verify converts
            // the element to.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        ///<summary>
        /// The status of the Window.
        /// </summary>
        [Description("The status of the Window.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "Status")]
        public string Status
        {
            get { return expectedValue; }
            set 
            { 
                expectedValue = value;
                OnPropertyChanged("Status");
            }
        }

        protected override string Description
        {
            get
            {
                // A null or empty Status shows as "empty", giving " status is empty."; otherwise
                // IsNot with "Ready" gives " status is not Ready."
                return string.Format(" status {0} {1}.",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", string.IsNullOrEmpty(Status) ? "empty" : Status);
            }
        }
        
        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();
            string actual = radWindow.Status;
            string expect = Status;

            // Is fails when the strings differ and IsNot fails when they match; a null expected
            // value equals only a null actual value.
            if (IsOrIsNot == SimpleBooleanLogic.Is
                ? actual != expect
                : actual == expect)
            {
                string message = "RadWindow: status verification failed";
                // The IsNot expectation is prefixed, e.g. "not Ready", so the exception shows the
                // excluded value.
                string expectString = IsOrIsNot == SimpleBooleanLogic.Is ? expect.ToString() : "not " + expect;
                throw new VerificationException(targetBrowser, this, message, expectString, actual);
            }
        }

        #region IQuickTaskProvider Members
        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new StatusQuickTask() };
        }
        #endregion

        #region IDataDrive Members

        public override void ToCode()
        {
            base.ToCode();

            string message = "RadWindow: status verification failed";
            // Passes the property name, the expected status and the polarity as a bool, true for
            // Is.
            this.ToCode(message, typeof(RadWindowHtmlControl), "Status", Status, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
