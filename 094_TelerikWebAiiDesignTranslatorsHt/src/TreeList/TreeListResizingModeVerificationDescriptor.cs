using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// RadTreeList resizing mode comparison descriptor
    /// </summary>
    [Serializable]
    [DataContractAttribute(Name = "TreeListResizingMode", 
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence ("TreeList Resize mode", 
        "ResizeMode {IsOrIsNot} {ResizingMode}")]
    public class TreeListResizingModeVerificationDescriptor :
        IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private ResizeModes mode;

        public TreeListResizingModeVerificationDescriptor(Element treeList, ResizeModes mode)
            : base(treeList)
        {
            // This constructor leaves IsOrIsNot at its default.
            this.mode = mode;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Initialize the TreeListResizingModeVerificationDescriptor class.
        /// </summary>
        public TreeListResizingModeVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }
        /// <summary>
        /// Gets or sets the resizing mode value.
        /// </summary>
        [Description("The resizing mode.")]
        [SentenceParam("mode?")]
        [DataMember]
        [Category("Behavior")]
        public ResizeModes ResizingMode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                OnPropertyChanged("ResizingMode");
            }
        }
        
        /// <summary>
        /// Gets a string that describes the verification statement.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                string resizeDescription = string.Empty;

                // Get the expected value according to the IsOrIsNot
                // property and its type.
                string isOrIsNot = (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";

                // If this verification descriptor is created during
                // a verification action step...
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    resizeDescription = string.Format("TreeList resizing mode");
                }
                else
                {
                    // For example, this produces "TreeList resizing mode is not Column.".
                    resizeDescription = string.Format("TreeList resizing mode {0} {1}.", isOrIsNot, ResizingMode.ToString());
                }

                return resizeDescription;
            }
        }
        
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadTreeList: resizing mode verification failed!");
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListResizeModeQuickTask() };
        }

        /// <summary>
        /// Extracts the data into the data store that will be used as the expected value
        /// when doing the verification.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(
           ArtOfTest.Common.IAutomationHost targetHost,
           DescriptorValueStore dataStore)
        {
            // Convert the base element to RadTreeList control in order to
            // interact with RadTreeList specific methods.
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();
            // The live mode is stored under the name of the expected mode. Verify reads it with
            // the same key, so ResizingMode must not change between the two calls.
            dataStore.Add(ResizingMode.ToString(), radTreeList.ResizeMode);
        }

        /// <summary>
        /// Perform the verification based on the extracted value and the expected
        /// value held by the "ResizingMode" member of this descriptor.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            // Get the expected value of this descriptor
            ResizeModes actualValue = this.ResizingMode;

            // The lookup key is built from the current ResizingMode, just as ExtractData built it.
            ResizeModes extractedValue = dataStore.GetValue<ResizeModes>(
                ResizingMode.ToString());

            // Both modes are compared by their enum names, as strings.
            return GenerateVerificationResult(extractedValue.ToString(), actualValue.ToString());
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            // The generated code compares RadTreeList.ResizeMode with the enum value stored in
            // this step.
            base.ToCode(typeof(RadTreeList), "ResizeMode", typeof(ResizeModes), ResizingMode);
        }
        #endregion


        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// This step supplies no extra editor choices.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "ResizingMode")
                {
                    RadTreeList radTreeList = ControlElement.As<RadTreeList>();
                    // IsOrIsNot becomes Is when the edited value equals the current ResizingMode,
                    // and Not otherwise. The live grid is not consulted here.
                    context.Params["IsOrIsNot"].Value = Equals(ResizingMode, param.Value) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                }
            }
        }


        public void OnSentenceLoad(Sentence context)
        {
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();
            // On load, the expected mode is overwritten with the live grid's current mode, which
            // replaces the saved value.
            ResizingMode = radTreeList.ResizeMode;
        }

        #endregion
    }
}
