using System;
using System.Diagnostics;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Holds state on all aspects for a single Telerik<sup>Â®</sup> ASP.NET AJAX <b>RadGrid</b> 
    /// HtmlControl to be used during an IsOrIsNot verification action.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name="GroupHeaderTextIsOrIsNotVerificationDescriptor")]
    public class GroupHeaderTextIsOrIsNotVerificationDescriptor
    : IsOrIsNotVerificationDescriptor
    {
        private string text;

        #region Public

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="groupHeader">The group header element.</param>
        /// <param name="text">The group header text.</param>
        public GroupHeaderTextIsOrIsNotVerificationDescriptor(Element groupHeader, string text)
          : base("RadGridGroup", groupHeader)
        {
            // The text is expected to be non-null here; the check runs only in debug builds, so
            // release builds store whatever is passed.
            Debug.Assert(text != null);
            this.text = text;
            // Registers the custom control type under ControlName so that ControlElement.As can
            // wrap the element as a group header at verify time.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupHeaderHtmlControl));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        // Empty constructor is needed for serialization; do not delete.
        public GroupHeaderTextIsOrIsNotVerificationDescriptor()
        {
        }

        /// <summary>
        /// The group header text.
        /// </summary>
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        [System.ComponentModel.Description("The group header text.")]
        [System.Runtime.Serialization.DataMember(Name="Text")]
        [System.ComponentModel.Category("Behavior")]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                // Raises the change notification after the field is set, so listeners read the new
                // text.
                base.OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Descriptor Description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only the expected text is shown; the Is or IsNot choice is not part of this
                // description.
                return string.Format(CultureInfo.CurrentCulture, "header text is '{0}'.", new object[] { this.text });
            }
        }

        /// <summary>
        /// Gets the quick tasks.
        /// </summary>
        /// <returns>The quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupHeaderTextQuickTask() };
        }

        /// <summary>
        /// Verify routine.
        /// </summary>
        /// <param name="targetBrowser">The target browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridGroupHeaderHtmlControl element = this.ControlElement.As<RadGridGroupHeaderHtmlControl>();
            string childText = element.HeaderText;
            // Is means the header text must equal Text; IsNot means it must differ. The comparison
            // is ordinal and case-sensitive.
            bool isText = (IsOrIsNot == SimpleBooleanLogic.Is);
            if (isText && Text != childText || !isText && Text == childText)
            {
                string errorMessage = String.Format(CultureInfo.CurrentCulture, "RadGridGroup: text is '{0}'.", Text);
                // The expected value reads as "not X" for IsNot, so a failure report shows the
                // negated expectation.
                string expected = isText ? Text : "not " + Text;
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(
                  targetBrowser, this, errorMessage, expected, childText);
            }
        }

        /// <summary>
        /// To the code.
        /// </summary>
        public override void ToCode()
        {
            // The base call runs before the assertion code is emitted.
            base.ToCode();
            string message = String.Format(CultureInfo.CurrentCulture,
              "RadGridGroup: text is '{0}'.", Text);
            // Emits a check of the "HeaderText" property with the stored Text and the Is flag, the
            // same comparison that Verify makes.
            ToCode(message, typeof(RadGridGroupHeaderHtmlControl), "HeaderText",
              Text, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion

    }
}
