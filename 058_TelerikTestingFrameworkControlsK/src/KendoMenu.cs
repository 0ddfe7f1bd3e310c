/*
 * Wraps a Kendo menu found by data-role=menu. Options are read from the client widget, located by
 * id or, when there is no id, by tag name and index. The items below it are gathered as
 * KendoMenuItem wrappers on first request.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoMenu : KendoUIContainerControlBase
    {
    private IList<KendoMenuItem> items;

    public KendoMenu()
      : base()
    {

    }

    public KendoMenu(Element element)
      : base(element)
    {

    }


    public bool closeOnClick
    {
      get
      {
	    // Read from the widget options on every call, not cached.
	    return CallMethod<bool>("options.closeOnClick");
      }
    }

    public bool openOnClick
    {
      get
      {
	    return CallMethod<bool>("options.openOnClick");
      }
    }

    public MenuOrientationType OrientationType
    {
	    get
	    {	
            // Known strings map directly; any other answer is fetched a second time and converted
            // to the enum by CallMethod itself.
            switch (CallMethod<string>("options.orientation"))
            {
                case "horizontal":
                    return MenuOrientationType.horizontal;
                case "vertical":
                    return MenuOrientationType.vertical;
                default: 
                    return CallMethod<MenuOrientationType>("options.orientation");
            }
	    }	
    }

    public override string ClientSideLocator
    {
      get
      {
	    if (ID != string.Empty)
        {
            return string.Format("$('#{0}').data('kendoMenu')", ID);
        }
        else
        {
            return string.Format("$(\"{0}:eq({1})\").data(\"kendoMenu\")", BaseElement.TagName, BaseElement.TagNameIndex);
        }

      }
    }

    public IList<KendoMenuItem> AllMenus
    {
        get
        {
            // Built on first read and then reused, so later reads return the same list even if the
            // page's items change.
            if (items == null)
            {
                items = new List<KendoMenuItem>(Find.AllControls<KendoMenuItem>());
            }

            return items;
        }
    }
    public string MenuId
    {
        get
        {
            return ID;
        }
    }


        /// <summary>
        /// Gets all items satisfying the given predicate
        /// </summary>
        /// <param name="predicate">predicate to use</param>
        /// <returns>An IList of items satisfying the predicate</returns>
    public IList<KendoMenu> FindItems(Predicate<KendoMenu> predicate)
    {
        // Searches descendants for nested KendoMenu controls that match the predicate and copies
        // them into a new list.
        return new List<KendoMenu>(Find.AllByCustom<KendoMenu>(predicate));
    }
    /// <summary>
    /// Finds a KendoMenu satisfying the provided predicate
    /// </summary>
    /// <param name="predicate">predicate to use for the search logic</param>
    /// <returns>An KendoMenu satisfying the predicate</returns>
    public KendoMenu FindMenu(Predicate<KendoMenu> predicate)
    {
        // Same kind of search, returning one control rather than a list.
        return Find.ByCustom<KendoMenu>(predicate);
    }
    public override void AssignElement(Element e)
    {
        base.AssignElement(e);
            this.ValidateControl();
    }

    protected override void InitializeMatchExpression()
    {
        matchExpression = new HtmlFindExpression("data-role=menu");
    }

  }
}
