/*
 * Verifies the text of a grid view footer cell by comparing it against an expected string. The
 * only description, "text", is also the default and maps to the property name "Text".
 * GetValueByProperty returns that text from the element cast as a footer cell, and the quick task
 * list offers a single footer text check.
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
  [Sentence("Footer Cell Text", "{PropertyDescription}{Comparison}{Value}")]
  [DataContract(Name = "GridViewFooterCellStringPropertyVerification")]
  public class GridViewFooterCellStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
  {
    public GridViewFooterCellStringPropertyVerification() :
      base("gridviewfootercell", typeof(IGridViewFooterCell))
    {
    }

    /// <summary>
    /// The description comes from the caller and is forwarded to the base together with the
    /// property name.
    /// </summary>
    public GridViewFooterCellStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) :
      base("gridviewfootercell", element, value, typeof(IGridViewFooterCell), propertyName, propertyDescription)
    {
    }

    public IQuickTask[] GetQuickTasks()
    {
      return new IQuickTask[] { new GridView.GridViewFooterCellTextQuickTask() };
    }

    protected override void InitializeDescriptionPropertyReference()
    {
      // The value "Text" must match the case label in GetValueByProperty, or resolving the default
      // description throws.
      this.DescriptionPropertyReference["text"] = "Text";
    }

    protected override void InitializeDefaultSentenceLoadParameters()
    {
      this.DefaultSentenceLoadParameters["PropertyDescription"] = "text";
    }

    /// <summary>
    /// Only "Text" is handled. Any other name throws InvalidOperationException with the name in its
    /// message.
    /// </summary>
    protected override object GetValueByProperty(string name)
    {
      IGridViewFooterCell footerCell = this.ControlElement.CastAs<IGridViewFooterCell>();

      switch(name)
      {
        case "Text":
          return footerCell.Text;
      }

      throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
    }
  }
}
