/*
 * Verifies integer facts about a grid view group row: its index, the number of rows it groups and
 * the number of nested group rows it holds. Three descriptions map to property names, with the row
 * count in the group as the default. GetValueByProperty resolves each name against the element
 * cast to a group row, reading Count from the matching collection.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
  using System;
  using System.Runtime.Serialization;

  using ArtOfTest.Common.Design.Extensibility;
  using ArtOfTest.Common.Design.Extensibility.Descriptors;
  using ArtOfTest.WebAii.Controls.Xaml;
  using ArtOfTest.WebAii.Silverlight;

  using Telerik.WebAii.Controls.Xaml;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  /// <summary>
  /// Retrieves/sets the reference to the verification descriptor
  /// </summary>
  [Serializable]
  [Sentence("Count Verification", "{PropertyDescription}{Comparison}{Value}")]
  [DataContract(Name = "GridViewGroupRowIntegerPropertyVerification")]
  public class GroupRowIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
  {
    public GroupRowIntegerPropertyVerification() :
      base("gridviewgrouprow", typeof(IGridViewGroupRow))
    {
    }

    public GroupRowIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) :
      base("gridviewgrouprow", element, value, typeof(IGridViewGroupRow), propertyName, propertyDescription)
    {
    }

    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] {
        new GridView.GroupRowIndexQuickTask(),
        new GridView.RowsInGroupCountQuickTask(),
        new GridView.SubGroupRowsCountQuickTask()
      };
    }

    /// <summary>
    /// Keys are readable descriptions, and values are the exact names GetValueByProperty switches
    /// on, so changing one side needs the other changed too.
    /// </summary>
    protected override void InitializeDescriptionPropertyReference()
    {
      this.DescriptionPropertyReference["rows in group count"] = "Rows.Count";
      this.DescriptionPropertyReference["sub group rows count"] = "GroupRows.Count";
      this.DescriptionPropertyReference["index"] = "Index";
    }

    /// <summary>
    /// The default description selects "Rows.Count", the number of rows in the group.
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      this.DefaultSentenceLoadParameters["PropertyDescription"] = "rows in group count"; ;
    }

    /// <summary>
    /// For example, "Rows.Count" on a group holding five rows returns a boxed 5, and
    /// "GroupRows.Count" returns the number of nested groups. An unknown name throws
    /// InvalidOperationException.
    /// </summary>
    protected override object GetValueByProperty(string name)
    {
      IGridViewGroupRow expandedItem = this.ControlElement.CastAs<IGridViewGroupRow>();

      switch(name)
      {
        case "GroupRows.Count":
          return expandedItem.GroupRows.Count;

        case "Rows.Count":
          return expandedItem.Rows.Count;

        case "Index":
          return expandedItem.Index;
      }

      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }
}
