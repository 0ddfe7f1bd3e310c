using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.ListView
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorListView"/> component.
    /// </summary>
    public class TelerikBlazorListView : TelerikBlazorContainerControlBase
    {
        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorListView"/> control.
        /// </summary>
        public TelerikBlazorListView()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorListView"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorListView(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Gets the number of items in the listView.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                int itemsCount;
                // The result counts k-card elements in the first k-listview-content element; if
                // none can be counted, TryParse leaves the count at 0.
                string itemsCountString =
                    $"getElementsByClassName('{TelerikBlazorListViewConstants.ListViewContentClass}')[0].getElementsByClassName('{TelerikBlazorListViewConstants.ListViewCardClass}').length";
                int.TryParse(CallMethod<string>(itemsCountString), out itemsCount);
                return itemsCount;
            }
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik BlazorListView is a component composed of elements
        /// and the control should be identifiable by its master element attributes.
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListViewConstants.ListViewFindExpression);
            }
            else
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorListViewConstants.R32021ListViewFindExpression);
            }
        }
    }
}
