/*
 * Verifies the index of a RadGrid data item, using the numeric comparisons that
 * NumberComparerVerificationDescriptor provides. ExtractData stores the live
 * GridDataItem.ItemIndex under "ItemIndex". Verify compares that stored integer with the
 * data-bound ItemIndex through GenerateVerificationResult, and ToCode emits the matching
 * GridDataItem check.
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
         Name="GridDataItemIndexVerificationDescriptor",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class GridDataItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
   {
      /// <summary>
      /// Expected index. Verify reads it through BindData&lt;int&gt;("ItemIndex"), not from this
      /// field directly.
      /// </summary>
      int index;
      
      public GridDataItemIndexVerificationDescriptor(
         Element gridItem, int index) 
            : base("RadGridDataItem", gridItem)
      {
         this.index = index;
         TargetsCustomControlTypes.Add(ControlName,
          typeof(GridDataItem));
      }
      /// <summary>
      /// Calls the base default constructor and adds no control-type mapping, unlike the element
      /// constructor above.
      /// </summary>
      public GridDataItemIndexVerificationDescriptor()
      {
      }

      /// <summary>
      /// Gets/Sets the index of the item
      /// </summary>
      [
         Category("Behavior"),
         Description("The item index."),
         SentenceParam("", IsExtractedValue = true),
       DataDriven,
         DataMember(Name="ItemIndex")
      ]
      public int ItemIndex
      {
         get 
         {
            return index;   
         }

         set 
         {
            index = value;
            OnPropertyChanged("ItemIndex");
         }
      }

      protected override string Description
      {
         get 
         {
            if (StepType == AutomationDescriptorType.Wait)
            {
               return "item index";
            }

            // For example, ItemIndex 5 gives "item index '<CompareType name>' '5'.", with
            // String.Format writing CompareType through its ToString.
            return String.Format(@"item index '{0}' '{1}'.",
                                 CompareType,
                                 ItemIndex);
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            // The message names the comparison type but not the index, e.g. "RadGridDataItem: data
            // item index '<CompareType name>' verification failed".
            return String.Format(@"{0}: data item index '{1}' verification failed", 
                                                                           "RadGridDataItem", 
                                                                           CompareType);
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         return new IQuickTask[] 
         {           
            new GridDataItemIndexQuickTask()
         };
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         GridDataItem dataItem = ControlElement.As<GridDataItem>();
         
         // Stored as an int, so Verify's GetValue<int> reads it back as the same type.
         dataStore.Add("ItemIndex", dataItem.ItemIndex);
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // The stored live index goes first and the bound index second.
         int expected = dataStore.GetValue<int>("ItemIndex");
         int actual = BindData<int>("ItemIndex");

         return GenerateVerificationResult(expected, actual);
      }

      public override void ToCode()
      {
         ToCode(typeof(GridDataItem),
            "ItemIndex");
      }
   }
}
