/*
 * Verifies the ItemId of a RadGrid data item against an expected value, using the string
 * comparison that StringComparerVerificationDescriptor provides. ExtractData reads the live
 * GridDataItem and stores its ItemId under "ItemId". Verify reads that entry back and compares it
 * with the ItemId property, and ToCode emits the check against GridDataItem.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;

using ArtOfTest.Common;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid {
   [
      Serializable(),
      DataContract(
         Name="GridDataItemIdVerificationDescriptor",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class GridDataItemIdVerificationDescriptor : StringComparerVerificationDescriptor
   {
      /// <summary>
      /// Holds the expected id; Verify reaches it through the ItemId property.
      /// </summary>
      string id;

      public GridDataItemIdVerificationDescriptor(
         Element gridItem, string id) 
                                 : base("RadGridDataItem", 
                                 gridItem)
      {
         this.id = id;
         TargetsCustomControlTypes.Add(ControlName,
             typeof(GridDataItem));
      }
      /// <summary>
      /// Calls the base default constructor and adds no control-type mapping, unlike the element
      /// constructor above.
      /// </summary>
      public GridDataItemIdVerificationDescriptor()
      {

      }
      /// <summary>
      /// Gets/Sets the id of the item
      /// </summary>
      [
         Category("Behavior"),
         Description("The item id."),
         SentenceParam("", IsExtractedValue = true),
         DataMember(Name="ItemId")
      ]
      public string ItemId
      {
         get 
         {
            return id;   
         }

         set 
         {
            id = value;
            OnPropertyChanged("ItemId");
         }
      }

      protected override string Description
      {
         get 
         {
            if (StepType == AutomationDescriptorType.Wait)
            {
               return "item id";
            }

            // For example, ItemId "row-7" gives "item id '<CompareType name>' 'row-7'."; Wait
            // steps only say "item id".
            return String.Format( @"item id '{0}' '{1}'.",
                                 CompareType.ToString(),
                                 ItemId);
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            return "RadGridDataItem: data item ID verification failed";
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         return new IQuickTask[] 
         {           
            new GridDataItemIdQuickTask()
         };
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         GridDataItem dataItem = ControlElement.As<GridDataItem>();
         
         // The key "ItemId" must match the one Verify reads back.
         dataStore.Add("ItemId", dataItem.ItemId);
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // Reads the ItemId property directly instead of through BindData as the cell-text
         // descriptors do; the stored live value is passed first and the property second.
         string actualValue = dataStore.GetValue<string>("ItemId");
         string expectedValue = ItemId;

         return GenerateVerificationResult(actualValue, expectedValue);
      }

      public override void ToCode()
      {
         ToCode(typeof(GridDataItem),
            "ItemId");
      }
   }
}
