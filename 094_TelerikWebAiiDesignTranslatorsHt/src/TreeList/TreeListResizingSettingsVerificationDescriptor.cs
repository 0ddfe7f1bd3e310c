using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verification descriptor designed to verify whether a RadTreeList resizing setting is enabled.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListResizingSettings"
        , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("TreeList Resizing Settings", "{ResizingType} {IsOrIsNot} enabled")]
    public class TreeListResizingSettingsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private ResizingType type;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListResizingSettingsVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="treeList">The RadTreeList control element.</param>
        /// <param name="type">The setting type.</param>
        /// <param name="enabled">Whether the setting should be enabled.</param>
        public TreeListResizingSettingsVerificationDescriptor(Element treeList, ResizingType type, bool enabled)
            : base(treeList)
        {
            this.type = type;
            // Stores the expected state as Is/IsNot; Verify turns it back into a bool.
            this.IsOrIsNot = enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListResizingSettingsVerificationDescriptor"/> class.
        /// </summary>
        public TreeListResizingSettingsVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Gets or sets the resizing type.
        /// </summary>
        /// <value>A ResizingType value.</value>
        [SentenceParam("setting?")]
        [Category("Behavior")]
        [Description("The resizing type.")]
        [DataMember]
        public ResizingType ResizingType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ResizingType");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Stays empty if ResizingType matches neither case, so the description is then
                // blank.
                string typeName = string.Empty;
                string operation = (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";

                // A content step names only the setting, because the expected state is shown
                // elsewhere; other steps include "is" or "is not".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    switch (ResizingType)
                    {
                        case ResizingType.AllowColumnResize:
                            typeName = "column resizing allowed state";
                            break;
                        case ResizingType.EnableRealTimeResize:
                            typeName = "real-time resizing enabled state";
                            break;
                    }
                }
                else
                {
                    switch (ResizingType)
                    {
                        case ResizingType.AllowColumnResize:
                            typeName = string.Format("column resizing {0} allowed.", operation);
                            break;
                        case ResizingType.EnableRealTimeResize:
                            typeName = string.Format("real-time resizing {0} enabled.", operation);
                            break;
                    }
                }

                return typeName;
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                string details = string.Empty;

                switch (ResizingType)
                {
                    case ResizingType.AllowColumnResize:
                        details = "column resizing";
                        break;
                    case ResizingType.EnableRealTimeResize:
                        details = "real-time resizing";
                        break;
                }

                // For example, AllowColumnResize gives "RadTreeList: column resizing verification
                // failed!".
                return string.Format("RadTreeList: {0} verification failed!", details);
            }
        }

        /// <summary>
        /// Gets the quick tasks associated with this element.
        /// </summary>
        /// <returns>An array of quick tasks to associate with this element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListResizeSettingsQuickTask() };
        }

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The host proxy.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();

            switch (ResizingType)
            {
                case ResizingType.AllowColumnResize:
                    // The key is the enum name, for example "AllowColumnResize", and Verify must
                    // read the same key.
                    dataStore.Add(ResizingType.ToString(), radTreeList.AllowColumnResize);
                    break;
                case ResizingType.EnableRealTimeResize:
                    dataStore.Add(ResizingType.ToString(), radTreeList.EnableRealTimeResize);
                    break;
            }
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns>The verification result.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            // Both types store a bool under their enum name, so one read covers either setting.
            bool actual = dataStore.GetValue<bool>(this.ResizingType.ToString());

            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Converts information on this element to code for use in tests.
        /// </summary>
        public override void ToCode()
        {
            string property = string.Empty;
            switch (this.ResizingType)
            {
                case ResizingType.AllowColumnResize:
                    property = "AllowColumnResize";
                    break;
                case ResizingType.EnableRealTimeResize:
                    property = "EnableRealTimeResize";
                    break;
            }

            // The property name must match the RadTreeList member read in ExtractData so that
            // generated code checks the same value.
            this.ToCode(typeof(RadTreeList), property);
        }

        #region IExtendedParamEditorInfo
        /// <summary>
        /// Gets the sentence param extended editor info.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called when a sentence parameter value changes.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="context">The context sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only a change of setting type resyncs the expected state; toggling IsOrIsNot by hand
            // is left alone.
            if (context.HasLiveDescriptor &&
                param.Property.Name == "ResizingType")
            {
                RadTreeList radTreeList = ControlElement.As<RadTreeList>();
                switch ((ResizingType)param.Value)
                {
                    case ResizingType.AllowColumnResize:
                        // Sets both the sentence parameter and the descriptor's own IsOrIsNot, so
                        // the editor and the saved step agree on the live state.
                        context.Params["IsOrIsNot"].Value = IsOrIsNot =
                            radTreeList.AllowColumnResize ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                    case ResizingType.EnableRealTimeResize:
                        context.Params["IsOrIsNot"].Value = IsOrIsNot =
                            radTreeList.EnableRealTimeResize ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        /// <summary>
        /// Called when the sentence is loaded at the current context.
        /// </summary>
        /// <param name="context">The context object.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Picks EnableRealTimeResize when it is on, otherwise AllowColumnResize; this reads
            // the live control and does not restore a saved ResizingType.
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();
            context.Params["ResizingType"].Value = radTreeList.EnableRealTimeResize ?
                Design.Translators.Html.TreeList.ResizingType.EnableRealTimeResize :
                Design.Translators.Html.TreeList.ResizingType.AllowColumnResize;
        }
        #endregion
    }
}
