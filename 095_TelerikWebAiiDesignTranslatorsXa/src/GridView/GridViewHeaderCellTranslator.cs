namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
  using System;

  using ArtOfTest.Common;
  using ArtOfTest.Common.Design.Extensibility;
  using ArtOfTest.Common.Design.Extensibility.Descriptors;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Silverlight;

  using Telerik.WebAii.Controls.Xaml;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  /// <summary>
  /// Translator for GridViewHeaderCell
  /// </summary>
  public class GridViewHeaderCellTranslator : RadControlActionTranslatorBase, IVerificationProvider
  {
    /// <summary>
    /// Built once on first access and reused for every later lookup.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Locator of the GridViewHeaderCell element
    /// </summary>
    public override IFindExpression[] Locators
    {
      get
      {
        if (this.findExpressions == null)
        {
          // Matches by XAML tag base, so derived header cell types are found too.
          XamlFindExpression findExpressionRadEditor = new XamlFindExpression("XamlTagBase=gridviewheadercell");

          this.findExpressions = new XamlFindExpression[] { findExpressionRadEditor };
        }

        return this.findExpressions;
      }
    }

    /// <summary>
    /// System.Type of the element representing the GridViewHeaderCell
    /// </summary>
    public override System.Type ControlType
    {
      get
      {
        return typeof(IGridViewHeaderCell);
      }
    }

    /// <summary>
    /// Name of the RadControl translator
    /// </summary>
    /// <remarks>
    /// Title that will be shown in the Control Map dialogs
    /// </remarks>
    public override string Name
    {
      get
      {
        return "GridViewHeaderCell";
      }
    }

    /// <summary>
    /// Parent RadControl translator elements required to resolve the translator 
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // A header cell may be resolved under either the header row or directly under the grid, so
        // both parents are accepted.
        return new Type[] { typeof(GridView.GridViewHeaderRowTranslator), typeof(GridView.GridViewTranslator) };
      }
    }

    #region IVerificationProvider members
    /// <summary>
    /// Query the provider for a collection of verification descriptors supported by its translator
    /// </summary>
    /// <returns>An array of <see cref="ArtOfTest.Common.Design.Translation.Descriptors.IVerificationDescriptor"/> instances representing the verifications supported.</returns>
    public Type[] GetVerifications()
    {
      // Header text is the only check offered on a header cell.
      return new Type[] { typeof(GridViewHeaderCellStringPropertyVerification) };
    }
    #endregion
    #region ITranslator members
    /// <summary>
    /// Identify a captured command and generate an ActionDescriptor representing it
    /// </summary>
    /// <param name="translatorLocatorElement">The type of DomElement for which this translator was registered.</param>
    /// <param name="command">The captured command.</param>
    /// <param name="recordedDescriptor">The generated ActionDescriptor or null.</param>
    /// <returns>True if the action could be identified, false otherwise.</returns>
    public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
    {
      // Both arguments are required; a null value fails here before any out value is assigned.
      Argument.IsNotNull(translatorLocatorElement, "translatorLocatorElement");
      Argument.IsNotNull(command, "command");

      recordedDescriptor = null;
      bool translated = false;

      // Only left-button clicks count as sorting; right clicks and other command types fall
      // through and record nothing.
      if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
      {
        // The sort step is recorded against the owning grid rather than the cell, so it can be
        // replayed by column index.
        IRadGridView parent = translatorLocatorElement.Parent<IRadGridView>();
        IGridViewHeaderCell element = translatorLocatorElement.CastAs<IGridViewHeaderCell>();
        FrameworkElement filteringDropDown = element.FilteringDropDown;

        // A click that lands inside the header's filtering drop-down opens the filter rather than
        // sorting, so it must not be recorded as a sort. The drop-down can be null when the column
        // has no filter, in which case every left click counts as a sort.
        if (filteringDropDown != null && Common.XamlTranslatorHelper.IsParentByXamlTag(command.Element as FrameworkElement, filteringDropDown))
        {
          return false;
        }

        // The column is identified by the header cell's index. For example, a click on the third
        // header records a sort of column 2, assuming the index counts from zero.
        recordedDescriptor = new RadGridViewSortColumnAction(parent, element.Index);
        translated = true;
      }
      
      return translated;
    }
    #endregion
  }
}
