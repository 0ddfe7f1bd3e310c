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
    # region ColumnsReorderVerificationDescriptor

    /// <summary>
    /// Test automation descriptor used for performing RadGrid columns reorder verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ColumnsReorderVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid Columns Reorder", "{ReorderType}{IsOrIsNot} enabled")]
    public class ColumnsReorderVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Backing field for ReorderType. It picks which grid flag is read, described and emitted
        /// as code.
        /// </summary>
        ColumnsReorderType type;

        #endregion
        #region Constructors

        /// <summary>
        /// Creates a Column Reorder verification descriptor.
        /// </summary>
        /// <param name="grid">The Grid element.</param>
        public ColumnsReorderVerificationDescriptor(Element grid, ColumnsReorderType type, bool enabled)
            : base(grid)
        {
            // The constructor sets the field directly, so no ReorderType change notification is
            // raised during construction.
            this.type = type;
            // True maps to Is, and false maps to IsNot. Verify expects the grid flag to equal
            // this.
            this.IsOrIsNot = enabled == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // RadGrid is registered as the target control type under ControlName. The
            // parameterless constructor must do the same.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        public ColumnsReorderVerificationDescriptor()
            : base()
        {
            // Steps loaded from storage come through here, so RadGrid registration is needed here
            // too.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the columns reorder type.
        /// </summary>
        [Category("Behavior")]
        [Description("The columns reorder type.")]
        [SentenceParam("reorder type?")]
        [DataMember]
        public ColumnsReorderType ReorderType
        {
            get { return type; }
            // The exact name "ReorderType" is also checked in OnParameterChanged and used as the
            // sentence parameter key.
            set { type = value; OnPropertyChanged("ReorderType"); }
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
                // Only non-assert wording includes is/is not.
                string statement = this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not";

                // Extraction steps describe the setting as a state. Other steps state the expected
                // value, such as "columns reorder is allowed.".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    switch (this.ReorderType)
                    {
                        case ColumnsReorderType.AllowColumnsReorder: conditionDesc = ("columns reorder allowed state"); break;
                        case ColumnsReorderType.ReorderColumnsOnClient: conditionDesc = ("reorder columns enabled on client state"); break;
                    }
                }
                else
                {
                    switch (this.ReorderType)
                    {
                        case ColumnsReorderType.AllowColumnsReorder: conditionDesc = string.Format("columns reorder {0} allowed.", statement); break;
                        case ColumnsReorderType.ReorderColumnsOnClient: conditionDesc = string.Format("reorder columns {0} enabled on the client.", statement); break;
                    }

                }



                // For an unhandled ReorderType, this stays String.Empty.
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
                switch (this.ReorderType)
                {
                    case ColumnsReorderType.AllowColumnsReorder: condition = "columns reorder"; break;
                    case ColumnsReorderType.ReorderColumnsOnClient: condition = "reorder columns on client"; break;
                }
                // Example: for ReorderColumnsOnClient this gives "RadGrid: reorder columns on
                // client verification failed!".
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
            // One quick task is offered per ColumnsReorderType value handled here.
            return new IQuickTask[] { new AllowColumnsReorderQuickTask(), new ReorderColumnsOnClientQuickTask() };
        }

        /// <summary>
        /// Extracts the actual data from the browser.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store to populate.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The current state is read from the live grid.
            RadGrid grid = this.ControlElement.As<RadGrid>();
            switch (this.ReorderType)
            {
                // The key is the enum name, for example "AllowColumnsReorder". Verify reads the
                // same key.
                case ColumnsReorderType.AllowColumnsReorder: dataStore.Add(ReorderType.ToString(), grid.AllowColumnsReorder); break;
                case ColumnsReorderType.ReorderColumnsOnClient: dataStore.Add(ReorderType.ToString(), grid.ReorderColumnsOnClient); break;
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

            // This must use the same enum-name key that ExtractData wrote.
            bool actualValue = dataStore.GetValue<Boolean>(ReorderType.ToString());
            // Is expects true, and IsNot expects false.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Registers the code representation for this descriptor.
        /// </summary>
        public override void ToCode()
        {

            // Each name must be a real RadGrid property, because generated code reads it directly.
            string property = string.Empty;

            switch (this.ReorderType)
            {
                case ColumnsReorderType.AllowColumnsReorder: property = "AllowColumnsReorder"; break;
                case ColumnsReorderType.ReorderColumnsOnClient: property = "ReorderColumnsOnClient"; break;
            }

            // Example: AllowColumnsReorder emits code for RadGrid.AllowColumnsReorder.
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
            // The grid is read only when a live descriptor exists and the reorder type was the
            // parameter that changed.
            if (context.HasLiveDescriptor && param.Property.Name == "ReorderType")
            {
                RadGrid grid = ControlElement.As<RadGrid>();
                
                // The Is/IsNot parameter is prefilled from the grid's current value for the newly
                // chosen setting.
                switch ((ColumnsReorderType)param.Value)
                {
                    case ColumnsReorderType.AllowColumnsReorder: context.Params["IsOrIsNot"].Value = grid.AllowColumnsReorder == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; break;
                    case ColumnsReorderType.ReorderColumnsOnClient: context.Params["IsOrIsNot"].Value = grid.ReorderColumnsOnClient == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot; break;
                }

            }
        }

        /// <summary>
        /// This method allows the AD to take action when a Sentence has been loaded.
        /// </summary>
        /// <param name="context">The current Sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // The sentence parameter is seeded from the descriptor's own value, so a loaded step
            // shows the type it was saved with.
            context.Params["ReorderType"].Value = ReorderType;
        }

        #endregion



        #endregion

    }
    # endregion

}
