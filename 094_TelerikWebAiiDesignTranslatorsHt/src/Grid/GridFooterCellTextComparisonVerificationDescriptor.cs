/*
 * Verifies a RadGrid footer cell's text with the string comparisons that
 * StringComparerVerificationDescriptor provides. ExtractData stores the live
 * GridFooterCell.CellText under "CellText". Verify compares it with the data-bound CellText
 * through GenerateVerificationResult without altering either string. The IExtendedParamEditorInfo
 * members give the sentence editor a one-item list holding the cell's TextContent, and load
 * CellText and CompareType into the sentence.
 */
using System;
using System.Collections.Generic;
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
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid {
   [
      System.Serializable(),
      SentenceAttribute ("Grid Footer Cell Text", "Footer Cell text {CompareType} {CellText}"),
      DataContract(
         Name="GridFooterCellText",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class GridFooterCellTextComparisonVerificationDescriptor 
                              : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
   {
      /// <summary>
      /// Expected footer text. No row or cell index is kept; the cell is reached only through
      /// ControlElement.
      /// </summary>
      string text;
      
      public GridFooterCellTextComparisonVerificationDescriptor
      (
         Element footerCell, string text
      ): base("RadGridFooter", footerCell)
      {
         this.text = text;

         // Maps ControlName to GridFooterCell, the type that ExtractData, GetExtendedEditorInfo
         // and ToCode use. The parameterless constructor repeats this, so instances built either
         // way match.
         TargetsCustomControlTypes.Add(ControlName, typeof(GridFooterCell));
      }

      /// <remarks>
      /// This constructor is added to support IStatement serializing/deserializing compat, please don't use directly.
      /// Use the constructor above.
      /// </remarks>
      public GridFooterCellTextComparisonVerificationDescriptor()
         : base("RadGridFooter")
      {
         TargetsCustomControlTypes.Add(ControlName,
         typeof(GridFooterCell));
      }

      [
         Category("Behavior"),
         Description("The grid footer cell text."),
         SentenceParam("text?", IsExtractedValue = true),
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

            // For example, CellText "Total: 10" gives "cell text '<CompareType name>' 'Total:
            // 10'."; Wait steps get just "cell text".
            return String.Format(
               "cell text '{0}' '{1}'.",
               CompareType.ToString(),
               CellText
               );
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            return @"RadGridFooter: cell text verification failed";
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         return new IQuickTask[] 
         {           
            new GridFooterCellTextQuickTask()
         };
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         // The key "CellText" must match Verify's lookup; the value comes from
         // GridFooterCell.CellText.
         dataStore.Add("CellText", 
            ControlElement.As<GridFooterCell>().CellText);   
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         string expectedText = dataStore.GetValue<string>("CellText");
         string actualText = BindData<string>("CellText");

         // Unlike the data-cell descriptors, no whitespace removal is applied, so
         // GenerateVerificationResult receives both strings exactly as stored and bound.
         return GenerateVerificationResult(expectedText, actualText);
      }

      public override void ToCode()
      {
         ToCode(typeof(GridFooterCell),
            "CellText");
      }

      #region IExtendedParamEditorInfo Members

      public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
      {
         var cell = ControlElement.As<GridFooterCell>();

         List<string> data = new List<string>();
         // Fills the editor list from TextContent, reading the cell as an HtmlContainerControl,
         // whereas ExtractData reads CellText. A single-item list is stored under "CellText".
         data.Add(((HtmlContainerControl)cell).TextContent);
         valueStore.Add("CellText", data);
      }

      /// <summary>
      /// Takes no action when a parameter changes, so the list from GetExtendedEditorInfo is never
      /// extended.
      /// </summary>
      public void OnParameterChanged(SentenceParam param, Sentence context)
      {

      }

      public void OnSentenceLoad(Sentence context)
      {
         // Sets both parameters unconditionally, with no live-descriptor or IsSet check, so on
         // load the sentence always shows this descriptor's saved text and comparison.
         context.Params["CellText"].Value = CellText;
         context.Params["CompareType"].Value = this.CompareType;
      }
      #endregion
   } 
}
