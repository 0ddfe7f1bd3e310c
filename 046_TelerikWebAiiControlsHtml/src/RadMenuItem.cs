namespace Telerik.WebAii.Controls.Html
{
  using System;
  using System.Collections.Generic;
  using ArtOfTest.WebAii.Controls.HtmlControls;
  using ArtOfTest.WebAii.ObjectModel;
  using ArtOfTest.WebAii.Core;
  using ArtOfTest.Common;

  /// <summary>
  /// RadMenuItem
  /// </summary>
  public class RadMenuItem : BaseMenuItem
  {
    #region FIELDS
    private IFindExpression expressionList;
    private string menuId;
    private IList<RadMenuItem> itemsList;
    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Constructor to create mobile menu items
    /// </summary>
    public RadMenuItem()
      : base()
    {
      InitializeMenuItemLocator();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="element">Element</param>
    public RadMenuItem(Element element)
      : base(element)
    {
      InitializeMenuItemLocator();
    }

    #endregion

    #region PROPERTIES
    /// <summary>
    /// LocatorExpression
    /// </summary>
    public override IFindExpression LocatorExpression
    {
      get
      {
        return this.expressionList;
      }
    }

    /// <summary>
    /// Returns whether the item has children
    /// </summary>
    public bool HasChildren
    {
      get
      {
        // Builds and caches the child list on first use.
        return (this.Items.Count == 0) ? false : true;
      }
    }

    /// <summary>
    /// Returns children list of items
    /// </summary>
    public IList<RadMenuItem> Items
    {
      get
      {
        if (this.itemsList == null)
        {
          // The search includes this item's own element as the first match, so index 0 is removed.
          // What remains is every descendant item at all depths, not only direct children.
          this.itemsList = new List<RadMenuItem>(this.Find.AllControls<RadMenuItem>());
          this.itemsList.RemoveAt(0);
        }

        return this.itemsList;
      }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Assigns an element
    /// </summary>
    /// <param name="e">Element</param>
    public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
    {
      base.AssignElement(e);

      if (this.ValidateControl())
      {
        this.itemsList = null;

        try
        {
        // Menu id comes from the enclosing menu. When that lookup throws ArgumentNullException,
        // the id is taken from the div around the root toggle instead. Other exceptions are
        // swallowed and leave menuId unchanged.
        this.menuId = this.Parent<BaseMenu>().ClientId;
        }
        catch (Exception ex)
        {
          if (ex.GetType().Equals(typeof(ArgumentNullException)))
          {
            this.menuId = this.Parent<HtmlForm>().Find.ByAttributes(@"class=~rmRootToggle").As<HtmlSpan>().Parent<HtmlDiv>().ID;
          } 
        }
      }
    }

    /// <summary>
    /// ControlAssert
    /// </summary>
    public RadControlAssert ControlAssert()
    {
      return new RadControlAssert(this);
    }

    /// <summary>
    /// Returns radmenu item which text match the itemText param
    /// </summary>
    public RadMenuItem FindItemByText(string itemText)
    {
      return FindItem(item => item.Text == itemText);
    }

    /// <summary>
    /// Returns radmenu item which value match the itemValue param
    /// </summary>
    public RadMenuItem FindItemByValue(string itemValue)
    {
      return FindItem(item => item.ItemValue == itemValue);
    }

    /// <summary>
    /// Retuns radmenu item matching the predicate
    /// <para>For Telerik only</para>
    /// </summary>
    public RadMenuItem FindItem(Predicate<RadMenuItem> predicate)
    {
      // Requires a RadMenu ancestor so that client items are created before the search.
      this.Parent<RadMenu>().InitializeItems();

      return this.Find.ByCustom<RadMenuItem>(predicate);
    }

    #endregion

    #region INTERNALS
    /// <summary>
    /// Used to initialize the expression list for RadMenuItem. Can be overriden, if needed
    /// </summary>
    protected virtual void InitializeMenuItemLocator()
    {
      // Matches li elements whose class contains rmItem.
      HtmlFindExpression expr = new HtmlFindExpression(@"class=~rmItem", @"tagname=li");

      this.expressionList = expr;
    }

    #endregion
  }
}
