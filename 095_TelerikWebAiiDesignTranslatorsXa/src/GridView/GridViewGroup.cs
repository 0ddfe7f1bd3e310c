namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
  using System;
  using System.Drawing;

  using ArtOfTest.Common;
  using ArtOfTest.Common.Design.Extensibility.Descriptors;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Design.Execution;
  using ArtOfTest.WebAii.Silverlight;
  using ArtOfTest.Common.Design.Extensibility;

  using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
  using Telerik.WebAii.Design.Translators.Xaml.Properties;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  /// <summary>
  /// RadGridView translator group
  /// </summary>
  public class GridViewGroup : RadControlTranslatorGroup
  {
    /// <summary>
    /// Name under which this group of grid translators is presented; the same string is used for
    /// every translator registered below.
    /// </summary>
    public override string ControlName
    {
      get
      {
        return "RadGridView";
      }
    }

    /// <summary>
    /// Icon shown next to the grid and its parts when they are identified.
    /// </summary>
    public override Image IdentifyIcon
    {
      get
      {
        return Resources.GridView;
      }
    }

    /// <summary>
    /// Registers one translator per grid part. Each translator resolves only beneath the parents
    /// listed in its ParentLocators, so the parent translators named there (the grid, the header
    /// row and the virtualizing panels) must stay registered here too.
    /// </summary>
    public override void LoadLocators()
    {
      // Every translator added here is created fresh on each call; none shares state with another.
      Translators.Add(new GridViewCellTranslator());
      Translators.Add(new GridViewFooterCellTranslator());
      Translators.Add(new GridViewGroupPanelTranslator());
      Translators.Add(new GridViewGroupRowTranslator());
      Translators.Add(new GridViewHeaderCellTranslator());
      Translators.Add(new GridViewRowTranslator());
      Translators.Add(new GridViewTranslator());
      Translators.Add(new GridViewFooterRowTranslator());
      Translators.Add(new GridViewHeaderRowTranslator());
      Translators.Add(new GridViewNewRowTranslator());
      Translators.Add(new GridViewVirtualizingPanelTranslator());
      Translators.Add(new TreeListViewVirtualizingPanelTranslator());
    }
  }

  /// <summary>
  /// Translator for GridViewGroupPanel
  /// </summary>
  public class GridViewGroupPanelTranslator : RadControlActionTranslatorBase, IVerificationProvider
  {
    /// <summary>
    /// Built once on first access and reused, so every caller gets the same array instance.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Locator of the GridViewGroupPanel element
    /// </summary>
    public override IFindExpression[] Locators
    {
      get
      {
        // Lazy creation is not guarded by a lock; two threads racing here each build an equal
        // array and one wins, which is harmless.
        if (this.findExpressions == null)
        {
          // Matches any element whose XAML tag base is the group panel, so derived panel types are
          // found as well.
          XamlFindExpression findExpressionRadEditor = new XamlFindExpression("XamlTagBase=gridviewgrouppanel");

          this.findExpressions = new XamlFindExpression[] { findExpressionRadEditor };
        }

        return this.findExpressions;
      }
    }

    /// <summary>
    /// System.Type of the element representing the GridViewGroupPanel
    /// </summary>
    public override System.Type ControlType
    {
      get
      {
        return typeof(IGridViewGroupPanel);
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
        return "GridViewGroupPanel";
      }
    }

    /// <summary>
    /// Parent RadControl translator elements required to resolve the translator 
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // The group panel resolves only inside a grid that the grid translator has already found.
        return new Type[] { typeof(GridView.GridViewTranslator) };
      }
    }

    #region IVerificationProvider members
    /// <summary>
    /// Query the provider for a collection of verification descriptors supported by its translator
    /// </summary>
    /// <returns>An array of <see cref="ArtOfTest.Common.Design.Translation.Descriptors.IVerificationDescriptor"/> instances representing the verifications supported.</returns>
    public Type[] GetVerifications()
    {
      // These are the only checks offered on the group panel; a type listed here must derive from
      // a verification descriptor that the tool can construct.
      return new Type[] { 
        typeof(GroupPanelIntegerPropertyVerification),
        typeof(GroupPanelStringPropertyVerification),
      };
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
      // Clicks on the group panel are never recorded as steps; only the verifications above are
      // offered for it.
      recordedDescriptor = null;
      return false;
    }
    #endregion
  }
}
