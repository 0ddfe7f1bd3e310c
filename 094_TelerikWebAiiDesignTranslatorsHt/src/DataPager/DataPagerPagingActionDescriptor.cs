/*
 * Records and replays one click on a RadDataPager paging control, and emits equivalent code for
 * it. A recorded step is identified by two values that work together: the PagerActionType and the
 * CSS class of the clicked button. PageNumber carries the target of a numbered-page click, and
 * NumericValue carries the text-box value for display only. Description, Execute and ToCode each
 * route on these values in a different order, so an empty class, a null class and a specific class
 * can lead to different branches for the same action type. Changing ActionType through its setter
 * keeps the editable properties and the CSS class in step with the new type.
 */
namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using System;
    using System.ComponentModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using System.Runtime.Serialization;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Represent a paging action in a RadDataPager
    /// </summary>
    [Serializable]
    [DataContract(Name = "DataPagerPagingActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadDataPager")]
    public class DataPagerPagingActionDescriptor : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Holds the class of the clicked button. string.Empty and null behave differently: only an
        /// exact empty string selects the type-only paths in Description and Execute.
        /// </summary>
        private string cssClass;
        /// <summary>
        /// Target page for NumberPart steps, passed to LoadPage both at execution and in generated
        /// code.
        /// </summary>
        private int pageNumber;
        /// <summary>
        /// Text-box value kept only for the description text; it is never sent to the pager.
        /// </summary>
        private string numericValue;
        private PagerActionType actionType;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates a new instance of DataPagerPagingActionDescriptor
        /// </summary>
        /// <param name="dataPager">The RadDataPager element</param>
        /// <param name="actionType">The PagerActionType</param>
        /// <param name="cssClass">The CSS class of the paging button</param>
        public DataPagerPagingActionDescriptor(Element dataPager, PagerActionType actionType, string cssClass)
            : base(dataPager)
        {
            // Read-only flags are not refreshed by this constructor, unlike the page-number one;
            // they are set when ActionType is assigned through its setter.
            this.actionType = actionType;
            this.cssClass = cssClass;

            // Registers RadDataPager under this step's control name. The three element-taking
            // constructors do this; the parameterless one does not.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadDataPager));
        }

        /// <summary>
        /// Creates a new instance of DataPagerPagingActionDescriptor
        /// </summary>
        /// <param name="dataPager">The RadDataPager element</param>
        /// <param name="actionType">The PagerActionType</param>
        /// <param name="numericValue">The value of the text box</param>
        /// <param name="cssClass">The CSS class of the paging button</param>
        public DataPagerPagingActionDescriptor(Element dataPager, PagerActionType actionType, string numericValue, string cssClass)
            : base(dataPager)
        {
            this.actionType = actionType;
            this.cssClass = cssClass;
            // Used for Go-button recordings, where the translator captures the text-box value so
            // Description can show it.
            this.numericValue = numericValue;

            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadDataPager));
        }

        /// <summary>
        /// Initializes a new instance of DataPagerPagingActionDescriptor
        /// </summary>
        /// <param name="dataPager">The RadDataPager element.</param>
        /// <param name="actionType">The PagerActionType.</param>
        /// <param name="pageNumber">The number of the page to go.</param>
        public DataPagerPagingActionDescriptor(Element dataPager, PagerActionType actionType, int pageNumber)
            : base(dataPager)
        {
            // CssClass is left null here, so Description and Execute skip their empty-class
            // branches and route a NumberPart step straight to its page number.
            this.pageNumber = pageNumber;
            this.actionType = actionType;

            // Makes PageNumber editable only for NumberPart and NumericValue only for
            // NextPreviousGo; every other type locks both.
            this.SetReadOnlyProperties();

            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadDataPager));
        }

        /// <summary>
        /// Creates a new instance of DataPagerPagingActionDescriptor
        /// </summary>
        public DataPagerPagingActionDescriptor()
        {
            // Gives a new step the CSS class that matches the default ActionType; if that type has
            // no matching button class, CssClass stays null.
            this.SetCssClassDependingOnActionType();
        }

        #endregion

        #region Props

        /// <summary>
        /// Gets or sets the paging action type.
        /// </summary>
        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The paging action type.")]
        [Category("Behavior")]
        [DataMember]
        public PagerActionType ActionType
        {
            get { return this.actionType; }
            set
            {
                this.actionType = value;
                // Order matters here. The read-only flags are refreshed first, then the ActionType
                // change is announced, then CssClass is rewritten through its own setter, which
                // raises a second notification. Choosing NumberPart, NextPages or PreviousPages
                // leaves the previous CssClass in place.
                this.SetReadOnlyProperties();
                this.OnPropertyChanged("ActionType");
                this.SetCssClassDependingOnActionType();
            }
        }

        /// <summary>
        /// Gets or sets the number of the page to go.
        /// </summary>
        [Description("The page number.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember]
        public int PageNumber
        {
            get { return this.pageNumber; }
            set
            {
                this.pageNumber = value;
                this.OnPropertyChanged("PageNumber");
            }
        }

        /// <summary>
        /// Gets or sets the value of the numeric text box. Used only for description. Does not affect the actual value of the numeric text box.
        /// </summary>
        [DataDriven]
        [Description("The value of the numeric textbox. Used only for description. Does not affect the actual value of the numeric textbox.")]
        [Category("Behavior")]
        [DataMember]
        public string NumericValue
        {
            get { return this.numericValue; }
            set
            {
                this.numericValue = value;
                this.OnPropertyChanged("NumericValue");
            }
        }

        /// <summary>
        /// Gets or sets the css class of the clicked button
        /// </summary>
        [Category("Behavior")]
        [Description("The CSS class of the clicked button.")]
        [ReadOnly(true)]
        [DataMember]
        public string CssClass
        {
            get { return this.cssClass; }
            set
            {
                this.cssClass = value;
                this.OnPropertyChanged("CssClass");
            }
        }

        /// <summary>
        /// The action description
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only an exact empty string takes this path; a null class, as left by the
                // page-number constructor, falls through to the checks below. NumberPart,
                // NextPages and PreviousPages have no case here, so they fall through as well.
                if (cssClass == string.Empty)
                {
                    switch (this.ActionType)
                    {
                        case PagerActionType.First:
                            return "paging to first page.";
                        case PagerActionType.Last:
                            return "paging to last page.";
                        case PagerActionType.Next:
                            return "paging to next page.";
                        case PagerActionType.Prev:
                            return "paging to previous page.";
                        case PagerActionType.NextPreviousGo:
                            return string.Format("paging to page number '{0}'", this.NumericValue);
                    }
                }

                // These three types are described by type alone, whatever the class holds; for
                // example, NumberPart with PageNumber 5 reads "paging to page number '5'".
                if (this.actionType == PagerActionType.NumberPart)
                {
                    return string.Format("paging to page number '{0}'", this.pageNumber);
                }

                if (this.actionType == PagerActionType.NextPages)
                {
                    return string.Format("paging to next pages.");
                }

                if (this.actionType == PagerActionType.PreviousPages)
                {
                    return string.Format("paging to previous pages.");
                }

                // Reached by NextPreviousGo and the four single-step types when a class is set.
                // For example, a recorded click with ActionType NextPreviousGo and class
                // rdpPageNext reads "paging to next page."
                switch (this.cssClass)
                {
                    case "rdpPageFirst":
                        return "paging to first page.";
                    case "rdpPageLast":
                        return "paging to last page.";
                    case "rdpPageNext":
                        return "paging to next page.";
                    case "rdpPagePrev":
                        return "paging to previous page.";
                    case "rdpPagerButton":
                        return string.Format("paging to page number '{0}'", this.NumericValue);
                }

                // A null or unrecognised class with one of the button types ends here.
                return "Unknown paging action";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the action against the specified browser
        /// </summary>
        /// <param name="browser">The browser to execute against</param>
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadDataPager dataPager = this.ControlElement.As<RadDataPager>();

            // An empty class means the step is driven by its action type alone. NumberPart,
            // NextPages and PreviousPages do nothing on this path: the switch has no case for them
            // and the method returns.
            if (this.CssClass == string.Empty)
            {
                switch (this.ActionType)
                {
                    case PagerActionType.First:
                        dataPager.FirstPage();
                        break;
                    case PagerActionType.Last:
                        dataPager.LastPage();
                        break;
                    case PagerActionType.Next:
                        dataPager.NextPage();
                        break;
                    case PagerActionType.Prev:
                        dataPager.PreviousPage();
                        break;
                    case PagerActionType.NextPreviousGo:
                        dataPager.Page();
                        break;
                }

                return;
            }

            // Clicks on classed pager buttons are recorded as NextPreviousGo, so for them the
            // class picks the pager method; an unrecognised class runs nothing.
            if (this.actionType == PagerActionType.NextPreviousGo)
            {
                switch (this.cssClass)
                {
                    case "rdpPageFirst":
                        dataPager.FirstPage();
                        break;
                    case "rdpPageLast":
                        dataPager.LastPage();
                        break;
                    case "rdpPageNext":
                        dataPager.NextPage();
                        break;
                    case "rdpPagePrev":
                        dataPager.PreviousPage();
                        break;
                    case "rdpPagerButton":
                        dataPager.Page();
                        break;
                }
            }
            else
            {
                // Every other type, including steps with a null class, is dispatched by type;
                // NumberPart loads the stored PageNumber.
                switch (this.ActionType)
                {
                    case PagerActionType.NumberPart:
                        dataPager.LoadPage(this.PageNumber);
                        break;
                    case PagerActionType.NextPages:
                        dataPager.NextPages();
                        break;
                    case PagerActionType.PreviousPages:
                        dataPager.PreviousPages();
                        break;
                    case PagerActionType.Next:
                        dataPager.NextPage();
                        break;
                    case PagerActionType.Prev:
                        dataPager.PreviousPage();
                        break;
                    case PagerActionType.First:
                        dataPager.FirstPage();
                        break;
                    case PagerActionType.Last:
                        dataPager.LastPage();
                        break;
                }
            }
        }

        /// <summary>
        /// Converts the action to WebAii code
        /// </summary>
        public override void ToCode()
        {
            // The base call always runs first, before any pager call is emitted.
            base.ToCode();
            // For NextPreviousGo, emits the pager method that matches the stored class, following
            // the same mapping Execute uses for recorded button clicks.
            if (this.actionType == PagerActionType.NextPreviousGo)
            {
                switch (this.cssClass)
                {
                    case "rdpPageFirst":
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "FirstPage");
                        break;
                    case "rdpPageLast":
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "LastPage");
                        break;
                    case "rdpPageNext":
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "NextPage");
                        break;
                    case "rdpPagePrev":
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "PreviousPage");
                        break;
                    case "rdpPagerButton":
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "Page");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (this.ActionType)
                {
                    case PagerActionType.First:
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "FirstPage");
                        break;
                    case PagerActionType.Last:
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "LastPage");
                        break;
                    case PagerActionType.Next:
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "NextPage");
                        break;
                    case PagerActionType.Prev:
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "PreviousPage");
                        break;
                    case PagerActionType.NextPreviousGo:
                        this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "Page");
                        break;
                    default:
                        break;
                }
            }

            // Checked after the switches, whose default cases skip NumberPart; emits LoadPage with
            // the stored page number and stops.
            if (this.ActionType == PagerActionType.NumberPart)
            {
                this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, "LoadPage", this.PageNumber);
                return;
            }

            if (this.ActionType == PagerActionType.NextPages || this.ActionType == PagerActionType.PreviousPages)
            {
                // The enum name is used as the method name, so NextPages and PreviousPages must
                // keep matching the RadDataPager methods that Execute calls.
                this.InvokeMethod(this.ControlName, typeof(RadDataPager), true, this.actionType.ToString());
            }
        }

        /// <summary>
        /// Sets the read only properties.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            // Keys are the property names, so renaming PageNumber or NumericValue requires the
            // same change here.
            if (this.ActionType == PagerActionType.NumberPart)
                this.DynamicReadOnlyProperties["PageNumber"] = false;
            else
                this.DynamicReadOnlyProperties["PageNumber"] = true;

            if (this.ActionType == PagerActionType.NextPreviousGo)
                this.DynamicReadOnlyProperties["NumericValue"] = false;
            else
                this.DynamicReadOnlyProperties["NumericValue"] = true;
        }

        /// <summary>
        /// Sets the css class of the clicked button depending on the action type.
        /// </summary>
        private void SetCssClassDependingOnActionType()
        {
            // Assigns through the CssClass setter so each change is announced. NumberPart,
            // NextPages and PreviousPages have no button class, so they leave CssClass unchanged.
            switch (this.ActionType)
            {
                case PagerActionType.First:
                    this.CssClass = "rdpPageFirst";
                    break;
                case PagerActionType.Last:
                    this.CssClass = "rdpPageLast";
                    break;
                case PagerActionType.Next:
                    this.CssClass = "rdpPageNext";
                    break;
                case PagerActionType.Prev:
                    this.CssClass = "rdpPagePrev";
                    break;
                case PagerActionType.NextPreviousGo:
                    this.CssClass = "rdpPagerButton";
                    break;
            }
        }

        #endregion
    }
}
