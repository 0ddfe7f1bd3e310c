namespace Telerik.WebAii.Controls.Html
{
  using System.Collections.Generic;
  using ArtOfTest.WebAii.Controls.HtmlControls;
  using ArtOfTest.WebAii.ObjectModel;
  using ArtOfTest.Common;
  using ArtOfTest.WebAii.Core;

  /// <summary>
  /// RadOrgChartToolBar
  /// </summary>
  public class RadOrgChartToolBar : HtmlContainerControl
  {
    #region FIELDS
    private HtmlFindExpression expressionList;
    private IList<RadOrgChartGroupItem> itemsList;
    private List<HtmlAnchor> allButtons;

    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="element">Element</param>
    public RadOrgChartToolBar(Element element)
      : base(element)
    {
      InitializeOrgChartToolBarLocator();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public RadOrgChartToolBar()
    {
      InitializeOrgChartToolBarLocator();
    }

    #endregion

    #region PROPERTIES
    /// <summary>
    /// Retuns the UI Element Request Locator
    /// </summary>
    public override IFindExpression LocatorExpression
    {
      get
      {
        return this.expressionList;
      }
    }

    /// <summary>
    /// Gets the HtmlAnchor representing the GoToParent button.
    /// </summary>
    public HtmlAnchor GoToParent
    {
      get
      {
        // Buttons are taken by position in document order: the first anchor is GoToParent, the
        // second GoToRoot and the third DrillHere. This throws if fewer anchors exist, or if the
        // list was never filled.
        return this.allButtons[0];
      }
    }

    /// <summary>
    /// Gets the HtmlAnchor representing the GoToRoot button.
    /// </summary>
    public HtmlAnchor GoToRoot
    {
      get
      {
        return this.allButtons[1];
      }
    }

    /// <summary>
    /// Gets the HtmlAnchor representing the DrillHere button.
    /// </summary>
    public HtmlAnchor DrillHere
    {
      get
      {
        return this.allButtons[2];
      }
    }
    #endregion

    #region METHODS

    /// <summary>
    /// Assigns an Element to this control.
    /// </summary>
    public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
    {
      base.AssignElement(e);

      if (this.ValidateControl())
      {
        // The button list is filled only when the element validates. Otherwise it stays null or
        // keeps its previous contents.
        this.allButtons = new List<HtmlAnchor>(this.Find.AllControls<HtmlAnchor>());
      }
    }
 
    /// <summary>
    /// Gets the button at the given index (0 GoToParent, 1 GoToRoot, 2 DrillHere).
    /// </summary>
    public HtmlAnchor DrilledButtonByIndex(int index)
    {
      return this.allButtons[index];
    }

    /// <summary>
    /// ControlAssert
    /// </summary>
    public RadControlAssert ControlAssert()
    {
      return new RadControlAssert(this);
    }

    #endregion

    #region INTERNALS
    private void InitializeOrgChartToolBarLocator()
    {
      // Matches divs whose class contains rocToolbar.
      expressionList = new HtmlFindExpression(@"class=~rocToolbar", @"TagName=div");
    }
    #endregion
  }
}
