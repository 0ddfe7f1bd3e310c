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
    /// <summary>
    /// Verifies that one of the grid's resizing flags is on or off. ResizingType selects the flag.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ResizingSettings", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid Resizing Settings", "{ResizingType} {IsOrIsNot} enabled")]
    public class ResizingSettingsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Backing field for ResizingType. It picks which grid flag is read, described and emitted
        /// as code.
        /// </summary>
        ResizingType type;

        #endregion



        #region Constructors

        /// <summary>
        /// Creates a Resizing Settings verification descriptor.
        /// </summary>
        /// <param name="grid">The Grid element.</param>
        /// <param name="type">The resizing type.</param>
        /// <param name="enabled">The enabled state.</param>
        public ResizingSettingsVerificationDescriptor(Element grid, ResizingType type, bool enabled)
            : base(grid)
        {
            // The constructor sets the field directly, so no ResizingType change notification is
            // raised during construction.
            this.type = type;
            // True maps to Is, and false maps to IsNot. Verify expects the grid flag to equal
            // this.
            this.IsOrIsNot = enabled == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // RadGrid is registered as the target control type under ControlName. The
            // parameterless constructor repeats this.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        public ResizingSettingsVerificationDescriptor()
            : base()
        {
            // Steps loaded from storage need the same RadGrid registration.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGrid));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the resizing type.
        /// </summary>
        [Category("Behavior")]
        [Description("The resizing type.")]
        [SentenceParam("setting?")]
        [DataMember]
        public ResizingType ResizingType
        {
            get { return type; }
            // The name "ResizingType" is also checked in OnParameterChanged and used as the
            // sentence parameter key.
            set { type = value; OnPropertyChanged("ResizingType"); }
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
                // Only the non-assert wording uses is/is not.
                string statement = this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not";

                // Extraction steps use a state noun phrase. Other steps use a statement, such as
                // "column resizing is allowed.".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    switch (this.ResizingType)
                    {
                        case ResizingType.AllowRowResize: conditionDesc = ("row resizing allowed state"); break;
                        case ResizingType.AllowColumnResize: conditionDesc = ("column resizing allowed state"); break;
                        case ResizingType.EnableRealTimeResize: conditionDesc = ("real-time resizing enabled state"); break;
                        case ResizingType.ResizeGridOnColumnResize: conditionDesc = ("resize grid on column resize enabled state"); break;
                        case ResizingType.ClipCellContentOnResize: conditionDesc = ("cell content clipping on resize enabled state"); break;
                     
                    }
                }
                else
                {
                    switch (this.ResizingType)
                    {
                        case ResizingType.AllowRowResize: conditionDesc = string.Format("row resizing {0} allowed.", statement); break;
                        case ResizingType.AllowColumnResize: conditionDesc = string.Format("column resizing {0} allowed.", statement); break;
                        case ResizingType.EnableRealTimeResize: conditionDesc = string.Format("real-time resizing {0} enabled.", statement); break;
                        case ResizingType.ResizeGridOnColumnResize: conditionDesc = string.Format("resize grid on column resize {0} enabled.", statement); break;
                        case ResizingType.ClipCellContentOnResize: conditionDesc = string.Format("cell content clipping on resize {0} enabled.", statement); break;
                    }
                    
                }



                // For an unhandled ResizingType, this stays String.Empty.
                return conditionDesc;
            }
        }

        /// <summary>
        /// Gets the message to be displayed if the verification fails.
        /// </summary>
        protected override string FailureMessage
        {
            get {
                string condition = string.Empty;
                switch (this.ResizingType)
                {
                    case ResizingType.AllowRowResize: condition = "row resizing"; break;
                    case ResizingType.AllowColumnResize: condition = "column resizing"; break;
                    case ResizingType.EnableRealTimeResize: condition = "real-time resizing"; break;
                    case ResizingType.ResizeGridOnColumnResize: condition = "resize grid on column resize"; break;
                    case ResizingType.ClipCellContentOnResize: condition = "cell content clipping on resize"; break;

                }
                // Example: for AllowRowResize this gives "RadGrid: row resizing verification
                // failed!".
                return String.Format("RadGrid: {0} verification failed!", condition); }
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
            // Quick tasks are offered only for row and column resizing. The other three types have
            // none.
            return new IQuickTask[]  { new AllowRowResizeQuickTask(), new AllowColumnResizeQuickTask() };
        }

        /// <summary>
        /// Extracts the actual data from the browser.
        /// </summary>
        /// <param name="targetHost">The target host.</param>
        /// <param name="dataStore">The data store to populate.</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The flag value is read from the live grid.
            RadGrid grid = this.ControlElement.As<RadGrid>();
            switch (this.ResizingType)
            {
                // The key is the enum name, for example "AllowRowResize". Verify reads the same
                // key.
                case ResizingType.AllowRowResize: dataStore.Add(ResizingType.ToString(), grid.AllowRowResize); break;
                case ResizingType.AllowColumnResize: dataStore.Add(ResizingType.ToString(), grid.AllowColumnResize); break;
                case ResizingType.EnableRealTimeResize: dataStore.Add(ResizingType.ToString(), grid.EnableRealTimeResize); break;
                case ResizingType.ResizeGridOnColumnResize: dataStore.Add(ResizingType.ToString(), grid.ResizeGridOnColumnResize); break;
                case ResizingType.ClipCellContentOnResize: dataStore.Add(ResizingType.ToString(), grid.ClipCellContentOnResize); break;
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
            // Is expects true, and IsNot expects false.
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;
            // This must use the enum-name key that ExtractData wrote.
            bool actualValue = dataStore.GetValue<Boolean>(ResizingType.ToString());

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        /// <summary>
        /// Registers the code representation for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Each name must be a real RadGrid property, because generated code reads it directly.
            string property = string.Empty;

            switch (this.ResizingType)
            {
                case ResizingType.AllowRowResize: property = "AllowRowResize"; break;
                case ResizingType.AllowColumnResize: property = "AllowColumnResize"; break;
                case ResizingType.EnableRealTimeResize: property = "EnableRealTimeResize"; break;
                case ResizingType.ResizeGridOnColumnResize: property = "ResizeGridOnColumnResize"; break;
                case ResizingType.ClipCellContentOnResize: property = "ClipCellContentOnResize"; break;
                
            }

            // Example: EnableRealTimeResize emits code for RadGrid.EnableRealTimeResize.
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
            // The grid is read only when a live descriptor exists and the resizing type was the
            // parameter that changed.
            if (context.HasLiveDescriptor && param.Property.Name == "ResizingType")
            {
                RadGrid grid = ControlElement.As<RadGrid>();
                // Unlike the other grid steps, this also assigns the descriptor's own IsOrIsNot,
                // not just the sentence parameter. Both then hold the grid's current value.
                switch ((ResizingType)param.Value)
                {
                    case ResizingType.AllowColumnResize: context.Params["IsOrIsNot"].Value = (IsOrIsNot = grid.AllowColumnResize == false ? SimpleBooleanLogic.IsNot : SimpleBooleanLogic.Is); break;
                    case ResizingType.AllowRowResize: context.Params["IsOrIsNot"].Value = (IsOrIsNot = grid.AllowRowResize == false ? SimpleBooleanLogic.IsNot : SimpleBooleanLogic.Is); break;
                    case ResizingType.ClipCellContentOnResize: context.Params["IsOrIsNot"].Value = (IsOrIsNot = grid.ClipCellContentOnResize == false ? SimpleBooleanLogic.IsNot : SimpleBooleanLogic.Is); break;
                    case ResizingType.EnableRealTimeResize: context.Params["IsOrIsNot"].Value = (IsOrIsNot = grid.EnableRealTimeResize == false ? SimpleBooleanLogic.IsNot : SimpleBooleanLogic.Is); break;
                    case ResizingType.ResizeGridOnColumnResize: context.Params["IsOrIsNot"].Value = (IsOrIsNot = grid.ResizeGridOnColumnResize == false ? SimpleBooleanLogic.IsNot : SimpleBooleanLogic.Is); break;
                }
 
            }
        }

        /// <summary>
        /// This method allows the AD to take action when a Sentence has been loaded.
        /// </summary>
        /// <param name="context">The current Sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // The sentence parameter is seeded from the descriptor's value, so a loaded step shows
            // the setting it was saved with.
            context.Params["ResizingType"].Value = ResizingType;
        }

        #endregion



        #endregion

    }
}
