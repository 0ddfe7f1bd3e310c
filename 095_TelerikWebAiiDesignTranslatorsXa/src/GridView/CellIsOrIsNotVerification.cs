/*
 * Verifies a boolean state of a grid view cell: editable, in edit mode, current or content valid.
 * Each state has a short description mapped to a property name. GetValueByProperty reads that
 * property from the element cast to a cell. A cell index stored alongside the descriptor labels
 * the control in its description text.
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
  [DataContract(Name = "RadGridViewCellIsOrIsNotPropertyVerification")]
  public class CellIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
  {
    /// <summary>
    /// Read only by ControlDescription in this class. It is set by the full constructor or through
    /// CellIndex, and stays 0 after the parameterless constructor.
    /// </summary>
    private int index;

    public CellIsOrIsNotVerification() : 
      base("gridviewcell", typeof(IGridViewCell))
    {
    }

    public CellIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, int cellIndex, string descriptionPrefix, string stateDescription) :
      base("gridviewcell", element, value, typeof(IGridViewCell), propertyName, descriptionPrefix, stateDescription)
    {
      this.index = cellIndex;
    }

    /// <summary>
    /// As a data member, the index is serialized with the descriptor and restored through this
    /// setter.
    /// </summary>
    [DataMember]
    public int CellIndex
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
    /// Wraps the index in single quotes, so a CellIndex of 4 gives '4'.
    /// </summary>
    public override string ControlDescription
    {
      get
      {
        return string.Format("'{0}'", this.CellIndex);
      }
    }

    /// <summary>
    /// Each of the four handled names returns the matching boolean from the cell. Any other name
    /// throws InvalidOperationException naming it.
    /// </summary>
    protected override object GetValueByProperty(string name)
    {
      IGridViewCell cell = this.ControlElement.CastAs<IGridViewCell>();

      switch(name)
      {
        case "IsCurrent":
          return cell.IsCurrent;

        case "IsInEditMode":
          return cell.IsInEditMode;

        case "IsContentValid":
          return cell.IsContentValid;

        case "IsEditable":
          return cell.IsEditable;
      }

      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }

    /// <summary>
    /// Offers quick tasks for the edit mode, current and content valid states.
    /// </summary>
    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] {
        new GridView.GridViewCellIsInEditModeQuickTask(),
        new GridView.GridViewCellIsCurrentQuickTask(),
        new GridView.GridViewCellIsContentValidQuickTask()
      };
    }

    /// <summary>
    /// Keys are the readable state descriptions, and values are the exact names GetValueByProperty
    /// switches on.
    /// </summary>
    protected override void InitializeDescriptionPropertyReference()
    {
      this.DescriptionPropertyReference["editable"] = "IsEditable";
      this.DescriptionPropertyReference["ineditmode"] = "IsInEditMode";
      this.DescriptionPropertyReference["current"] = "IsCurrent";
      this.DescriptionPropertyReference["contentvalid"] = "IsContentValid";
    }

    /// <summary>
    /// Each pair of assignments replaces the previous values under the same keys. After this method
    /// runs, the defaults are "contentvalid" and "IsContentValid".
    /// </summary>
    protected override void InitializeDefaultSentenceLoadParameters()
    {
      this.DefaultSentenceLoadParameters["PropertyDescription"] = "editable";
      this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsEditable";

      this.DefaultSentenceLoadParameters["PropertyDescription"] = "ineditmode";
      this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsInEditMode";

      this.DefaultSentenceLoadParameters["PropertyDescription"] = "current";
      this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsCurrent";

      this.DefaultSentenceLoadParameters["PropertyDescription"] = "contentvalid";
      this.DefaultSentenceLoadParameters["IsOrIsNot"] = "IsContentValid";
    }
  }
}
