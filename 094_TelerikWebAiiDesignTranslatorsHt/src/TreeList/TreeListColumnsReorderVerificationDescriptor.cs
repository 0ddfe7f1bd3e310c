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
    /// RadTreeList columns reorder comparison descriptor
    /// </summary>
    [Serializable]
    [DataContractAttribute(Name = "TreeListColumnsReorderVerification",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence ("TreeList Columns Reorder", 
        "{ReorderType}{IsOrIsNot} enabled")]
    public class TreeListColumnsReorderVerificationDescriptor :
        IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// The columns reorder type.
        /// </summary>
        private ColumnsReorderType type;

        /// <summary>
        /// Initialize the TreeListColumnsReorderVerificationDescriptor class.
        /// </summary>
        public TreeListColumnsReorderVerificationDescriptor(Element treeList, 
            ColumnsReorderType type, bool enabled)
            : base(treeList)
        {
            // The reorder type selects which grid flag is read, described and verified.
            this.type = type;
            // True records "is enabled" and false records "is not enabled".
            IsOrIsNot = enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Initialize the TreeListColumnsReorderVerificationDescriptor class.
        /// </summary>
        public TreeListColumnsReorderVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Gets or sets the columns reorder type.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("reorder type?")]
        [DataMember]
        [Description("The columns reorder type.")]
        public ColumnsReorderType ReorderType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ReorderType");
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
                // The message returned.
                string message = string.Empty;

                // Get the expected value according to the IsOrIsNot
                // property and its type.
                string isOrIsNot = (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";


                // If this verification descriptor is created during
                // a verification action step...
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    // An unlisted reorder type leaves the description empty.
                    switch (ReorderType)
                    {
                        case ColumnsReorderType.AllowColumnsReorder:
                            message = "columns reorder allowed state";
                            break;
                        case ColumnsReorderType.ReorderColumnsOnClient:
                            message = "reorder columns enabled on client state";
                            break;
                    }
                }
                else
                {
                    switch (ReorderType)
                    {
                        case ColumnsReorderType.AllowColumnsReorder:
                            // For example, this produces "columns reorder is not allowed.".
                            message = string.Format("columns reorder {0} allowed.", isOrIsNot);
                            break;
                        case ColumnsReorderType.ReorderColumnsOnClient:
                            message = string.Format("reorder columns {0} enabled on the client.", isOrIsNot);
                            break;
                    }
                }

                return message;
            }
        }
        
        /// <summary>
        /// Specifies the failure message string (this is used if the descriptor 
        /// verification fails). 
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {

                // Specify the property name that could be used in the message.
                string propertyName = string.Empty;


                // An unlisted reorder type leaves the name empty, giving "RadTreeList:
                // verification failed!".
                switch (ReorderType)
                {
                    case ColumnsReorderType.AllowColumnsReorder:
                        propertyName = "columns reorder";
                        break;
                    case ColumnsReorderType.ReorderColumnsOnClient:
                        propertyName = "reorder columns on client";
                        break;
                }
                    
                return string.Format("RadTreeList: {0} verification failed!", propertyName);
            }
        }

        #region Methods

        public override 
        ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListColumnsReorderQuickTask() };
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
            RadTreeList radGrid = ControlElement.As<RadTreeList>();


            // The value is stored under the enum name of the reorder type. Verify looks it up with
            // the same key, so ReorderType must not change between extraction and verification. An
            // unlisted type stores nothing.
            switch (ReorderType)
            {
                case ColumnsReorderType.AllowColumnsReorder:
                    dataStore.Add(ReorderType.ToString(), radGrid.AllowColumnsReorder);
                    break;
                case ColumnsReorderType.ReorderColumnsOnClient:
                    dataStore.Add(ReorderType.ToString(), radGrid.ReorderColumnsOnClient);
                    break;
            }
        }

        /// <summary>
        /// Perform the verification based on the extracted value and the expected
        /// value given by the "IsOrIsNot" member of this descriptor.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            // Get the value that was previously extracted
            bool extractedValue = dataStore.GetValue<bool>(ReorderType.ToString());

            //Get the actual value of the IsOrIsNot property of this descriptor
            bool actualValue = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(extractedValue, actualValue);
        }

        /// <summary>
        /// Specify the C# code that will perform the verification during cook-time
        /// </summary>
        public override void ToCode()
        {
            string propertyName = string.Empty;

            // The property name must match a RadTreeList member, because the generated code reads
            // that member directly.
            switch (ReorderType)
            {
                case ColumnsReorderType.AllowColumnsReorder:
                    propertyName = "AllowColumnsReorder";
                    break;
                case ColumnsReorderType.ReorderColumnsOnClient:
                    propertyName = "ReorderColumnsOnClient";
                    break;
            }

            ToCode(typeof(RadTreeList), propertyName);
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
                if (param.Property.Name == "ReorderType")
                {
                    RadTreeList radGrid = ControlElement.As<RadTreeList>();

                    // When the reorder type is changed in the editor, IsOrIsNot is preset to the
                    // live grid's current value for that flag.
                    switch ((ColumnsReorderType)param.Value)
                    {
                        case ColumnsReorderType.AllowColumnsReorder:
                            context.Params["IsOrIsNot"].Value = radGrid.AllowColumnsReorder ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                        case ColumnsReorderType.ReorderColumnsOnClient:
                            context.Params["IsOrIsNot"].Value = radGrid.ReorderColumnsOnClient ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                            break;
                    }

                }
            }
        }


        public void OnSentenceLoad(Sentence context)
        {
            // Only the reorder type is restored on load, and IsOrIsNot keeps its saved value.
            context.Params["ReorderType"].Value = ReorderType;
        }

        #endregion
    }
}
