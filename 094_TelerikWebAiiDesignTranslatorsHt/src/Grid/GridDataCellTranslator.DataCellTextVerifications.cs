/*
 * Defines two verification descriptors for the text of a RadGrid data cell. One is judged by an
 * Is/Is Not choice and the other by a string comparison type. Each keeps a row index, a cell index
 * and the expected text. ExtractData reads the live cell through GridDataCell and stores its
 * CellText under the "CellText" key. Verify later reads that key back and compares it with the
 * data-bound CellText, after both pass through CommonHelper.RemoveWhiteSpaces. The
 * string-comparison descriptor also implements IExtendedParamEditorInfo: it gives the sentence
 * editor a list of candidate texts and refreshes its indexes from the live cell.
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
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid {
   #region DataCellTextIsOrIsNot
   /// <summary>
    /// DataCellText verification descriptor using "Is" or "Is Not" comparison.
   /// </summary>
   [
      System.Serializable(),
      DataContract(
         Name="TableCellContentVerificationDescriptor",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class DataCellTextIsOrIsNotVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
   {
      /// <summary>
      /// Backing fields for CellText, RowIndex and CellIndex. In this class the two indexes only
      /// shape the Description and FailureMessage text, while ExtractData finds the cell through
      /// ControlElement, not through them.
      /// </summary>
      string text;
      int rowIndex;
      int cellIndex;

      public DataCellTextIsOrIsNotVerificationDescriptor
      (
         Element tableCell,
         int rowIndex,
         int cellIndex,
         string text
      ): base("RadGridDataCell", tableCell)
      {
         this.rowIndex = rowIndex;
         this.cellIndex = cellIndex;
         this.text = text;

         // Maps ControlName to GridDataCell, the wrapper type that ExtractData converts
         // ControlElement into and that ToCode names. The parameterless constructor repeats this,
         // so an instance built that way gets the same mapping.
         TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
         // Both index properties are flagged in DynamicReadOnlyProperties here and again in the
         // parameterless constructor, so instances built either way carry the same flags.
         DynamicReadOnlyProperties["RowIndex"] = true;
         DynamicReadOnlyProperties["CellIndex"] = true;
      }

      /// <remarks>
      /// This constructor is added to support IStatement serializing/deserializing compat, please don't use directly.
      /// Use the constructor above.
      /// </remarks>
      public DataCellTextIsOrIsNotVerificationDescriptor()
         : base("RadGridDataCell")
      {
         // Only the control name reaches the base here, so the fields stay at their defaults until
         // the properties are set. The mapping and flags are repeated because the other
         // constructor does not run.
         TargetsCustomControlTypes.Add(ControlName,
            typeof(GridDataCell));
         
         DynamicReadOnlyProperties["RowIndex"] = true;
         DynamicReadOnlyProperties["CellIndex"] = true;
      }

      /// <summary>
      /// Gets/Set the html table cell row index.
      /// </summary>
      [ 
         Category("Behavior"),
         Description("The table cell row index."),
         DataMember(Name="RowIndex")
      ]
      public int RowIndex
      {
         get
         {
            return rowIndex;
         }
         set
         {
            rowIndex = value;
            // Each setter raises OnPropertyChanged with the property's own name, which is also its
            // DataMember name.
            OnPropertyChanged("RowIndex");
         }
      }

      /// <summary>
      /// Gets/Sets the html table cell index
      /// </summary>
      [
         Category("Behavior"),
         Description("The table cell index in its row."),
         DataMember(Name="CellIndex")
      ]
      public int CellIndex
      {
         get
         {
            return cellIndex;
         }
         set
         {
            cellIndex = value;
            OnPropertyChanged("CellIndex");
         }
      }

      /// <summary>
      /// Gets/Set the data cell text
      /// </summary>
      [
         Category("Behavior"),
         Description("The Grid data cell text."),
         SentenceParam("", IsExtractedValue = true),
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
            // Wait steps get a phrase with no comparison in it; for example, row 2 and cell 3 give
            // "cell [2,3] text".
            if (StepType == AutomationDescriptorType.Wait)
            {
               return String.Format(
                  "cell [{0},{1}] text", RowIndex, CellIndex);
            }

            // Null and empty text both render as the bare word empty instead of quotes. With
            // IsNot, row 2, cell 3 and "", the result is "cell [2,3] text is not empty."; with Is
            // and "abc" it is "cell [2,3] text is 'abc'.".
            string textValue = string.IsNullOrEmpty(text) ?
                "empty" : String.Format("'{0}'", CellText);

            return String.Format(
               "cell [{0},{1}] text {2} {3}.",
               RowIndex,
               CellIndex,
               IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
               textValue
               );
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            // Names the cell by its indexes only; for example, row 2 and cell 3 give
            // "RadGridDataCell: cell [2,3] text verification failed.".
            return String.Format(
               @"RadGridDataCell: cell [{0},{1}] text verification failed.",
               RowIndex,
               CellIndex
               );
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         // Returns an empty array, so this Is/Is Not form offers no quick tasks, unlike the
         // string-comparison descriptor below.
         return new IQuickTask[] {};
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         // Stores the live cell text under "CellText", the key Verify reads back, so ExtractData
         // must have filled the same store before Verify runs.
         dataStore.Add("CellText", 
            ControlElement.As<GridDataCell>().CellText);   
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // The value ExtractData stored is paired with whatever BindData yields for CellText. Both
         // pass through CommonHelper.RemoveWhiteSpaces, so GenerateVerificationResult compares
         // only the forms that helper returns.
         string expectedText = dataStore.GetValue<string>("CellText");
         string actualText = BindData<string>("CellText");

         return GenerateVerificationResult(
            CommonHelper.RemoveWhiteSpaces(expectedText),
            CommonHelper.RemoveWhiteSpaces(actualText));
      }

      public override void ToCode()
      {
         // The third argument is the code BindDataCode builds for CellText, which matches Verify's
         // use of BindData; the string-comparison variant's ToCode omits it.
         ToCode(typeof(GridDataCell),
            "CellText",
            BindDataCode("CellText"));
      }
   }
   #endregion

   #region DataCellTextStringComparison
   /// <summary>
    /// DataCellText verification descriptor using string comparison.
   /// </summary>
   [
      System.Serializable(),
      SentenceAttribute ("Cell Text", "Data Cell Text {CompareType} {CellText}"),
      DataContract(
         Name="TableCellContentForRuleEditorVerificationDescriptor",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   public class DataCellTextStringComparisonVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
   {
      /// <summary>
      /// The same three backing fields as the Is/Is Not descriptor. Here GetExtendedEditorInfo also
      /// overwrites both indexes from the live cell.
      /// </summary>
      string text;
      int rowIndex;
      int cellIndex;
      
      public DataCellTextStringComparisonVerificationDescriptor
      (
         Element cell,
         int rowIndex,
         int cellIndex,
         string text
      ): base("RadGridDataCell", cell)
      {
         this.rowIndex = rowIndex;
         this.cellIndex = cellIndex;
         this.text = text;

         TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
         DynamicReadOnlyProperties["RowIndex"] = true;
         DynamicReadOnlyProperties["CellIndex"] = true;
      }

      /// <remarks>
      /// This constructor is added to support IStatement serializing/deserializing compat, please don't use directly.
      /// Use the constructor above.
      /// </remarks>
      public DataCellTextStringComparisonVerificationDescriptor()
         : base("RadGridDataCell")
      {
         // Unlike the element constructor, this one leaves DynamicReadOnlyProperties alone;
         // RowIndex and CellIndex carry ReadOnly(true) attributes instead.
         TargetsCustomControlTypes.Add(ControlName,
                 typeof(GridDataCell));
      }

      [
         Category("Behavior"),
         Description("The table cell row index."),
         DataMember(Name="RowIndex"),
         ReadOnly(true)
      ]
      public int RowIndex
      {
         get
         {
            return rowIndex;
         }
         set
         {
            rowIndex = value;
            OnPropertyChanged("RowIndex");
         }
      }

      [
         Category("Behavior"),
         Description("The table cell index in its row."),
         DataMember(Name="CellIndex"),
         ReadOnly(true)
      ]
      public int CellIndex
      {
         get
         {
            return cellIndex;
         }
         set
         {
            cellIndex = value;
            OnPropertyChanged("CellIndex");
         }
      }

      [
         Category("Behavior"),
         Description("The Grid data cell text."),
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
               return String.Format(
                  "cell [{0},{1}] text", RowIndex, CellIndex);
            }

            // CompareType appears by its ToString name inside the first quotes. For example, row
            // 1, cell 0 and text "42" give "cell [1,0] text '<CompareType name>' '42'.".
            return String.Format(
               "cell [{0},{1}] text '{2}' '{3}'.",
               RowIndex,
               CellIndex,
               CompareType.ToString(),
               CellText
               );
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            return String.Format(
               @"RadGridDataCell: cell [{0},{1}] text verification failed",
               RowIndex,
               CellIndex
               );
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         // Offers DataCellTextQuickTask, which the Is/Is Not variant does not.
         return new IQuickTask[] 
         {           
            new DataCellTextQuickTask()
         };
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         // Uses the same key and source as the Is/Is Not variant, so Verify reads a store filled
         // by either descriptor in the same way.
         GridDataCell cell = ControlElement.As<GridDataCell>();
         
         dataStore.Add("CellText", cell.CellText);
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // As in the Is/Is Not variant, both strings go through CommonHelper.RemoveWhiteSpaces
         // before GenerateVerificationResult receives them, stored value first.
         string expectedText = dataStore.GetValue<string>("CellText");
         string actualText = BindData<string>("CellText");

         return GenerateVerificationResult(
            CommonHelper.RemoveWhiteSpaces(expectedText), 
            CommonHelper.RemoveWhiteSpaces(actualText));
      }

      public override void ToCode()
      {
         // Unlike the Is/Is Not variant, this passes no BindDataCode argument.
         ToCode(typeof(GridDataCell),
            "CellText");
      }

      #region IExtendedParamEditorInfo Members

      public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
      {
         // Seeds the editor's "CellText" entry with a one-item list holding the live text, which
         // OnParameterChanged later extends. It then copies the live cell's position into
         // CellIndex and RowIndex, and those setters raise property-change events.
         var cell = ControlElement.As<GridDataCell>();

         List<string> data = new List<string>();
         data.Add(cell.CellText);
         valueStore.Add("CellText", data);

         // The cast to HtmlTableCell supplies the position within the row, while the row index
         // comes from the grid wrapper's ParentItemIndex.
         CellIndex = ((HtmlTableCell)cell).CellIndex;
         RowIndex = cell.ParentItemIndex;
      }

      public void OnParameterChanged(SentenceParam param, Sentence context)
      {
         // Acts only when the sentence has a live descriptor and the CellText list from
         // GetExtendedEditorInfo exists. A newly entered text is appended only if absent, so
         // setting the same value twice leaves one copy in the list.
         if (context.HasLiveDescriptor)
         {
            if (param.Property.Name == "CellText" && context.ExtendedEditParamInfo["CellText"] != null)
            {
               List<String> data = context.ExtendedEditParamInfo["CellText"] as List<string>;
               if (!data.Contains(context.Params["CellText"].Value.ToString()))
               {
                  data.Add(context.Params["CellText"].Value.ToString());
               }
            }
         }
      }

      public void OnSentenceLoad(Sentence context)
      {
         // Copies this descriptor's CompareType into the sentence on load, so the editor starts
         // from the saved comparison.
         context.Params["CompareType"].Value = this.CompareType;
      }

      #endregion
   }
   #endregion
}
