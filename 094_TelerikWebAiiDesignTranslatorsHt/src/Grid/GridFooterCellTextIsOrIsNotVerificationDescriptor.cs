/*
 * Verifies that a RadGrid footer cell's text is or is not a given value. ExtractData stores the
 * live GridFooterCell.CellText under "CellText". Verify reads it back and passes it, unchanged, to
 * GenerateVerificationResult together with the data-bound CellText. ToCode also passes the
 * BindDataCode output for that property.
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
         Name="GridFooterCellTextIsOrIsNot",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class GridFooterCellTextIsOrIsNotVerificationDescriptor 
                                          : IsOrIsNotVerificationDescriptor
   {
      /// <summary>
      /// Expected footer text, read through the CellText property by Description and BindData.
      /// </summary>
      string text;

      public GridFooterCellTextIsOrIsNotVerificationDescriptor
      (
         Element cell, String text
      ): base("RadGridFooter", cell)
      {
         this.text = text;

         // Maps ControlName to GridFooterCell for ExtractData and ToCode. The parameterless
         // constructor repeats this, so instances built either way match.
         TargetsCustomControlTypes.Add(ControlName, typeof(GridFooterCell));
      }

      /// <remarks>
      /// This constructor is added to support IStatement serializing/deserializing compat, please don't use directly.
      /// Use the constructor above.
      /// </remarks>
      public GridFooterCellTextIsOrIsNotVerificationDescriptor()
         : base("RadGridFooter")
      {
         TargetsCustomControlTypes.Add(ControlName,
             typeof(GridFooterCell));
      }

      /// <summary>
      /// Gets/Set the footer cell text
      /// </summary>
      [ 
         Category("Behavior"),
         Description("The footer cell text."),
         SentenceParam("", IsExtractedValue=true),
         DataDriven,
         DataMember(Name="CellText")
      ]
      public string CellText
      {
         get
         {
            return text;
         }
         set
         {
            text = value;
            OnPropertyChanged("CellText");
         }
      }

      protected override string Description
      {
         get 
         {
            if (StepType == AutomationDescriptorType.Wait)
            {
               return "cell text";
            }

            // Null or empty text shows as the bare word empty. For example, IsNot with "" gives
            // "cell text is not empty.", and Is with "0" gives "cell text is '0'.".
            string textValue = string.IsNullOrEmpty(CellText) ? 
                "empty" : String.Format("'{0}'", CellText);

            return String.Format(
               "cell text {0} {1}.",
               IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
               textValue
               );
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            return @"RadGridFooter: cell text verification failed.";
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         // Returns an empty array, so this form offers no quick tasks, unlike the comparison
         // variant.
         return new IQuickTask[] {};
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         dataStore.Add("CellText", 
            ControlElement.As<GridFooterCell>().CellText);   
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // Unlike the data-cell Is/Is Not descriptor, no whitespace removal is applied, so spacing
         // differences reach GenerateVerificationResult as they are.
         string expectedText = dataStore.GetValue<string>("CellText");
         string actualText = BindData<string>("CellText");

         return GenerateVerificationResult(expectedText, actualText);
      }

      public override void ToCode()
      {
         // Passes the code BindDataCode builds for CellText along with the property name, as the
         // data-cell Is/Is Not descriptor does; this matches Verify's use of BindData.
         ToCode(typeof(GridFooterCell),
            "CellText",
            BindDataCode("CellText"));
      }
   }
}
