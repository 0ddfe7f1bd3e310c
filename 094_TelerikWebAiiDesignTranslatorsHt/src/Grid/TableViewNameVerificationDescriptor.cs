using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
   /// <summary>
   /// This verification descriptor holds information about the GridTableView name.
   /// </summary>
   [Serializable]
   [DataContract(
      Name = "GridTableViewNameVerification", 
      Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
   public class TableViewNameVerificationDescriptor : StringComparerVerificationDescriptor
   {
      #region Fields (1)

         /// <summary>
         /// Table view name captured at recording time, or set later through the Name property by
         /// the editor or by data binding.
         /// </summary>
         string name;

      #endregion Fields (1)

      #region Constructors (2)

         /// <summary>
         /// The constructor used when code editing
         /// or recording.
         /// </summary>
         public TableViewNameVerificationDescriptor(Element gridTable, string name) : base("RadGridTable", gridTable)
         {
            // Only this constructor seeds the name. The framework constructor leaves it null until
            // deserialization or the property setter fills it.
            this.name = name;

            // Both constructors register the same control name to GridTableView mapping, so a
            // descriptor that is recorded and one that is rebuilt resolve the target the same way.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
         }
         /// <summary>
         /// The constructor used by the framework.
         /// </summary>
         public TableViewNameVerificationDescriptor() : base("RadGridTable")
         {
            // This mirrors the registration in the recording constructor. Without it, a descriptor
            // restored from a saved test would not map its control name to GridTableView.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
         }

      #endregion Constructors (2)
      
      #region Properties (2)

         /// <summary>
         /// These attributes expose the value in the property grid, mark it as the extracted value
         /// in the step sentence, allow data binding, and serialize it under the contract name
         /// "Name".
         /// </summary>
         [Category("Behavior")]
         [Description("The GridTableView name.")]
         [SentenceParam("", IsExtractedValue = true)]
         [DataDriven]
         [DataMember(Name = "Name")]
         public string Name
         {
            get { return name; }
            set
            {
               name = value;

               // The change notification lets the step sentence and the editor pick up a new
               // expected name.
               OnPropertyChanged("Name");
            }
         }

      
         /// <summary>
         /// This is the generic text you see in the UI 
         /// editing experience.
         /// </summary>
         protected override string Description
         {
            get 
            {
               // An extraction step shows only the short label. The full sentence with the
               // compare type and value is used once the step exists.
               if (StepType == AutomationDescriptorType.Extraction)
               {
                  return "name";
               }

               // For example, with an equality compare and a name of "Orders", this gives "name
               // '<CompareType>' 'Orders'." using the compare type's string form.
               return string.Format("name '{0}' '{1}'.", CompareType, Name);
            }
         }

         /// <summary>
         /// This is the message displayed in the results dialog when 
         /// the descriptor fails to verify.
         /// </summary>
         protected override string FailureMessage
         {
            get { return string.Format("RadGridTable: name verification failed", Name); }
         }

      #endregion Properties (2)

      #region Methods (4)

         // Public Methods (4) 

            /// <summary>
            /// This method is used by the framework to extract data from the current
            /// control element and store it in a data store. We need to store this
            /// data in a data store since the recording engine will be halted when 
            /// the user is editing the verification step from the results dialog.
            /// </summary>
            /// <remarks>
            /// If Recording only occurs on one control instance, then it is not 
            /// necessary to implmenet this method. If more than one control will be
            /// recorded, its important that this method is implmeneted in order to 
            /// obtain data from each control.
            /// </remarks>
            public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
            {
               // Store the name in the datastore. This will be the value
               // for the Name property of this descriptor
               dataStore.Add("Name", ControlElement.As<GridTableView>().Name);
            }
            /// <summary>
            /// This method is used by the framework to check if this verification
            /// step has succeeded to identify its status during playback.
            /// </summary>
            public override VerificationResult Verify(DescriptorValueStore dataStore)
            {
               // Here we retrieved the name from the datastore that was stored in extracted data
               string current = dataStore.GetValue<string>("Name"); // Comes from the datastore
               // The expected value goes through BindData, so a data-driven test can replace the
               // recorded name with a value from the bound data row.
               string expected = this.BindData<string>("Name"); // Comes from the UI editing experience

               // Use this method to compare values and return a verification result
               return GenerateVerificationResult(current, expected);
            }
            /// <summary>
            /// Return only the quick tasks based on which property is required to
            /// be edited.
            /// </summary>
            public override IQuickTask[] GetQuickTasks()
            {
               // The descriptor offers one quick task, the name check, so editing this step only
               // shows that task.
               return
                  new IQuickTask[]
                  {
                     new TableViewNameQuickTask()
                  };
            }
            /// <summary>
            /// The generated code targets the Name property of GridTableView. This keeps the
            /// generated code consistent with the property that ExtractData reads.
            /// </summary>
            public override void ToCode()
            {
               ToCode(typeof(GridTableView), "Name");
            }

      #endregion Methods (4)
   }
}
