using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadWizard control in a web page.
    /// </summary>
    public class RadWizard : HtmlContainerControl
    {
        #region Private Variables

        /// <summary>
        /// Built once per instance by InitializeWizardLocator.
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Cache for Steps. It is null until the first read, and AssignElement sets it back to
        /// null.
        /// </summary>
        private IList<RadWizardStep> stepsList;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a RadWizard object.
        /// </summary>
        public RadWizard()
        {
            InitializeWizardLocator();
        }

        /// <summary>
        /// Creates a RadWizard object with a Telerik.WebAii.ObjectModel.Element object
        /// </summary>
        /// <param name="element">The element.</param>
        public RadWizard(Element element)
            : base(element)
        {
            InitializeWizardLocator();
        }

        #endregion

        #region Override Public Properties

        /// <summary>
        /// Overrides the LocatorExpression to execute a custom search for RadWizard.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Overrides the default Client Side Locator
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }

        #endregion

        #region Override Public Methods

        /// <summary>
        /// Assigns element to the control. Validates element when the method is called.
        /// </summary>
        /// <param name="e">Control element</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Dropping the cache makes Steps search again under the newly assigned element instead
            // of returning steps from the old one.
            stepsList = null;
        }

        #endregion

        #region ControlAssert

        /// <summary>
        /// Returns a Telerik.WebAii.Controls.Html.RadControlAssert object that contains custom validation methods for the
        /// controls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region Private Methods

        private void InitializeWizardLocator()
        {
            this.expressionList = new HtmlFindExpression(String.Format("class=~RadWizard RadWizard"),
                                                                "TagName=div");
        }

        #endregion

        #region Public Properties



        /// <summary>
        /// Gets the list of steps inside the RadWizard
        /// </summary>
        public IList<RadWizardStep> Steps
        {
            get
            {
                // Filled on first access only. Steps added or removed later are not seen until
                // AssignElement runs again.
                if (this.stepsList == null)
                {
                    this.stepsList = new List<RadWizardStep>(this.Find.AllControls<RadWizardStep>());
                }

                return this.stepsList;
            }
        }


        /// <summary>
        /// Method used to search for steps according to a custom predicate.
        /// </summary>
        /// <param name="predicate">Predicate method to search</param>
        public IList<RadWizardStep> FindItems(Predicate<RadWizardStep> predicate)
        {
            // Not cached, so every call searches the DOM again.
            return new List<RadWizardStep>(this.Find.AllByCustom(predicate));
        }


        /// <summary>
        /// Gets the ProgressBar div
        /// </summary>
        public HtmlDiv ProgressBar
        {
            get
            {
                return this.Find.ByAttributes<HtmlDiv>("class=~rwzProgressBar");
            }
        }

        /// <summary>
        /// Gets a value indicating if the ProgressBar is visible
        /// </summary>
        public bool isProgressBarVisible
        {
            get
            {
                // Visible here only means an element with that class was found under the wizard.
                return this.ProgressBar != null;
            }
        }


        /// <summary>
        /// Gets the position of the ProgressBar. Will be find according to the ProgressBar/BreadCrumb css classes set at design time.
        /// </summary>
        public WizardBarPosition ProgressBarPosition
        {
            get
            {
                string cssClass = CssClass;
                WizardBarPosition result = WizardBarPosition.Top;

                // Top is returned when neither orientation class is present. Within each branch
                // the first matching class wins.
                if (cssClass.Contains("rwzHorizontal"))
                {
                    if (cssClass.Contains("rwzTopProgressBar"))
                        result = WizardBarPosition.Top;
                    else if (cssClass.Contains("rwzBottomProgressBar"))
                        result = WizardBarPosition.Bottom;
                    else if (cssClass.Contains("rwzBottomBreadCrumb"))
                        result = WizardBarPosition.Bottom;
                }
                else if (cssClass.Contains("rwzVertical"))
                {
                    if (cssClass.Contains("rwzLeftProgressBar"))
                        result = WizardBarPosition.Left;
                    else if (cssClass.Contains("rwzRightProgressBar"))
                        result = WizardBarPosition.Right;
                    else if (cssClass.Contains("rwzRightBreadCrumb"))
                        result = WizardBarPosition.Right;
                }

                return result;
            }
        }


        /// <summary>
        /// Gets the NavigationBar
        /// </summary>
        public HtmlUnorderedList NavigationBar
        {
            get
            {
                return this.Find.ByAttributes<HtmlUnorderedList>("class=~rwzBreadCrumb");
            }
        }

        /// <summary>
        /// Gets a value indicating if the navigation bar is visible
        /// </summary>
        public bool isNavigationBarVisible
        {
            get
            {
                return this.NavigationBar != null;
            }
        }


        /// <summary>
        /// Gets the position of the navigation bar. Will be find according to the NavigationBar/BreadCrumb css classes set at design time.
        /// </summary>
        public WizardBarPosition NavigationBarPosition
        {
            get
            {
                string cssClass = CssClass;
                WizardBarPosition result = WizardBarPosition.Top;

                if (cssClass.Contains("rwzHorizontal"))
                {
                    // In a horizontal layout the navigation bar sits opposite the progress bar:
                    // with rwzTopProgressBar the progress bar is Top and the navigation bar
                    // Bottom. With a bottom breadcrumb, both properties report Bottom.
                    if (cssClass.Contains("rwzTopProgressBar"))
                        result = WizardBarPosition.Bottom;
                    else if (cssClass.Contains("rwzBottomProgressBar"))
                        result = WizardBarPosition.Top;
                    else if (cssClass.Contains("rwzBottomBreadCrumb"))
                        result = WizardBarPosition.Bottom;
                }
                else if (cssClass.Contains("rwzVertical"))
                {
                    // The vertical branch mirrors the horizontal one: with rwzLeftProgressBar the
                    // progress bar is Left and the navigation bar Right.
                    if (cssClass.Contains("rwzLeftProgressBar"))
                        result = WizardBarPosition.Right;
                    else if (cssClass.Contains("rwzRightProgressBar"))
                        result = WizardBarPosition.Left;
                    else if (cssClass.Contains("rwzRightBreadCrumb"))
                        result = WizardBarPosition.Right;
                }

                return result;
            }
        }


        /// <summary>
        /// Gets the NavigationButtons
        /// </summary>
        public HtmlUnorderedList NavigationButtons
        {
            get
            {
                return this.Find.ByAttributes<HtmlUnorderedList>("class=~rwzNav");
            }
        }


        /// <summary>
        /// Gets a value indicating if the navigation buttons are visible
        /// </summary>
        public bool areNavigationButtonsVisible
        {
            get
            {
                return this.NavigationButtons != null;
            }
        }


        /// <summary>
        /// Gets the NextButton
        /// </summary>
        public HtmlButton NextButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlButton>("class=~rwzNext");
            }
        }

        /// <summary>
        /// Gets a value indicating if the NexButton is visible
        /// </summary>
        public bool isNextButtonVisible
        {
            get
            {
                // Reads the hidden state from the parent list item's class. NextButton must be
                // found, or the member access on a null reference throws.
                return !this.NextButton.Parent<HtmlListItem>().CssClass.Contains("rwzHidden");
            }
        }

        /// <summary>
        /// Goes to the next step by clicking NextButton
        /// </summary>
        public void GoToNextStep()
        {
            // Clicks through the client API only when the button is visible. Otherwise the call
            // does nothing and reports nothing.
            if (this.isNextButtonVisible)
            {
                CallMethod<int>("get_nextButtonElement().click()");
            }
        }

        /// <summary>
        /// Gets the PreviousButton
        /// </summary>
        public HtmlButton PreviousButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlButton>("class=~rwzPrevious");
            }
        }

        /// <summary>
        /// Gets a value indicating if the PreviousButton is visible
        /// </summary>
        public bool isPreviousButtonVisible
        {
            get
            {
                // Same rule as isNextButtonVisible: the button must exist or this throws.
                return !this.PreviousButton.Parent<HtmlListItem>().CssClass.Contains("rwzHidden");
            }
        }

        /// <summary>
        /// Goes to the previous step by clicking PreviousButton
        /// </summary>
        public void GoToPreviousStep()
        {
            if (this.isPreviousButtonVisible)
            {
                CallMethod<int>("get_previousButtonElement().click()");
            }
        }

        /// <summary>
        /// Gets the CancelButton
        /// </summary>
        public HtmlButton CancelButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlButton>("class=~rwzCancel");
            }
        }

        /// <summary>
        /// Gets a value indicating if the CancelButton is visible
        /// </summary>
        public bool isCancelButtonVisible
        {
            get
            {
                // Same rule as isNextButtonVisible: the button must exist or this throws.
                return !this.CancelButton.Parent<HtmlListItem>().CssClass.Contains("rwzHidden");
            }
        }

        /// <summary>
        /// Cancels the progress of the RadWizard by clicking CancelButton
        /// </summary>
        public void ClickCancel()
        {
            if (this.isCancelButtonVisible)
            {
                CallMethod<int>("get_cancelButtonElement().click()");
            }
        }


        /// <summary>
        /// Gets the FinishButton
        /// </summary>
        public HtmlButton FinishButton
        {
            get
            {
                return this.Find.ByAttributes<HtmlButton>("class=~rwzFinish");
            }
        }

        /// <summary>
        /// Gets a value indicating if the FinishButton is visible
        /// </summary>
        public bool isFinishButtonVisible
        {
            get
            {
                // Same rule as isNextButtonVisible: the button must exist or this throws.
                return !this.FinishButton.Parent<HtmlListItem>().CssClass.Contains("rwzHidden");
            }
        }

        /// <summary>
        /// Ends the progress of the RadWizard by clicking FinishButton
        /// </summary>
        public void ClickFinish()
        {
            if (this.isFinishButtonVisible)
            {
                CallMethod<int>("get_finishButtonElement().click()");
            }
        }


        /// <summary>
        /// Gets or sets the step that will be active.
        /// </summary>
        public RadWizardStep ActiveStep
        {
            get { return this.CallMethod<RadWizardStep>("get_activeWizardStep()"); }
            // The step is passed as its client-side object, reached through its ClientSideLocator.
            set { this.CallMethod<RadWizardStep>(string.Format("set_activeWizardStep({0})", value.ClientSideLocator)); }
        }


        /// <summary>
        /// Gets or sets the index of the step that will be active.
        /// </summary>
        public int ActiveIndex
        {
            get { return this.CallMethod<int>("get_activeIndex()"); }
            // The index is passed as a quoted string, so a value of 2 produces
            // set_activeIndex('2').
            set { this.CallMethod<int>(string.Format("set_activeIndex('{0}')", value)); }
        }


        /// <summary>
        /// Gets the index of the previous active step.
        /// </summary>
        public int PreviousActiveStepIndex
        {
            get { return this.CallMethod<int>("get_previousActiveStepIndex()"); }
        }


        /// <summary>
        /// Gets an array of the history.
        /// The item at index 0 will contain the index of the active step (i.e. the step the wizard is currently on). 
        /// The history array can be used to have a wizard (or wizard step) go back multiple steps.
        /// The history array is only used when returns are configured for a wizard or a wizard step, otherwise the array will be empty
        /// and going back steps will not work.
        /// </summary>
        public int[] History
        {
            get { return this.CallMethod<int[]>("get_history()"); }
        }


        /// <summary>
        /// Gets a value representing the progress percent of the Wizard (0... ProgressArea)
        /// </summary>
        public int ProgressPercent
        {
            get
            {
                return this.CallMethod<int>("get_progressPercent()");
            }
            set
            {
                // Passed as a quoted string, in the same way as ActiveIndex.
                this.CallMethod<int>(string.Format("set_progressPercent('{0}')", value));
            }
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a CSS class to the RadWizard.
        /// </summary>
        /// <param name="cssClass">The name of the CSS class to add.</param>
        public void AddCssClass(string cssClass)
        {
            // The class name is placed inside single quotes unescaped, so it must not contain a
            // single quote.
            base.CallMethod(string.Format("addCssClass('{0}')", cssClass));
        }


        /// <summary>
        /// Removes a CSS class from the RadWizard.
        /// </summary>
        /// <param name="cssClass">The name of the CSS class to remove.</param>
        public void RemoveCssClass(string cssClass)
        {
            base.CallMethod(string.Format("removeCssClass('{0}')", cssClass));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the render mode of the RadWizard
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Unlike RadWindow, this also maps code 4 to Mobile.
                    int result = CallMethod<int>("get_renderMode()");
                    RenderMode renderMode = RenderMode.Classic;

                    switch (result)
                    {
                        case 1:
                            return RenderMode.Classic;
                        case 2:
                            return RenderMode.Lightweight;
                        case 3:
                            return RenderMode.Native;
                        case 4:
                            return RenderMode.Mobile;
                        default: // RenderMode is not set, since set 1 as the default value 
                            return renderMode;
                    }
                }
                catch (Exception e)
                {
                    // Only an ExecuteCommandException is turned into Classic. Every other
                    // exception is rethrown.
                    if (e.GetType().Equals(typeof(ArtOfTest.WebAii.Exceptions.ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a RadWizard step control in a web page.
    /// </summary>
    public class RadWizardStep : HtmlContainerControl
    {
        #region Private Variables

        /// <summary>
        /// Built once per instance by InitializeWizardStepLocator.
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Set only when ValidateControl passes in AssignElement. Until then ClientSideLocator
        /// passes an empty id to $find.
        /// </summary>
        private string wizardID;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a RadWizardStep object.
        /// </summary>
        public RadWizardStep()
        {
            InitializeWizardStepLocator();
        }

        /// <summary>
        /// Creates a RadWizardStep object with a Telerik.WebAii.ObjectModel.Element object
        /// </summary>
        /// <param name="element">The element.</param>
        public RadWizardStep(Element element)
            : base(element)
        {
            InitializeWizardStepLocator();
        }

        #endregion

        #region Override Public Properties

        /// <summary>
        /// Overrides the LocatorExpression to execute a custom search for RadWizardStep.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// Overrides the default Client Side Locator
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // The step is reached through the parent wizard, using the element's sibling tag
                // index as the key. For wizard "W1" and index 2 this gives
                // $find('W1').get_wizardSteps().getWizardStep('2').
                return string.Format("$find('{0}').get_wizardSteps().getWizardStep('{1}')",
                    wizardID,
                    BaseElement.AbsoluteSiblingTagIndex
                );
            }
        }

        #endregion

        #region Override Public Methods

        /// <summary>
        /// Assigns element to the control. Validates element when the method is called.
        /// </summary>
        /// <param name="e">Control element</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Needs an enclosing RadWizard element, because the step's client locator is built
                // from that wizard's id.
                wizardID = Parent<RadWizard>().ID;
            }
        }

        #endregion

        #region Private Methods

        private void InitializeWizardStepLocator()
        {
            // A step div matches only under a content div, which in turn sits under a content
            // wrapper div. Step-like divs elsewhere on the page are not matched.
            var step = new HtmlFindExpression("class=~rwzStep", "TagName=div");
            var content = new HtmlFindExpression("class=~rwzContent", "TagName=div");
            var contentWrapper = new HtmlFindExpression("class=~rwzContentWrapper", "TagName=div");

            content.AddHierarchyConstraint(new HierarchyConstraint(contentWrapper, -1));
            step.AddHierarchyConstraint(new HierarchyConstraint(content, -1));

            expressionList = step;
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets or sets the title of the wizard step.
        /// </summary>
        public string Title
        {
            get { return CallMethod<string>("get_title()"); }
            set { CallMethod<string>(string.Format("set_title('{0}')", value)); }
        }


        /// <summary>
        /// Gets or sets the id of the wizard step.
        /// </summary>
        public string StepID
        {
            get { return CallMethod<string>("get_id()"); }
            set { CallMethod<string>(string.Format("set_id('{0}')", value)); }
        }


        /// <summary>
        /// Gets or sets the tool tip of the wizard step.
        /// </summary>
        public string Tooltip
        {
            get { return CallMethod<string>("get_toolTip()"); }
            set { CallMethod<string>(string.Format("set_toolTip('{0}')", value)); }
        }


        /// <summary>
        /// Gets or sets whether the wizard step is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            // The value is written as a script boolean literal, true or false.
            set { CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false")); }
        }


        /// <summary>
        /// Gets or sets a value indicating whether users are permitted to return to this step of the wizard by clicking
        /// the wizard's REturn or StartReturn buttons
        /// </summary>
        public bool AllowReturn
        {
            get { return CallMethod<bool>("get_allowReturn()"); }
            set { CallMethod<bool>(string.Format("set_allowReturn({0})", value ? "true" : "false")); }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the cancel button appears 
        /// </summary>
        public bool DisplayCancelButton
        {
            get { return CallMethod<bool>("get_displayCancelButton()"); }
            set { CallMethod<bool>(string.Format("set_displayCancelButton({0})", value ? "true" : "false")); }
        }


        /// <summary>
        /// Get or set the validationGroup
        /// </summary>
        public string ValidationGroup
        {
            get { return CallMethod<string>("get_validationGroup()"); }
            set { CallMethod<string>(string.Format("set_validationGroup('{0}')", value)); }
        }


        /// <summary>
        /// Get or set a value indicating if Validation for the next button is active
        /// </summary>
        public bool CausesValidation
        {
            get { return CallMethod<bool>("get_causesValidation()"); }
            set { CallMethod<bool>(string.Format("set_causesValidation({0})", value ? "true" : "false")); }
        }


        /// <summary>
        /// Gets or sets the url of the image that will be used as "normal"
        /// </summary>
        public string ImageUrl
        {
            get { return CallMethod<string>("get_imageUrl()"); }
            set { CallMethod<string>(string.Format("set_imageUrl('{0}')", value)); }
        }
        
        /// <summary>
        /// Gets or sets the url of the image that will be used as "active"
        /// </summary>
        public string ActiveImageUrl
        {
            get { return CallMethod<string>("get_activeImageUrl()"); }
            set { CallMethod<string>(string.Format("set_activeImageUrl('{0}')", value)); }
        }
        
        /// <summary>
        /// Gets or sets the url of the image that will be used as "disabled"
        /// </summary>
        public string DisabledImageUrl
        {
            get { return CallMethod<string>("get_disabledImageUrl()"); }
            set { CallMethod<string>(string.Format("set_disabledImageUrl('{0}')", value)); }
        }
        /// <summary>
        /// Gets or sets the url of the image that will be used as "hovered"
        /// </summary>
        public string HoveredImageUrl
        {
            get { return CallMethod<string>("get_hoveredImageUrl()"); }
            set { CallMethod<string>(string.Format("set_hoveredImageUrl('{0}')", value)); }
        }


        /// <summary>
        /// Gets the type of the wizard step.
        /// The result of this call will depend on the location of the step and the returns set in the wizard step.
        /// </summary>
        public WizardStepType StepType
        {
            get
            {
                int result = CallMethod<int>("get_stepType()");
                // Codes 0, 1, 2, 4 and 5 are mapped. Code 3 and any other value fall back to Auto.
                WizardStepType stepType = WizardStepType.Auto;

                switch (result)
                {
                    case 0:
                        return WizardStepType.Auto;
                    case 1:
                        return WizardStepType.Complete;
                    case 2:
                        return WizardStepType.Finish;
                    case 4:
                        return WizardStepType.Start;
                    case 5:
                        return WizardStepType.Step;
                    default:
                        return stepType;
                }
            }
        }


        /// <summary>
        /// Gets a value indicating whether the wizard step is active (i.e. the current step of the wizard)
        /// </summary>
        public bool isActive
        {
            get { return CallMethod<bool>("get_active()"); }
        }


        /// <summary>
        /// Selects (activates) the wizard step
        /// </summary>
        public void Select()
        {
            CallMethod(string.Format("activate()"));
        }


        /// <summary>
        /// Gets the index of the wizard step within a wizard.
        /// </summary>
        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }


        /// <summary>
        /// Gets the span element that displays text next to the image of the step in the progress area/bread crumb
        /// </summary>
        public HtmlSpan TextElement
        {
            get { return CallMethod<HtmlSpan>("get_textElement()"); }
        }
        

        /// <summary>
        /// Gets the list item of the step in the navigation bar
        /// </summary>
        public HtmlListItem NavigationBarButtonElement
        {
            get { return CallMethod<HtmlListItem>("get_navigationBarButtonElement()"); }
        }

        /// <summary>
        /// Gets a value indicating if the NavigationBarButton is visible
        /// </summary>
        public bool isNavigationBarButtonElementVisible
        {
            get
            {
                // Visible here only means the client call returned an element.
                return this.NavigationBarButtonElement != null;
            }
        }


        /// <summary>
        /// Gets the anchor in the navigation bar for the step
        /// </summary>
        public HtmlAnchor NavigationBarLinkElement
        {
            get { return CallMethod<HtmlAnchor>("get_navigationBarLinkElement()"); }
        }

        #endregion
    }
}
