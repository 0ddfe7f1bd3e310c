using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Translator for RadButton: identifies the button by the class its wrapper locates it by and
    /// offers the button's verifications. Clicks are left to the other translators. Declared in no file of the
    /// first commit (this file is named for it); written from the quick tasks and verifications beside it.
    /// </summary>
    public class RadButtonTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // The RadButton wrapper's own locator: the class attribute starts with RadButton.
                    this.findExpressions = new HtmlFindExpression[] { new HtmlFindExpression("class=^RadButton") };
                }
                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadButton); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(AutoPostBackVerificationDescriptor),
                typeof(CheckedVerificationDescriptor),
                typeof(TextVerificationDescriptor),
                typeof(ButtonTypeNewVerificationDescriptor),
                typeof(ButtonToggleTypeNewVerificationDescriptor),
                typeof(ButtonSelectedToggleStateIndexDescriptor),
                typeof(ToggleStateTextVerificationDescriptor)};
        }

        public override Type[] ControlActionTypes
        {
            get { return new Type[] { }; }
        }
    }

    /// <summary>
    /// One-click check that records the button's current auto-postback state as the expected value.
    /// </summary>
    public class AutoPostBackQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)
        private bool value;
        #endregion Fields 

        #region Properties (1)
        /// <summary>
        /// Gets the display message for this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return String.Format("RadButton auto postback is {0}.", (value) ? "enabled" : "disabled");
            }
        }
        #endregion Properties 

        #region Methods (3)
        /// <summary>
        /// Initialize the quick task with given element.
        /// </summary>
        /// <param name="currentElement">The selected element.</param>
        /// <returns>True if the selected element is valid.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Call the base class implementation.
            base.Initialize(currentElement);

            // The base Initialize runs first so that ControlElement is set before it is read.
            RadButton radButton = ControlElement.As<RadButton>();
            value = radButton.AutoPostBack;

            // Always accepts the element; it does not check whether the element really is a
            // RadButton.
            return true;
        }

        /// <summary>
        /// Gets the automation task for this quick task.
        /// </summary>
        /// <returns>The automation task.</returns>
        public override AutomationDescriptor GetTask()
        {
            return
              new AutoPostBackVerificationDescriptor(
                ControlElement,
                this.value);
        }

        #endregion Methods 


    }

    /// <summary>
    /// One-click check that captures the button's checked state when the task is initialized.
    /// </summary>
    public class ButtonCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1)

        private bool isChecked;

        #endregion Fields 

        #region Properties (1)

        protected override string DisplayMessage
        {
            get
            {
                return String.Format("RadButton {0} checked.", isChecked ? "is" : "is not");
            }
        }

        #endregion Properties 

        #region Methods (2)

        /// <summary>
        /// The descriptor receives the state captured in Initialize, not a fresh reading from the
        /// page.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new CheckedVerificationDescriptor(ControlElement, isChecked);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadButton sb = ControlElement.As<RadButton>();
            isChecked = sb.Checked;
            return true;
        }

        #endregion Methods 






    }
	/// <summary>
	/// One-click check that captures the button's enabled state at initialization and returns a
	/// matching enabled verification.
	/// </summary>
	public class ButtonEnabledQuickTask : RadControlIsOrIsNotQuickTask
	{
		private bool isEnabled;

		protected override string DisplayMessage
		{
			get
			{
				return String.Format("RadButton {0} enabled.", isEnabled ? "is" : "is not");
			}
		}

		/// <summary>
		/// Always returns true; ControlElement is only usable after the base Initialize call.
		/// </summary>
		public override bool Initialize(ITargetElement currentElement)
		{
			base.Initialize(currentElement);
			
			RadButton sb = ControlElement.As<RadButton>();
			isEnabled = sb.Enabled;
			return true;
		}

		public override AutomationDescriptor GetTask()
		{
            return new EnabledVerificationDescriptor(ControlElement, isEnabled);
		}



	}


}
