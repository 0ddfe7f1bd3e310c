using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.Drawing;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A class that represents PivotGrid Field
    /// </summary>
    public class PivotGridField : HtmlSpan
    {
        HtmlFindExpression fieldLocator;
        Element inputSort;
        Element anchorSort;
        Element inputFilter;
        Element anchorFilter;
        Element inputConetxtMenu;
        Element anchorConetxtMenu;

        /// <summary>
        /// Creates a new instance of the PivotGridField class.
        /// </summary>
        public PivotGridField()
            : base()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Creates a new instance of the PivotGridField class.
        /// </summary>
        public PivotGridField(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Locator expression used to find this field
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return fieldLocator;
            }
        }

        /// <summary>
        /// Gets the client side object locator relative to the RadControlAgent instance that is used in scripts.
        /// e.g. $find('radGrid1')
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets the uniqueName of the field.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return CallMethod<string>("get_uniqueName()");
            }
        }

        /// <summary>
        /// Gets whether the field is hidden.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return CallMethod<bool>("get_isHidden()");
            }
        }

        /// <summary>
        /// Gets the zoneIndex of the field.
        /// </summary>
        public int ZoneIndex
        {
            get
            {
                return CallMethod<int>("get_zoneIndex()");
            }
        }

        /// <summary>
        /// Gets the zoneType of the field.
        /// </summary>
        public PivotGridFieldZoneType ZoneType
        {
            get
            {
                // Client zone types are bit values: 1 for Filter, 2 for Aggregate, 4 for Column
                // and 8 for Row. Unknown values map to Filter.
                int type = CallMethod<int>("get_zoneType()");
                PivotGridFieldZoneType pivotZoneType;
                switch (type)
                {
                    case 1:
                        pivotZoneType = PivotGridFieldZoneType.Filter;
                        break;
                    case 2:
                        pivotZoneType = PivotGridFieldZoneType.Aggregate;
                        break;
                    case 4:
                        pivotZoneType = PivotGridFieldZoneType.Column;
                        break;
                    case 8:
                        pivotZoneType = PivotGridFieldZoneType.Row;
                        break;
                    default:
                        pivotZoneType = PivotGridFieldZoneType.Filter;
                        break;
                }
                return pivotZoneType;
            }
        }

        /// <summary>
        /// Gets the Owner PivotGrid ID.
        /// </summary>
        public string OwnerPivotGridId
        {
            get
            {
                return CallMethod<string>("get_owner().get_id()");
            }
        }

        /// <summary>
        /// Determines whether the current field belongs to ConfigurationPanel.
        /// </summary>
        public bool IsConfigurationPanelField
        {
            get
            {
                bool configPanelField;
                // The field counts as a panel field only if the client value parses as a boolean
                // and is true. A null or unparsable value gives false.
                bool tryParseSuccess = bool.TryParse(CallMethod<string>("_isConfigurationPanelField"), out configPanelField);
                return configPanelField && tryParseSuccess;
            }
        }

        /// <summary>
        /// Reorders the field. 
        /// </summary>
        /// <param name="zoneType">One of the following zone types: "Filter", "Aggregate", "Column", "Row"</param>
        /// <param name="zoneIndex">The new index of the field in the zone.</param>
        /// <returns>Returns whether the reorder is successfull.</returns>
        public bool Reorder(string zoneType, int zoneIndex)
        {
            // zoneType is placed straight into the script as a member name of the client enum, so
            // it must exactly match "Filter", "Aggregate", "Column" or "Row".
            return CallMethod<bool>(String.Format("tryReorder(Telerik.Web.UI.PivotGridFieldZoneType.{0},{1})", zoneType, zoneIndex));
        }

        /// <summary>
        /// Performs Drag and Drop operation on current field to drop it on the given drop point on the given drop control
        /// </summary>
        /// <param name="dropControl">The drop Control.</param>
        /// <param name="offsetReference">The drop point reference in the drop control</param>
        /// <param name="dropPoint">The drop point in the drop control</param>
        /// <param name="scrollToVisibleType">Determines the supressing scroll to visible when drag starts.</param>
        public void DragDrop(HtmlControl dropControl, OffsetReference offsetReference, Point dropPoint, ScrollToVisibleType scrollToVisibleType = ScrollToVisibleType.ElementTopAtWindowTop)
        {
            // The field is scrolled into view before dragging so the drag starts from a visible
            // point.
            this.ScrollToVisible(scrollToVisibleType);
            DragTo(dropControl, offsetReference, dropPoint);
        }

        /// <summary>
        /// Shows the field.
        /// </summary>
        public void Show()
        {
            CallMethod<bool>("show()");
        }

        /// <summary>
        /// Hides the field.
        /// </summary>
        public void Hide()
        {
            CallMethod<bool>("hide()");
        }

        /// <summary>
        /// Gets whether the field can be sorted.
        /// </summary>
        public bool CanSort
        {
            get
            {
                return inputSort != null || anchorSort != null;
            }
        }

        /// <summary>
        /// Gets whether the field has filter.
        /// </summary>
    public bool CanFilter
        {
            get
            {
                return inputFilter != null || anchorFilter != null;
            }
        }

        /// <summary>
        /// Clicks the sort anchor if present, otherwise the input button, and does nothing when the
        /// field has neither.
        /// </summary>
        public void Sort()
        {
            if (CanSort)
            {
                if (anchorSort != null)
                    anchorSort.As<HtmlAnchor>().MouseClick();
                else
                    CommonHelper.GetControl(inputSort).Click();
            }
        }

        public void ShowFilter()
        {
            if (CanFilter)
            {
                if (anchorFilter != null)
                    anchorFilter.As<HtmlAnchor>().MouseClick();
                else
                    CommonHelper.GetControl(inputFilter).Click();
            }
        }

        /// <summary>
        /// The context menu controls are looked up only for configuration panel fields, so on other
        /// fields this does nothing.
        /// </summary>
        public void ShowContextMenu()
        {
            if (inputConetxtMenu != null)
                CommonHelper.GetControl(inputConetxtMenu).Click();
            else if (anchorConetxtMenu != null)
                anchorConetxtMenu.As<HtmlAnchor>().MouseClick();
        }

        /// <summary>
        /// Gets the fields sort order
        /// </summary>
        public PivotGridFieldSortOrderType SortOrder
        {
            get
            {
                String inputCssClass = "";
                // Refresh is called first so the sort icon class matches the current DOM after a
                // sort postback.
                Refresh();
                if (inputSort == null && anchorSort == null)
                    return PivotGridFieldSortOrderType.None;
                if (inputSort == null)
                {
                    // The anchor class is normalised to the button form, for example "rpgIcon
                    // rpgSortAscIcon" becomes "rpgSortAsc". Any other class throws an exception
                    // instead of returning None.
                    inputCssClass = anchorSort.CssClassAttributeValue.Replace("rpgIcon ", "");
                    inputCssClass = inputCssClass.Replace("Icon", "");
                }
                else
                    inputCssClass = inputSort.CssClassAttributeValue;
                switch (inputCssClass)
                {
                    case "rpgSortAsc":
                        return PivotGridFieldSortOrderType.Ascending;
                    case "rpgSortDesc":
                        return PivotGridFieldSortOrderType.Descending;
                    default:
                        throw new InvalidOperationException("Unrecognized CssClass '" + inputCssClass + "'!");
                }
            }
        }

        /// <summary>
        /// Assigns a WebAii Element to the PivotGridField
        /// </summary>
        /// <param name="e">The WebAii Element to assign this RadControl with.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    if (this.BaseElement.ChildNodes.Count > 0)
                    {
                        inputSort = Find.ByCustom(button => button.ElementType == ElementType.Input &&
                                                                       button.CssClassAttributeValue.Contains("rpgSort"));
                        anchorSort = Find.ByCustom(button => button.ElementType == ElementType.Anchor &&
                                                                       button.CssClassAttributeValue.Contains("rpgSort"));
                        inputFilter = Find.ByCustom(button => button.ElementType == ElementType.Input &&
                                                                       button.CssClassAttributeValue.Contains("rpgFilter"));
                        anchorFilter = Find.ByCustom(button => button.ElementType == ElementType.Anchor &&
                                                                       button.CssClassAttributeValue.Contains("rpgFilter"));
                        // This makes an extra client call for each field that has child nodes.
                        if(IsConfigurationPanelField){
                            inputConetxtMenu = Find.ByCustom(button => button.ElementType == ElementType.Input &&
                                                                       button.CssClassAttributeValue.Contains("rpgItemContextMenu"));
                            anchorConetxtMenu = Find.ByCustom(button => button.ElementType == ElementType.Anchor &&
                                                                       button.CssClassAttributeValue.Contains("rpgItemContextMenu"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets an instance of RadControlAssert to do bussiness assertions. For framework use only.
        /// </summary>
        /// <returns>An instance of RadControlAssert.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #region Locators Initializers

        private void InitializeCellLocator()
        {
            // Fields are spans whose class contains rpgFieldItem. Spans with the rpgValues class
            // are excluded.
            fieldLocator = new HtmlFindExpression("class=~rpgFieldItem", "tagname=span", "class=!rpgValues");
        }

        #endregion
    }
}
