/*
 * Provides the design-time pieces for checking a RadWindow on a page. Two verification descriptors
 * compare the window's Status or Title text. In each, ExtractData reads the live value into a
 * DescriptorValueStore under a fixed key, Verify later reads that key back and passes the actual
 * and expected strings to GenerateVerificationResult, and ToCode asks the base class to emit the
 * matching comparison. The quick task classes share one pattern: Initialize calls the base, casts
 * ControlElement to RadWindow and caches one property; DisplayMessage turns the cached value into
 * a short sentence; and GetTask wraps the element and that value in a new descriptor. Initialize
 * therefore has to run before the other two members give meaningful results.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    #region StatusVerificationDescriptor
    /// <summary>
    /// Defines the verification descriptor
    /// </summary>
    [Serializable()]
    [DataContract(Name = "WindowStatusVerification",
       Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadWindow")]
    public class StatusVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Status property and holds the expected text the user wants, not the text read
        /// from the page. The parameterless constructor leaves it null, so Description, Verify and
        /// ToCode must all tolerate a null expected value.
        /// </summary>
        private string expectedValue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public StatusVerificationDescriptor()
        {
        }

        /// <summary>
        /// Creates the verification descriptor with a RadWindow element.
        /// </summary>
        /// <param name="radWindow">The automation element that identifies your RadWindow.</param>
        /// <param name="expectedValue">The expected string value of the Window status.</param>
        public StatusVerificationDescriptor(Element radWindow, string expectedValue)
            : base(radWindow)
        {
            // Only this constructor registers RadWindow in TargetsCustomControlTypes. An instance
            // built with the parameterless constructor gets no entry here and starts with a null
            // expected value.
            this.expectedValue = expectedValue;
            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadWindow));
        }

        /// <summary>
        ///  Internal Property that stores the expected value for status.
        /// </summary>
        [Description("The status of the Window.")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "Status")]
        public string Status
        {
            get
            {
                // Returns the stored expected value unchanged, so it can be null. Description,
                // Verify and ToCode all read the expected value through this getter rather than
                // through the field.
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                // Raised after the field is written, so a handler that reads Status back already
                // sees the new value.
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step has no comparison to describe, so only the bare noun is
                // shown. Every other step type gets the full sentence with the Is/Is not choice
                // and the expected value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "status";
                }
                else
                {
                    // For example, IsOrIsNot set to Is and a Status of "Visible" gives "status is
                    // 'Visible'.", while IsNot with a null or empty Status gives "status is not
                    // 'empty'.", with the word empty placed inside the quotes.
                    return string.Format("status {0} '{1}'.",
                        ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"),
                        string.IsNullOrEmpty(Status) ? "empty" : Status);
                }
            }
        }

        /// <summary>
        /// Provides information about the verification if it failed
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Fixed text that contains neither the expected nor the actual value, so every
                // status mismatch reports the same message.
                return "RadWindow: status verification failed";
            }
        }

        /// <summary>
        /// Extracts the Window Status
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live Status from the page and stores it under "Status". Verify reads the
            // same key back, so the two string literals must stay identical or Verify finds
            // nothing to compare.
            dataStore.Add("Status", ControlElement.As<RadWindow>().Status);
        }

        /// <summary>
        /// Verifies the extracted results, this is what gets executed at runtime and produces the StepResult.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the value specified by the user.
            string expectedValue = Status;

            // Get the actuall value extracted during last playback.
            string actualValue = dataStore.GetValue<string>("Status");

            // Passes the actual value first and the expected value second. IsOrIsNot is not read
            // anywhere in this method.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// This returns a list of available QuickTasks for this Descriptor. QuickTasks are simply quick shortcuts
        /// to accomplish common tasks, Like programatically setting values on Descriptors.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Returns an empty array, never null, so callers can iterate without a null check.
            // This descriptor offers no quick tasks.
            return new IQuickTask[] { };
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // We will generate the following code:
            //
            // bool statusIs = radWindow.As<RadWindow>().Status == Status;
            ToCode(typeof(RadWindow), "Status", Status);
        }
    }
    #endregion

    #region TitleVerificationDescriptor
    /// <summary>
    /// Defines the verification descriptor
    /// </summary>
    [Serializable()]
    [DataContract(Name = "WindowTitleVerification",
       Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadWindow")]
    public class TitleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Backs the Title property with the expected title text. It is null when the parameterless
        /// constructor is used, and Description reports that case as 'empty'.
        /// </summary>
        private string expectedValue;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TitleVerificationDescriptor()
        {
        }

        /// <summary>
        /// Creates the verification descriptor with a RadWindow element.
        /// </summary>
        /// <param name="radWindow">The automation element that identifies your RadWindow.</param>
        /// <param name="expectedValue">The expected string value of the Window title.</param>
        public TitleVerificationDescriptor(Element radWindow, string expectedValue)
            : base(radWindow)
        {
            // As with the status descriptor, only this constructor adds the RadWindow entry to
            // TargetsCustomControlTypes.
            this.expectedValue = expectedValue;
            // Update the supported types, this is very important to make sure that the dialog can tell
            // Which control type to cast to when executing the code
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadWindow));
        }

        /// <summary>
        ///  Internal Property that stores the expected value for title.
        /// </summary>
        [Description("The title of the Window.")]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven()]
        [DataMember(Name = "Title")]
        public string Title
        {
            get
            {
                // Returns the expected title as stored, which may be null or empty.
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                // Notifies listeners only after the new value is in place, so they see the updated
                // title.
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// This will be used when describing the element in the dialog
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only the noun "title" because there is no expected value
                // to state.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "title";
                }
                else
                {
                    // For example, Is with a Title of "Orders" gives "title is 'Orders'.", and
                    // IsNot with an empty Title gives "title is not 'empty'.".
                    return string.Format("title {0} '{1}'.",
                        ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"),
                        string.IsNullOrEmpty(Title) ? "empty" : Title);
                }
            }
        }

        /// <summary>
        /// Provides information about the verification if it failed
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                // Constant message that includes neither title, so it is identical for every
                // failed title check.
                return "RadWindow: Title verification failed";
            }
        }

        /// <summary>
        /// Extracts the Window Title
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live Title under the key "Title", which must match the key Verify reads
            // below.
            dataStore.Add("Title", ControlElement.As<RadWindow>().Title);
        }

        /// <summary>
        /// Verifies the extracted results, this is what gets executed at runtime and produces the StepResult.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Get the value specified by the user.
            string expectedValue = Title;

            // Get the actuall value extracted during last playback.
            string actualValue = dataStore.GetValue<string>("Title");

            // The actual value comes from the last extraction and the expected value from the
            // Title property; they are passed in that order. IsOrIsNot is not consulted in this
            // method.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// This returns a list of available QuickTasks for this Descriptor. QuickTasks are simply quick shortcuts
        /// to accomplish common tasks, Like programatically setting values on Descriptors.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Empty array rather than null, so the title descriptor exposes no quick tasks.
            return new IQuickTask[] { };
        }

        /// <summary>
        /// Automatically called by the DesignHosts before generating automation code.
        /// This gives you a chance to register methods, constructors,... etc with the CodeDomProviderEx class
        /// that will be directly used to generate code.
        /// </summary>
        public override void ToCode()
        {
            // We will generate the following code:
            //
            // bool titleIs = radWindow.As<RadWindow>().Title == Title;
            ToCode(typeof(RadWindow), "Title", Title);
        }
    }
    #endregion

    /// <summary>
    /// A quicktask for verifying the Status property of the RadWindow.
    /// </summary>
    public class StatusStringCompareQuickTask : Common.RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Status captured by Initialize. It stays null until Initialize runs, in which case
        /// DisplayMessage reports it as empty.
        /// </summary>
        string status;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty are treated the same, so a window with blank status text and a
                // task whose status was never read both show the empty message.
                if (!String.IsNullOrEmpty(status))
                {
                    // For example, a status of "Loading" gives "status is 'Loading'.".
                    return String.Format("status is '{0}'.", status);
                }

                return "status is empty.";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the Status from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the status is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Runs before ControlElement is read below, so the base class has seen currentElement
            // first. Its return value is ignored, and this method always returns true.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the Status value.
            status = currentWindow.Status;

            // Return true which specifies that we extracted the expected status.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Builds a new descriptor from the element and the status cached by Initialize.
            // Calling this before Initialize passes a null status.
            return new StatusStringCompareVerificationDescriptor(ControlElement, status);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the Title property of the RadWindow.
    /// </summary>
    public class TitleStringCompareQuickTask : Common.RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Title captured by Initialize; it remains null until Initialize sets it.
        /// </summary>
        string title;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // A null or blank title falls through to the "title is empty." message.
                if (!String.IsNullOrEmpty(title))
                {
                    // For example, a title of "Settings" produces "title is 'Settings'.".
                    return String.Format("title is '{0}'.", title);
                }

                return "title is empty.";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the Title from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the title is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Must run before ControlElement is used below. The base result is discarded, so this
            // override reports success in every case.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the Title value.
            title = currentWindow.Title;

            // Return true which specifies that we extracted the expected title.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Wraps the current element and the cached title. The quick task's only contribution
            // is this prefilled value.
            return new TitleStringCompareVerificationDescriptor(ControlElement, title);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the IsClosed property of the RadWindow.
    /// </summary>
    public class IsClosedQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Cached IsClosed flag. It is false until Initialize sets it, so an uninitialized task
        /// describes the window as not closed.
        /// </summary>
        bool isClosed;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // A value of true gives "is closed." and false gives "is not closed.".
                return String.Format("{0} closed.", isClosed ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the IsClosed attribute from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the IsClosed attribute is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call comes first so ControlElement is ready for the cast. The method
            // returns true no matter what the flag turns out to be.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the IsClosed property.
            isClosed = currentWindow.IsClosed;

            // Return true which specifies that we extracted the expected IsClosed property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Pairs WindowState.Closed with the cached flag. All the state quick tasks build the
            // same descriptor type and differ only in the enum member and the flag they pass.
            return new WindowStateVerificationDescriptor(ControlElement, WindowState.Closed, isClosed);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the IsMaximized property of the RadWindow.
    /// </summary>
    public class IsMaximizedQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Cached IsMaximized flag; defaults to false before Initialize runs.
        /// </summary>
        bool isMaximized;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, a maximized window reads "is maximized.", and any other window
                // reads "is not maximized.".
                return String.Format("{0} maximized.", isMaximized ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the IsMaximized attribute from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the IsMaximized attribute is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Base initialization runs before ControlElement is cast; the result of the base call
            // is not checked.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the IsMaximized property.
            isMaximized = currentWindow.IsMaximized;

            // Return true which specifies that we extracted the expected IsMaximized property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Passes WindowState.Maximized together with the observed flag, so the descriptor is
            // prefilled with what the page showed at the time of Initialize.
            return new WindowStateVerificationDescriptor(ControlElement, WindowState.Maximized, isMaximized);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the IsMinimized property of the RadWindow.
    /// </summary>
    public class IsMinimizedQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Cached IsMinimized flag; false until Initialize reads it from the window.
        /// </summary>
        bool isMinimized;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // True yields "is minimized." and false yields "is not minimized.".
                return String.Format("{0} minimized.", isMinimized ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the IsMinimized attribute from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the IsMinimized attribute is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Same order as the other quick tasks: base initialization first, then the cast and
            // the property read. The method always returns true.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the IsMinimized property.
            isMinimized = currentWindow.IsMinimized;

            // Return true which specifies that we extracted the expected IsMinimized property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Uses WindowState.Minimized with the flag read during Initialize.
            return new WindowStateVerificationDescriptor(ControlElement, WindowState.Minimized, isMinimized);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the IsModal property of the RadWindow.
    /// </summary>
    public class IsModalQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Cached IsModal flag; false until Initialize has run.
        /// </summary>
        bool isModal;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, a modal window shows "is modal." and a non-modal one shows "is not
                // modal.".
                return String.Format("{0} modal.", isModal ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the IsModal attribute from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the IsModal attribute is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // ControlElement is read only after the base call, and the return value is fixed at
            // true.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the IsModal property.
            isModal = currentWindow.IsModal;

            // Return true which specifies that we extracted the expected IsModal property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Prefills a state descriptor with WindowState.Modal and the flag observed at
            // Initialize time.
            return new WindowStateVerificationDescriptor(ControlElement, WindowState.Modal, isModal);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the IsPinned property of the RadWindow.
    /// </summary>
    public class IsPinnedQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        #region Fields
        /// <summary>
        /// Cached IsPinned flag; false until Initialize sets it.
        /// </summary>
        bool isPinned;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // True gives "is pinned." and false gives "is not pinned.".
                return String.Format("{0} pinned.", isPinned ? "is" : "is not");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the IsPinned attribute from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the IsPinned attribute is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Base initialization first, then the cast and the read of IsPinned. The method always
            // reports success.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the IsPinned property.
            isPinned = currentWindow.IsPinned;

            // Return true which specifies that we extracted the expected IsPinned property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Pairs WindowState.Pinned with the observed flag in a new state descriptor.
            return new WindowStateVerificationDescriptor(ControlElement, WindowState.Pinned, isPinned);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the Left property of the RadWindow.
    /// </summary>
    public class LeftQuickTask : Common.RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Left offset as reported by RadWindow.Left; zero until Initialize runs.
        /// </summary>
        int left;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, an offset of 120 gives "left offset is '120'.". The number is
                // always shown, even when it is zero.
                return String.Format("left offset is '{0}'.", left.ToString());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the Left property from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the left property is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Must precede the read of ControlElement below. The base return value is dropped and
            // true is always returned.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the left property.
            left = currentWindow.Left;

            // Return true which specifies that we extracted the expected left property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // WindowOffsetType.Left tells the offset descriptor which coordinate to check;
            // TopQuickTask passes Top with its own cached value instead.
            return new WindowOffsetVerificationDescriptor(ControlElement, WindowOffsetType.Left, left);
        }
        #endregion
    }

    /// <summary>
    /// A quicktask for verifying the Top property of the RadWindow.
    /// </summary>
    public class TopQuickTask : Common.RadControlQuickTask
    {
        #region Fields
        /// <summary>
        /// Top offset as reported by RadWindow.Top; zero before Initialize.
        /// </summary>
        int top;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the quick task message to be displayed.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, a top offset of 45 gives "top offset is '45'.".
                return String.Format("top offset is '{0}'.", top.ToString());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Extracts the Top property from the window.
        /// </summary>
        /// <param name="currentElement">The RadWindow to verify.</param>
        /// <returns>True, if the top property is extracted.</returns>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Base initialization runs first so ControlElement can be cast; the method then always
            // returns true.
            base.Initialize(currentElement);

            // We convert it to a RadWindow, since we know that it is one
            RadWindow currentWindow = ControlElement.As<RadWindow>();

            // Extract the top property.
            top = currentWindow.Top;

            // Return true which specifies that we extracted the expected top property.
            return true;
        }

        /// <summary>
        /// Gets the pre-filled descriptor for this quick task.
        /// </summary>
        /// <returns>The pre-filled descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Same descriptor type as LeftQuickTask; only WindowOffsetType.Top and the cached top
            // value differ.
            return new WindowOffsetVerificationDescriptor(ControlElement, WindowOffsetType.Top, top);
        }
        #endregion
    }
}
