namespace Telerik.Web.UI.Translators.RadWindow
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Verifies RadWindow's client-side isClosed() result against the chosen Is or Is not state.
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsClosedVerificationDescriptor")]    
    [RuleEditor("Is Window Closed Check", typeof(IsClosedVerificationDescriptor))]
    public class IsClosedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the IsClosedVerificationDescriptor class.
        /// </summary>
        public IsClosedVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the IsClosedVerificationDescriptor class.
        /// </summary>        
        /// <param name="radWindow">The specified element.</param>
        /// <param name="expectedValue">Expected value.</param>
        public IsClosedVerificationDescriptor(Element radWindow, bool expectedValue)
            : base(radWindow)
        {
            // true expects the window closed and false expects it open, stored as Is or IsNot.
            this.IsOrIsNot = expectedValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadWindowHtmlControl));
        }


        /// <summary>
        /// See base.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The leading space is deliberate: this text follows the control name in the step
                // description.
                return string.Format(" {0} closed.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Performs the verification on the given element.
        /// </summary>
        /// <param name="targetBrowser">Target testing browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            var window = this.ControlElement.As<RadWindowHtmlControl>();
            var actualValue = window.IsClosed;
            var expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            // Compares bools directly. Is means closed is expected, and Is not means open is
            // expected.
            if (actualValue != expectedValue)
            {
                throw new VerificationException(targetBrowser, this, "RadWindow Closed verification failed", expectedValue.ToString(), actualValue.ToString());
            }
        }

        /// <summary>
        /// Gets the quick tasks collection.
        /// </summary>        
        /// <returns>Quick tasks collection.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsClosedQuickTask() };
        }

        /// <summary>
        /// Converts the verification descriptor to code lines.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "RadWindow Closed verification failed";
            // The boolean passed is the expected IsClosed value for the generated check.
            this.ToCode(message, typeof(RadWindowHtmlControl), "IsClosed", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
