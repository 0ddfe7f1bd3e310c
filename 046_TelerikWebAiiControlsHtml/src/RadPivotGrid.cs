using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// RadPivotGrid for WebAii
    /// </summary>
    public class RadPivotGrid : HtmlContainerControl
    {
        HtmlFindExpression pivotGridLocator; //User for Locator

        public RadPivotGrid()
            : base()
        {
            InitializePivotGridLocator();
        }

        public RadPivotGrid(Element element)
            : base(element)
        {
            InitializePivotGridLocator();
        }

        /// <summary>
        /// Sets/gets the filter used to locate the RadPivotGrid on the
        /// html page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return pivotGridLocator; //Use to locate RadPivotGrid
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
                // The client object is looked up by element ID, so this only works once an element
                // with an ID has been assigned.
                return String.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets the RadPivotGrid pager.
        /// </summary>
        public PivotGridPager Pager
        {
            get
            {
                return this.Find.ByAttributes<PivotGridPager>("class=~rpgPager");
            }
        }

        /// <summary>
        /// Determines whether this PivotGrid Zone Settings context menu is enabled.
        /// </summary>
        public bool EnableZoneContextMenu
        {
            get
            {
                // CallMethod gets false as its fallback value, so the flag is never thrown for.
                return CallMethod<bool>("_enableZoneContextMenu", false);
            }
        }

        /// <summary>
        /// Determines whether PivotGrid fields drag&drop capabilities are enabled.
        /// </summary>
        public bool EnableFieldsDragDrop
        {
            get
            {
                return CallMethod<bool>("_enableFieldsDragDrop", false);
            }
        }

        /// <summary>
        /// Gets the PivotGrid count of fields.
        /// </summary>
        public int FieldsCount
        {
            get
            {
                // The count comes from the client fields array and includes hidden fields and
                // fields in every zone.
                return CallMethod<int>("get_fields().length", 0);
            }
        }

        /// <summary>
        /// Gets the PivotGrid filter zone fields count.
        /// </summary>
        public int FilterFieldsCount
        {
            get
            {
                return GetFieldsCountByType(PivotGridFieldZoneType.Filter);
            }
        }

        /// <summary>
        /// Gets the PivotGrid aggregate zone fields count.
        /// </summary>
        public int AggregateFieldsCount
        {
            get
            {
                return GetFieldsCountByType(PivotGridFieldZoneType.Aggregate);
            }
        }

        /// <summary>
        /// Gets the PivotGrid column zone fields count.
        /// </summary>
        public int ColumnFieldsCount
        {
            get
            {
                return GetFieldsCountByType(PivotGridFieldZoneType.Column);
            }
        }

        /// <summary>
        /// Gets the PivotGrid row zone fields count.
        /// </summary>
        public int RowFieldsCount
        {
            get
            {
                return GetFieldsCountByType(PivotGridFieldZoneType.Row);
            }
        }

        /// <summary>
        /// Gets the PivotGrid hidden fields count.
        /// </summary>
        public int HiddenFieldsCount
        {
            get
            {
                // The script counts the fields whose get_isHidden() is truthy. The typeof test is
                // always true, so only the second condition decides.
                string script = String.Format(@"(function(){{var ar = $find('{0}').get_fields();var hidden = 0;for(var i=0;i<ar.length;i++){{if(typeof ar[i].get_isHidden() != null && ar[i].get_isHidden()){{hidden++}}}}return hidden;}})()", ID);
                return OwnerBrowser.Actions.InvokeScript<int>(script);
            }
        }

        private int GetFieldsCountByType(PivotGridFieldZoneType fieldType)
        {
            // The script builds a sparse array indexed by the client zone type, where each slot
            // holds a field count. The join leaves slots with no fields empty, so with Column and
            // Row fields only, for example, the result is ";;;2;;;;1".
            string script = String.Format(
                @"(function(){{var ar = $find('{0}').get_fields();var strAr = [];for(var i=0;i<ar.length;i++){{if(typeof strAr[ar[i].get_zoneType()] === 'undefined'){{strAr[ar[i].get_zoneType()] = 0;}}strAr[ar[i].get_zoneType()]++;}}return strAr.join(';');}})()", ID);
            string strRes = OwnerBrowser.Actions.InvokeScript<string>(script);
            // A null script result is treated as no fields.
            if (strRes == null)
                return 0;
            string[] res = strRes.Split(new char[] { ';' });
            // The enum value is used directly as the array index. An index past the end or an
            // empty slot means zero fields in that zone.
            return (res.Length > (int)fieldType && res[(int)fieldType] != String.Empty) ? Convert.ToInt32(res[(int)fieldType]) : 0;
        }

        /// <summary>
        /// This value is set once, in AssignElement, and is not refreshed if the page changes.
        /// </summary>
        bool isVerticalScrollingEnabled = false;
        public bool IsVerticalScrollingEnabled
        {
            get
            {
                return isVerticalScrollingEnabled;
            }
        }

        /// <summary>
        /// The layout is read from the CSS class in AssignElement. It stays at its default until an
        /// element is assigned.
        /// </summary>
        PivotGridLayout layout;
        public PivotGridLayout Layout
        {
            get
            {
                return layout;
            }
        }

        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Client render mode codes map 1 to Classic, 2 to Lightweight, 3 to Native and
                    // 4 to Mobile. Any other code falls back to Classic.
                    int radControlsRenderMode = CallMethod<int>("get_renderMode()");
                    RenderMode renderMode = RenderMode.Classic;
                    switch (radControlsRenderMode)
                    {
                        case 1:
                            return RenderMode.Classic;
                        case 2:
                            return RenderMode.Lightweight;
                        case 3:
                            return RenderMode.Native;
                        case 4:
                            return RenderMode.Mobile;
                        default:
                            return renderMode;
                    }
                }
                catch (Exception ex)
                {
                    // A failed client call is reported as Classic, and every other exception is
                    // rethrown.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        #region Methods
        /// <summary>
        /// Assigns a WebAii Element to the RadPivotGrid
        /// </summary>
        /// <param name="e">The WebAii Element to assign this RadControl with.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    InitializeVerticalScrollingEnabled();
                    // Compact is checked before Outline, so a class holding both yields Compact. A
                    // class holding neither yields Tabular.
                    SetLayout();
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
        /// <returns>
        /// An instance of RadControlAssert.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        private void InitializeVerticalScrollingEnabled()
        {
            HtmlFindExpression findVerticalDiv = new HtmlFindExpression("class=~rpgVerticalScrollDiv", "TagName=div", "id=?_Vertical");
            // The grid counts as vertically scrolling when a div with the rpgVerticalScrollDiv
            // class and an ID ending in "_Vertical" is present.
            isVerticalScrollingEnabled = this.Find.ByExpression<HtmlDiv>(findVerticalDiv) == null ? false : true;
        }

        private void SetLayout()
        {
            if(this.BaseElement.CssClassAttributeValue.Contains("rpgCompact"))
                layout = PivotGridLayout.Compact;
            else 
                if(this.BaseElement.CssClassAttributeValue.Contains("rpgOutline"))
                    layout = PivotGridLayout.Outline;
                else
                    layout = PivotGridLayout.Tabular;
        }

        #region Html locators initializors

        private void InitializePivotGridLocator()
        {
            // The grid is a div whose class contains "RadPivotGrid RadPivotGrid_" (the skin suffix
            // follows). The rpgFieldsContainer exclusion stops the locator from matching the
            // fields container, which carries a similar class.
            this.pivotGridLocator = new HtmlFindExpression("class=~RadPivotGrid RadPivotGrid_", "class=!rpgFieldsContainer", "tagname=div");
        }

        #endregion
        #endregion
    }
}
