/*
 * Wraps one menu item, an li with class k-item under a data-role=menu ancestor. Its state comes
 * from CSS classes, its title and selection go through the k-link child, and Open and Close call
 * the client only when the state has to change. AssignElement must run before the title or Select
 * are used.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Collections.Generic;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
  public class KendoMenuItem : KendoUIHtmlListItemBase
  {
    private HtmlSpan arrowSpan;
    private HtmlContainerControl linkElement;
    private KendoMenu parentMenu;
    private IList<KendoMenuOption> options;


    /*****************************************
         * Constructor
         ****************************************/
    public KendoMenuItem()
      : base()
    {

    }

    public KendoMenuItem(Element element)
      : base(element)
    {

    }


    public string MenuItemTitle
    {
      get
      {
        // linkElement is set only in AssignElement; the title is the link text with surrounding
        // whitespace removed.
        return this.linkElement.InnerText.Trim();
      }
    }


    public bool Opened
    {
      get
      {
        // The active class means open; Open and Close both rely on it.
        return CssClass.Contains("k-state-active");
      }
    }

    public int MenuItemIndex
    {
      get
      {
        return BaseElement.AbsoluteSiblingTagIndex;
      }
    }

    public KendoMenu Menu
    {
      get
      {
        return this.parentMenu;
      }
    }

    public void Select()
    {
      this.linkElement.MouseClick();
    }

    public bool Disabled
    {
      get
      {
        return CssClass.Contains("k-state-disabled");
      }
    }

    public void Open()
    {
      // Skips the client call when the item is already open, so a second call on an open item does
      // nothing.
      if (!this.Opened)
      {
        CallMethod<string>("open()");
      }
    }

    public void Close()
    {
      if (this.Opened)
      {
        CallMethod<string>("close()");
      }
    }

    public IList<KendoMenuOption> AllOptions
    {
        get
        {
            // Cached on first read, in the same way as KendoMenu.AllMenus.
            if (options == null)
            {
                options = new List<KendoMenuOption>(Find.AllControls<KendoMenuOption>());
            }
            return options;
        }
    }

    public override void AssignElement(Element e)
    {
        base.AssignElement(e);

        if (this.ValidateControl() == true)
        {
            linkElement = Find.ByAttributes("class=~k-link").As<HtmlContainerControl>();
            arrowSpan = Find.ByAttributes<HtmlSpan>(string.Format("class=~{0}", "k-i-arrow"));
            // The owning menu is found among the wrapper's ancestors and exposed through Menu.
            parentMenu = this.Parent<KendoMenu>();
        }
    }

    protected override void InitializeMatchExpression()
    {
        HtmlFindExpression expression = new HtmlFindExpression(string.Format("class=~{0}", "k-item"), "TagName=li");
        HierarchyConstraint constraint = new HierarchyConstraint(new HtmlFindExpression("data-role=menu"), -1);
        expression.AddHierarchyConstraint(constraint);
        matchExpression = expression;
    }

  }
}
