using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Grid;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    # region RowSelectionVerificationDescriptor
    /// <summary>
    /// Test automation descriptor used for performing RadGrid selection verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AllowRowSelectionVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid Selection", "{SelectionType} row selection setting {IsOrIsNot} enabled")]
    public class RowSelectionVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Backing field for SelectionType. It picks which grid flag is read, described and emitted
        /// as code.
        /// </summary>
        SelectionType type;

        #endregion


        #region Constructors

        /// <summary>
        /// Create a RadGrid selection verification descriptor.
        /// </summary>
        /// <param name="grid">The Grid element.</param>
        /// <param name="type">The selection type.</param>
        /// <param name="enabled">The enabled state.</param>
        public RowSelectionVerificationDescriptor(Element grid, SelectionType type, bool enabled)
            : base(grid)
        {
            // The constructor sets the field directly, so no SelectionType change notification is
            // raised while the step is being built.
            this.type = type;
            // This maps the boolean onto the Is/IsNot choice. Verify compares the grid flag
            // against this value, so true means the setting must be on.
            this.IsOrIsNot = enabled == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // The step registers RadGrid as its target control type under ControlName. The
            // deserialization constructor repeats this, so steps loaded from storage target the
            // same type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        public RowSelectionVerificationDescriptor() : base()
        {
            // This must match the other constructor. Without it, a step loaded from storage would
            // not declare RadGrid as its target.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selection type.
        /// </summary>
        [Category("Behavior")]
        [Description("The selection type.")]
        [SentenceParam("type?")]
        [DataMember]
        public SelectionType SelectionType
        {
            get { return type; }
            // Raising the change with the exact property name lets the sentence editor pick up the
            // new value. OnParameterChanged checks the same "SelectionType" name.
            set { type = value; OnPropertyChanged("SelectionType"); }
        }


        # region Overridden Properties

        /// <summary>
        /// Gets the user friendly description of the verification.
        /// </summary>
        protected override string Description
        {
            get
            {

                string conditionDesc = String.Empty;
                // Only the non-assert wording uses this. Assert wording states the setting without
                // is/is not.
                string statement = this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not";

                // Extraction steps get a noun phrase, such as "row selection allowed state". Other
                // step types get a full statement, such as "row selection is not allowed.".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    switch (this.SelectionType)
                    {
                        case SelectionType.Single: conditionDesc = ("row selection allowed state"); break;
                        case SelectionType.Multiple: conditionDesc = ("multi-row selection allowed state"); break;
                        case SelectionType.DragToSelect: conditionDesc = ("drag-to-select rows option enabled state"); break;
                    }
                }
                else
                {
                    switch (this.SelectionType)
                    {
                        case SelectionType.Single: conditionDesc = string.Format("row selection {0} allowed.", statement); break;
                        case SelectionType.Multiple: conditionDesc = string.Format("multi-row selection {0} allowed.", statement); break;
                        case SelectionType.DragToSelect: conditionDesc = string.Format("drag-to-select rows option {0} enabled.", statement); break;
                    }
                    
                }



                // For a SelectionType value outside the three cases, this stays String.Empty.
                return conditionDesc;
            }
        }

        /// <summary>
        /// Gets the message to be displayed if the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                string condition = string.Empty;
                switch (this.SelectionType)
                {
                    case SelectionType.Single: condition = "single row selection allowed"; break;
                    case SelectionType.Multiple: condition = "multi-row selection allowed"; break;
                    case SelectionType.DragToSelect: condition = "drag-to-select rows option enabled"; break;
                }
                // Example: for Multiple this gives "RadGrid: multi-row selection allowed
                // verification failed!".
                return String.Format("RadGrid: {0} verification failed!", condition);
            }
        }

        # endregion

        # endregion

        # region Methods

        #region Overriden Methods

        /// <summary>
        /// Gets a list of quick tasks.  
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // These three quick tasks match the three SelectionType values handled below.
            return new IQuickTask[] { new AllowRowSelectionQuickTask(), new AllowMultiRowSelectionQuickTask(), new DragToSelectEnabledQuickTask() };
        }

        /// <summary>
        /// Extracts the actual data from the browser.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store to populate.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live element is read as a RadGrid, so the flag values come from the current
            // page.
            RadGrid grid = this.ControlElement.As<RadGrid>();
            switch (this.SelectionType)
            {
                // The enum name is used as the store key, for example "Single". Verify reads back
                // with SelectionType.ToString(), so both sides must keep using the same key.
                case SelectionType.Single: dataStore.Add(SelectionType.ToString(), grid.AllowRowSelection); break;
                case SelectionType.Multiple: dataStore.Add(SelectionType.ToString(), grid.AllowMultiRowSelection); break;
                case SelectionType.DragToSelect: dataStore.Add(SelectionType.ToString(), grid.EnableDragToSelectRows); break;
                // Other values store nothing.
                default: break;
            }

        }


        /// <summary>
        /// Verifies the data store items.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The value is read under the same enum-name key that ExtractData wrote. It is read as
            // Boolean because every stored value is a grid flag.
            bool actualValue = dataStore.GetValue<Boolean>(SelectionType.ToString());
            // Is means the flag must be true, and IsNot means it must be false.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Registers the code representation for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The names below must equal RadGrid property names, because generated code reads that
            // property from the grid.
            string property = string.Empty;

            switch (this.SelectionType)
            {
                case SelectionType.Single: property = "AllowRowSelection"; break;
                case SelectionType.Multiple: property = "AllowMultiRowSelection"; break;
                case SelectionType.DragToSelect: property = "EnableDragToSelectRows"; break;
            }

            // Example: DragToSelect emits code for RadGrid.EnableDragToSelectRows.
            ToCode(typeof(RadGrid), property);
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// This method collects all extended editor information from the AD and places it into the ValueStore.
        /// Before calling this method, the ValueStore is empty.
        /// </summary>
        /// <param name="valueStore">An empty store that will receive all editor information.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }


        /// <summary>
        /// This method allows AD to take action when a certain parameter has been changed.
        /// </summary>
        /// <param name="param">The changed parameter.</param>
        /// <param name="context">The Sentence context.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Without a live descriptor there is no grid to read, so the sentence is left
            // unchanged.
            if (context.HasLiveDescriptor)
            {
                RadGrid grid = ControlElement.As<RadGrid>();
                // Only a change to the selection type reloads the Is/IsNot value from the grid.
                if (param.Property.Name == "SelectionType")
                {
                    // The Is/IsNot parameter is set to the grid's current value, so a fresh
                    // sentence starts out passing against the live page.
                    switch ((SelectionType)param.Value)
                    {
                        case SelectionType.Single:  context.Params["IsOrIsNot"].Value = grid.AllowRowSelection == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; break;
                        case SelectionType.Multiple:  context.Params["IsOrIsNot"].Value = grid.AllowMultiRowSelection == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; break;
                        case SelectionType.DragToSelect: context.Params["IsOrIsNot"].Value = grid.EnableDragToSelectRows == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; break;
                    }
                }
            }
        }

        /// <summary>
        /// This method allows the AD to take action when a Sentence has been loaded.
        /// </summary>
        /// <param name="context">The current Sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Every loaded sentence starts with the SelectionType the descriptor holds.
            context.Params["SelectionType"].Value = this.SelectionType;
        }

        #endregion



        #endregion

    }
    # endregion

}
