using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a class which holds the functionality of the HTML control - FileExplorerListViewItem
    /// </summary>
    public class RadFileExplorerListItem : HtmlContainerControl
    {
        HtmlFindExpression listViewItemLocator;


        /// <summary>
        /// Initializes a new instance of the RadFileExplorerListViewItem class
        /// </summary>
        public RadFileExplorerListItem()
        {
            InitializeFileExplorerListViewItem();

        }


        /// <summary>
        /// Initializes a new instance of the RadFileExplorerListViewItem class
        /// It uses the specified UI element to locate and internally set the underlying element to this specified one.
        /// </summary>
        public RadFileExplorerListItem(Element element)
            : base(element)
        {
            InitializeFileExplorerListViewItem();
        }


        /// <summary>
        /// Gets the search expression that points to this control
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return listViewItemLocator;
            }
        }


        /// <summary>
        /// Return the name of the specified FileExplorerListItem
        /// </summary>
        public string ItemName
        {
            get
            {
                // FirstOrDefault gives null when there is no title attribute, so reading Value
                // then throws a NullReferenceException.
                return Attributes.Where(x => x.Name.ToLower() == "title").FirstOrDefault().Value;
            }
        }


        /// <summary>
        /// Return the path of the specified FileExplorerListItem
        /// </summary>
        public string ItemPath
        {
            get
            {
                // The path is the src of the first grandchild, usually the thumbnail image; an
                // item without that structure throws.
                return this.ChildNodes[0].ChildNodes[0].Attributes.Where(x => x.Name.ToLower() == "src").FirstOrDefault().Value;
            }
        }


        /// <summary>
        /// Return a RadControlAssert object that can be used to assert conditions on this control.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            this.ValidateControl();
        }


        /// <summary>
        /// Initializes the RadFileExplorerListItem's locator
        /// </summary>
        void InitializeFileExplorerListViewItem()
        {
            // List items are found as anchors whose class contains rfeLink.
            listViewItemLocator = new HtmlFindExpression("class=~rfeLink",
                                                        "TagName=a");
        }
    }
}
