using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
	/// <summary>
	/// Encapsulates a RadListView client control
	/// </summary>
	public class RadListView : HtmlContainerControl
	{
        #region Fields

        private HtmlFindExpression listViewLocator;
	    private string listViewId;
	    private PredefinedLayoutType currentLayout;
        /// <summary>
        /// A span that carries the client component's id.
        /// </summary>
        private HtmlSpan clientObjectElement;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Constructor to be used when the control is used declaritivly
		/// (in conjunction with Find class)
		/// </summary>
		public RadListView()
		{
			InitializeListViewLocator();
        }

		/// <summary>
		/// Constructor used when wrapping an existing element with the control
		/// </summary>
		/// <param name="element"></param>
		public RadListView(Element element)
			: base(element)
		{
			InitializeListViewLocator();
		}

		#endregion Constructors

        #region Properties

        /// <summary>
		/// Returns a client side locator used to access the RadListView object in javascript.
        /// Includes the ID of the RadListView.
		/// </summary>
		public override string ClientSideLocator
		{
			get
			{
				return string.Format("$find('{0}')", listViewId);
			}
		}

        /// <summary>
		/// Returns a pagesCount for the RadListView 
        /// This value is vital only when paging is enabled on the server
		/// </summary>
		public int PageCount
		{
			get
			{
				return this.CallMethod<int>("get_pageCount()");
			}
		}

        /// <summary>
		/// Returns a pageSize for the RadListView 
        /// This value is vital only when paging is enabled on the server
		/// </summary>
		public int PageSize
		{
			get
			{
				return this.CallMethod<int>("get_pageSize()");
			}
		}

        /// <summary>
        /// Returns the current predefined layot the RadListView currenty uses.
        /// If the RadListView is used in custom mode - the return type is PredefinedLayoutType.Custom
        /// </summary>
        public PredefinedLayoutType CurrentLayout
        {
            get
            {
                return currentLayout;
            }
        }
        
		/// <summary>
		/// Find expression used to locate the instance of the control.
		/// </summary>
		public override IFindExpression LocatorExpression
		{
			get { return listViewLocator; }
		}

		/// <summary>
		/// Gets the Client ID of the RadListView component
		/// </summary>
		public string ClientId
		{
		    get { return listViewId; }
		}

		/// <summary>
		/// Client side object of the RadListView
		/// </summary>
		protected HtmlSpan ClientObjectElement
		{
			get { return clientObjectElement; }
		}

        #endregion Properties
        
        #region Methods

		/// <summary>
		/// Called by the framework when a control is wrapping an existing browser
		/// element.
		/// </summary>
		/// <param name="e"></param>
		public override void AssignElement(Element e)
		{
			base.AssignElement(e);

			try
			{
				if (ValidateControl())
				{   
					try
					{
						// The client side instance is used to get the ID of the control 
						// in the client DOM tree - it is the third child of the parent element
						clientObjectElement = this.BaseElement.Parent.Children[2].As<HtmlSpan>();
					}
					catch (System.Exception ex)
					{
						throw new InvalidOperationException(
							"Cannot locate the client object element of the ListView. RadListView wrapper is designed to work only with the predefined layouts of the control.", ex);
					}
					
					// Only when the span was found are listViewId and the layout set. Otherwise
					// ClientSideLocator formats a null id.
					if (clientObjectElement != null)
					{
						// extract the listViewId from the client object elment
						listViewId = this.clientObjectElement.ID;

						// we can identify the the current layout type using the 
						// normal rendering of the RadListView

						// the content of the RadListView is the first child of the wrapped div element
						Element wrapperElement = this.BaseElement.Children[0];

						// The layout is inferred from the tag of the first child. Any other tag
						// leaves currentLayout at its default value.
						switch (wrapperElement.TagName)
						{
							case "table":
								// list view is using single row layout - it is the only rendered table row
                                if (this.Find.AllByTagName("tr").Count == 1)
								{
									currentLayout = PredefinedLayoutType.SingleRow;
								}
								else
								{
									// grid layout - a single row with a grid instead of li elements
									currentLayout = PredefinedLayoutType.Grid;
								}
								break;

							case "ul":
								// list view using list-style-type: square for un-ordered lists
								currentLayout = PredefinedLayoutType.UnorderedList;
								break;

							case "ol":
								// list view using list-style-type: decimal for ordered lists
								currentLayout = PredefinedLayoutType.OrderedList;
								break;

							case "div":
								// when floated tiles are used, the generated css class contains floated word
								if (wrapperElement.CssClassAttributeValue.Contains("Floated"))
								{
									currentLayout = PredefinedLayoutType.FloatedTiles;
								}
								else
								{
									// when flow layout is used, the generated css class contains Flow word
									currentLayout = PredefinedLayoutType.Flow;
								}

								break;
						}
					}
				}
				else
				{
					// Custom is set only when validation fails. A failed span lookup does not set
					// it.
					currentLayout = PredefinedLayoutType.Custom;
				}
			}
			catch (System.Exception ex)
			{
				// Handle failure to assign specific to this control
				AssignFailed(ex);
				// continue throwing the exception to the find class
				throw;
			}
        }

		/// <summary>
		/// Initializes the ListView Locator.
		/// </summary>
		private void InitializeListViewLocator()
		{
			// Both conditions must hold: the class contains "RadListView_" and the tag is div.
			listViewLocator = new HtmlFindExpression(new string[] { "class=~RadListView_", "tagname=div" });
		}
		#endregion Methods
	}
}
