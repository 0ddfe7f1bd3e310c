/*
 * Verifies an integer index of a grid view cell by comparing it against an expected value. The
 * parameterless constructor sets only the tag and control type. The other constructor also takes a
 * captured element, the expected value and a property name. The description "cell index" maps to
 * the property name "Cell.Index", and GetValueByProperty resolves that name against the element
 * cast to a cell.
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
  [DataContract(Name = "GridViewCellIndexVerification")]
  [Sentence("Cell Index", "{PropertyDescription}{Comparison}{Value}")]
  public class CellIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
  {
    public CellIntegerPropertyVerification() :
      base("gridviewcell", typeof(IGridViewCell))
    {
    }

    /// <summary>
    /// Passes the fixed description "cellindex" to the base instead of taking one from the caller.
    /// </summary>
    public CellIntegerPropertyVerification(FrameworkElement element, object value, string propertyName) :
      base("gridviewcell", element, value, typeof(IGridViewCell), propertyName, "cellindex")
    {
    }

    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { new GridView.CellIndexQuickTask() };
    }

    protected override void InitializeDescriptionPropertyReference()
    {
      this.DescriptionPropertyReference["cell index"] = "Cell.Index";
    }

    protected override void InitializeDefaultSentenceLoadParameters()
    {
      this.DefaultSentenceLoadParameters["PropertyDescription"] = "cell index";
    }

    /// <summary>
    /// Returns the cell's Index for either "Index" or "Cell.Index". For example, a cell at index 3
    /// yields a boxed 3. Any other name throws InvalidOperationException with the name in its
    /// message.
    /// </summary>
    protected override object GetValueByProperty(string name)
    {
      IGridViewCell cell = this.ControlElement.CastAs<IGridViewCell>();

      switch(name)
      {
        case "Index":
          return cell.Index;

        case "Cell.Index":
          return cell.Index;
      }

      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }
}
