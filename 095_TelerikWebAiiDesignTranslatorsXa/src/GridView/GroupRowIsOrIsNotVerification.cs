/*
 * Verifies whether a grid view group row is expanded. The single description "expanded" maps to
 * IsExpanded, which GetValueByProperty reads from the element cast to a group row. A group row
 * index stored alongside the descriptor labels the control in its description text.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
  using System;
  using System.Runtime.Serialization;

  using ArtOfTest.Common.Design.Extensibility.Descriptors;
  using ArtOfTest.WebAii.Controls.Xaml;
  using ArtOfTest.WebAii.Silverlight;

  using Telerik.WebAii.Controls.Xaml;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  /// <summary>
  /// Retrieves/sets the reference to the verification descriptor
  /// </summary>
  [Serializable]
  [DataContract(Name = "GridViewGroupRowIsOrIsNotVerification")]
  public class GroupRowIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
  {
    /// <summary>
    /// Used only by ControlDescription in this class. It stays 0 until set by the full constructor
    /// or the GroupRowIndex setter.
    /// </summary>
    private int index;

    public GroupRowIsOrIsNotVerification() : 
      base("gridviewgrouprow", typeof(IGridViewGroupRow))
    {
    }

    /// <summary>
    /// The state description is forwarded to the base, and the index is kept here for the control
    /// label.
    /// </summary>
    public GroupRowIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, int groupRowIndex, string stateDescription) :
      base("gridviewgrouprow", element, value, typeof(IGridViewGroupRow), propertyName, stateDescription)
    {
      this.index = groupRowIndex;
    }

    /// <summary>
    /// Serialized with the descriptor through this property, so the label survives saving and
    /// loading.
    /// </summary>
    [DataMember]
    public int GroupRowIndex
    {
      get
      {
        return this.index;
      }

      set
      {
        this.index = value;
      }
    }

    /// <summary>
    /// Wraps the index in single quotes, so a group row index of 2 is shown as '2'.
    /// </summary>
    public override string ControlDescription
    {
      get
      {
        return string.Format("'{0}'", this.GroupRowIndex);
      }
    }

    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { new GridView.GroupRowExpandedQuickTask() };
    }

    protected override void InitializeDescriptionPropertyReference()
    {
      this.DescriptionPropertyReference["expanded"] = "IsExpanded";
    }

    /// <summary>
    /// Sets both the description and the property name to the expanded state, the only one this
    /// descriptor handles.
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      this.DefaultSentenceLoadParameters["PropertyDescription"] = "expanded";
      this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsExpanded";
    }

    /// <summary>
    /// Returns the boolean IsExpanded for "IsExpanded". Any other name throws
    /// InvalidOperationException.
    /// </summary>
    protected override object GetValueByProperty(string name)
    {
      IGridViewGroupRow expandedItem = this.ControlElement.CastAs<IGridViewGroupRow>();

      switch(name)
      {
        case "IsExpanded":
          return expandedItem.IsExpanded;
      }

      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }
}
