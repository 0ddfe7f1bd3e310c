/*
 * Checks whether a RadGrid data item is or is not in one chosen state: selected, expanded, in edit
 * mode or visible. The DataItemState property picks which GridDataItem flag ExtractData stores as
 * a bool under "DataItemState". IsOrIsNot supplies the expected bool, and Verify passes when the
 * stored flag equals it. Through IExtendedParamEditorInfo, the sentence editor fills in the item
 * index and state on load. When the user picks a state while a live descriptor exists, IsOrIsNot
 * is set to the item's current value for that state.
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
   #region GridDataItemStateVerification
   [
      Serializable(),
      DataContract(
         Name="GridDataItemStateVerificationDescriptor",
         Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid"
      )                       
   ]
   [Sentence("Grid DataItem State", "Data item {ItemIndex}{IsOrIsNot}{DataItemState}")]
   public class GridDataItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
   {
      /// <summary>
      /// Backing fields. ItemIndex only shapes the texts and the sentence, while the item actually
      /// checked is ControlElement.
      /// </summary>
      int index;
      GridDataItemStateType state;

      public GridDataItemStateVerificationDescriptor(
         Element gridItem,
         int itemIndex,
         GridDataItemStateType state, 
         bool stateValue) : base("RadGridDataItem",
         gridItem)
      {
         this.index = itemIndex;
         this.state = state;
         // The constructor's bool becomes the Is/Is Not choice: true expects the state to hold,
         // and false expects it not to.
         IsOrIsNot = stateValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
         TargetsCustomControlTypes.Add(ControlName,
          typeof(GridDataItem));
      }

      /// <remarks>
      /// This constructor is added to support IStatement serializing/deserializing compat, please don't use directly.
      /// Use the constructor above.
      /// </remarks>
      public GridDataItemStateVerificationDescriptor()
         : base("RadGridDataItem")
      {
         // Leaves index, state and IsOrIsNot at their defaults until the data members are set.
         TargetsCustomControlTypes.Add(ControlName,
                 typeof(GridDataItem));
      }

      /// <summary>
      /// Gets/Set the data item index
      /// </summary>
      [ 
         Category("Behavior"),
         Description("The data item index."),
         SentenceParam("index?",IsReadOnly = true),
         DataMember(Name="ItemIndex"),
         ReadOnly(true)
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

      /// <summary>
      /// Gets/Set the data item state
      /// </summary>
      [
         Category("Behavior"),
         Description("The item state value."),
         SentenceParam("state?", IsExtractedValue = true),
         DataMember(Name="DataItemState")
      ]
      public GridDataItemStateType DataItemState
      {
         get
         {
            return state;
         }
         set
         {
            state = value;
            OnPropertyChanged("DataItemState");
         }
      }
      
      protected override string Description
      {
         get 
         {
            if (StepType == AutomationDescriptorType.Wait)
            {
               return String.Format(
                  "item '{0}'", ItemIndex);
            }

            // Edited is rendered as the phrase "in edit mode", and other states use their enum
            // name. For example, item 4 with IsNot and Edited gives "item '4' is not 'in edit
            // mode'.", and item 4 with Is and Selected gives "item '4' is 'Selected'.".
            string selectedString = 
               DataItemState == GridDataItemStateType.Edited 
                                                   ? "in edit mode" : DataItemState.ToString();

            return String.Format(
               "item '{0}' {1} '{2}'.", ItemIndex,
               IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
               selectedString);
         }
      }

      protected override string FailureMessage
      {
         get 
         {
            // Uses the raw enum name even for Edited, e.g. "RadGridDataItem: data item 4 state
            // 'Edited' verification failed!".
            return String.Format(
               @"RadGridDataItem: data item {0} state '{1}' verification failed!",
                ItemIndex,
                DataItemState
               );
         }
      }

      public override IQuickTask[] GetQuickTasks()
      {
         return new IQuickTask[] 
         {
            new GridDataItemSelectedQuickTask(),
            new GridDataItemExpandedQuickTask(),
            new GridDataItemEditedQuickTask()
         };
      }

      public override void ExtractData(
         IAutomationHost targetHost, 
         DescriptorValueStore dataStore)
      {
         GridDataItem item = ControlElement.As<GridDataItem>();
         
         // Only the flag matching DataItemState is read. A value outside these four cases leaves
         // the store without the "DataItemState" entry that Verify reads.
         switch (DataItemState)
         {
            case GridDataItemStateType.Selected:
               dataStore.Add("DataItemState", item.Selected);
               break;

            case GridDataItemStateType.Expanded:
               dataStore.Add("DataItemState", item.Expanded);
               break;

            case GridDataItemStateType.Edited:
               dataStore.Add("DataItemState", item.Edited);
               break;

            case GridDataItemStateType.Visible:
               dataStore.Add("DataItemState", item.Visible);
               break;
         } 
      }

      public override VerificationResult Verify(
         DescriptorValueStore dataStore)
      {
         // For example, IsNot gives expected false; if ExtractData stored item.Selected as false,
         // actual equals expected and the step passes. The result is built directly, not through
         // GenerateVerificationResult, and carries FailureMessage either way.
         bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
         bool actual = dataStore.GetValue<bool>("DataItemState");

         return new VerificationResult( actual == expected, 
                                        FailureMessage);
      }

      public override void ToCode()
      { 
         // Passes the state's enum name where the text descriptors pass a property name such as
         // "CellText"; the names Selected, Expanded, Edited and Visible are the same as the
         // GridDataItem properties ExtractData reads.
         ToCode(typeof(GridDataItem),
                DataItemState.ToString());
      }

      #region IExtendedParamEditorInfo Members

      /// <summary>
      /// Empty, so this descriptor supplies no extra editor data; its editor values come from
      /// OnParameterChanged and OnSentenceLoad.
      /// </summary>
      public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
      {

      }
      public void OnParameterChanged(SentenceParam param, Sentence context)
      {
         // Runs only with a live descriptor, because it reads the current GridDataItem through
         // ControlElement.
         if (context.HasLiveDescriptor)
         {

            GridDataItem itm = ControlElement.As<GridDataItem>();
            if (param.Property.Name == "DataItemState")
            {
               // Choosing a state sets IsOrIsNot to what the page shows now. For example, picking
               // Expanded on an item whose Expanded is false yields IsNot, so the default sentence
               // passes against the current page.
               switch ((GridDataItemStateType)param.Value)
               {
                  case GridDataItemStateType.Edited:
                     context.Params["IsOrIsNot"].Value = itm.Edited ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                     break;
                  case GridDataItemStateType.Expanded:
                     context.Params["IsOrIsNot"].Value = itm.Expanded ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                     break;
                  case GridDataItemStateType.Selected:
                     context.Params["IsOrIsNot"].Value = itm.Selected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                     break;
                  case GridDataItemStateType.Visible:
                     context.Params["IsOrIsNot"].Value = itm.Visible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                     break;
               }
            }

         }
      }
      public void OnSentenceLoad(Sentence context)
      {
         if (context.HasLiveDescriptor)
         {
            // Fills only parameters that are not yet set, so values the sentence already carries
            // are kept. ItemIndex comes from the live item and DataItemState from this descriptor.
            if (!context.Params["ItemIndex"].IsSet)
            {
               GridDataItem itm = ControlElement.As<GridDataItem>();                         
               context.Params["ItemIndex"].Value = itm.ItemIndex;
            }

            if (!context.Params["DataItemState"].IsSet)
            {
               context.Params["DataItemState"].Value = DataItemState;
            }
         }
      }

      #endregion
   }
   #endregion
}
