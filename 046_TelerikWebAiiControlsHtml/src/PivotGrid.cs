/*
 * Wraps the pivot grid's configuration panel, its field containers and its filter, row and column
 * zones as WebAii test controls. Each class sets a find expression in its constructors. Its
 * AssignElement override then caches nested elements or field lists, but only once the element
 * passes ValidateControl. Panel properties read client-side state through CallMethod on the
 * component found by $find with the panel ID. Update, Defer and ChangeLayout click the elements
 * cached during AssignElement. The zone subclasses differ only in the cell class they match,
 * except the rows zone, which collects fields from its whole parent row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html.Design.PivotGrid;


namespace Telerik.WebAii.Controls.Html
{
    [ControlGenerator(typeof(PivotGridGenerator), GeneratorLocation.End)]
    public class PivotGridConfigurationPanel : HtmlDiv
    {
        /// <summary>
        /// Built by InitializeCellLocator in both constructors and handed out as LocatorExpression.
        /// </summary>
        ArtOfTest.WebAii.Core.HtmlFindExpression panelLocator = null;
        /// <summary>
        /// These three are filled by AssignElement and stay null until a validated element with an
        /// rpgUpdate div is assigned. While one is null, the matching Update, Defer or ChangeLayout
        /// call does nothing.
        /// </summary>
        Element _updateButton;
        Element _deferCheckBox;
        Element _changeLayoutButton;

        public PivotGridConfigurationPanel()
            :
            base()
        {
            InitializeCellLocator();
        }

        public PivotGridConfigurationPanel(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return panelLocator; } // get
        }

        /// <summary>
        /// The CallMethod-based properties below depend on this locator resolving the client
        /// component from the element ID.
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')",this.ID); } 
        }

        #endregion

        #region Public members
        public Element UpdateButton { get { return _updateButton; } }

        public Element DeferCheckBox { get { return _deferCheckBox; } }

        public Element ChangeLayoutButton { get { return _changeLayoutButton; } }

        public PivotGridConfigurationPanelLayoutType LayoutType
        {
            get
            {
                PivotGridConfigurationPanelLayoutType layoutType;
                // Reads the numeric layout code from the client object and maps 1, 2, 4 and 8 to
                // Stacked, SideBySide, TwoByTwo and OneByFour; for example, a code of 4 gives
                // TwoByTwo.
                int type = this.CallMethod<int>("get_layoutType()");              

                switch (type)
                {
                    case 1:
                        layoutType = PivotGridConfigurationPanelLayoutType.Stacked;
                        break;
                    case 2:
                        layoutType = PivotGridConfigurationPanelLayoutType.SideBySide;
                        break;
                    case 4:
                        layoutType = PivotGridConfigurationPanelLayoutType.TwoByTwo;
                        break;
                    case 8:
                        layoutType = PivotGridConfigurationPanelLayoutType.OneByFour;
                        break;
                    // Any other code, such as 0 or a combined value like 3, falls back to Stacked.
                    default:
                        layoutType = PivotGridConfigurationPanelLayoutType.Stacked;
                        break;
                }
                return layoutType;  
            }
        }

        /// <summary>
        /// Evaluated as a chained client call: first the panel's owner component, then that
        /// component's id.
        /// </summary>
        public string OwnerPivotGridId
        {
            get
            {
                // the id of the owning pivot grid
                return this.CallMethod<string>("get_owner().get_id()");
            }
        }

        public bool DragDropEnabled
        {
            get
            {
                // Reads the client field directly rather than through a getter method, as does
                // FieldsContextMenuEnabled.
                return this.CallMethod<bool>("_enableDragDrop");
            }
        }

        public bool FieldsContextMenuEnabled
        {
            get
            {
                return this.CallMethod<bool>("_enableFieldsContextMenu");                
            }
        }

        public bool DeferLayoutUpdate
        {
            get
            {
                return this.CallMethod<bool>("get_isDeferedLayoutUpdate()");
            }
        }

        /// <summary>
        /// If CommonHelper.GetControl returns a wrapper for the cached element, that wrapper is
        /// clicked; otherwise the element is clicked as an HtmlButton.
        /// </summary>
        public void Update()
        {
            if (UpdateButton != null)
            {
                if (CommonHelper.GetControl(UpdateButton) == null)
                {
                    UpdateButton.As<HtmlButton>().Click();
                }
                else
                {
                    CommonHelper.GetControl(UpdateButton).Click();
                }
            }
        }

        /// <summary>
        /// The click is a real desktop mouse click at the element's screen rectangle, so the
        /// element is scrolled into view first. The cached element may be the label fallback chosen
        /// in AssignElement rather than the checkbox itself.
        /// </summary>
        public void Defer()
        {            
            if (DeferCheckBox != null)
            {                
                base.OwnerBrowser.Actions.ScrollToVisible(DeferCheckBox);                
                base.OwnerBrowser.Desktop.Mouse.Click(MouseClickType.LeftClick, DeferCheckBox.GetRectangle());
            }
        }

        /// <summary>
        /// Makes the same wrapper-or-HtmlButton choice as Update, but calls MouseClick instead of
        /// Click.
        /// </summary>
        public void ChangeLayout()
        {
            if (_changeLayoutButton != null)
            {
                HtmlControl changeLayoutControl = CommonHelper.GetControl(_changeLayoutButton);
                if (changeLayoutControl == null)
                {
                    _changeLayoutButton.As<HtmlButton>().MouseClick();
                }
                else
                {
                    changeLayoutControl.MouseClick();
                }
            }
        }


        /// <summary>
        /// Runs after base.AssignElement so that every Find call searches inside the newly assigned
        /// element. Any exception is passed to AssignFailed and then rethrown unchanged.
        /// </summary>
        public override void AssignElement(Element e)
        {           
            base.AssignElement(e);

            try
            {
                // When the result is validated, we search for nested elements inside
                if (ValidateControl())
                {
                    // All three nested lookups depend on finding this rpgUpdate div. If it is
                    // absent, the cached buttons keep their earlier values.
                    HtmlDiv updateDiv = Find.ByExpression<HtmlDiv>(new HtmlFindExpression("class=rpgUpdate", "tagname=div"));

                    // Make sure to search in panel. _updateToolbar class etc is not sufficient.
                    if(updateDiv != null)
                    {
                        // Both the id suffix and the CSS class must match; for example, an id of
                        // 'Pivot1_ConfigurationPanel_UpdateButton' with a class containing
                        // rpgUpdateButton.
                        _updateButton = updateDiv.Find.ByCustom(delegate(Element button){ 
                            return button.IdAttributeValue.EndsWith("_ConfigurationPanel_UpdateButton")  
                               && button.CssClassAttributeValue.Contains("rpgUpdateButton"); });

                        // Unlike the update button and the checkbox, this one is searched across
                        // the whole panel rather than inside the update div.
                        _changeLayoutButton = Find.ByCustom(delegate(Element button){ 
                            return button.IdAttributeValue.EndsWith("_ConfigurationPanel_ChangeLayoutButton")
                               && button.CssClassAttributeValue.Contains("rpgChangeLayout"); });

                        _deferCheckBox = updateDiv.Find.ByCustom(delegate(Element button) { 
                            return button.IdAttributeValue.EndsWith("_ConfigurationPanel_DeferLayoutUpdateCheckBox")
                             && button.CssClassAttributeValue.Contains("rpgFilter"); });

                        // Falls back to the label whose for attribute matches
                        // _DeferLayoutUpdateCheckBox, either when no checkbox matched or when the
                        // match carries rfdRealInput.
                        if (_deferCheckBox == null || _deferCheckBox.CssClassAttributeValue.Contains("rfdRealInput"))
                        {
                            // for newer versions of radgrid design the fields are listed as label tags with class rfdRealInput
                            _deferCheckBox = updateDiv.Find.ByExpression(new HtmlFindExpression("tagname=label", "for=?_DeferLayoutUpdateCheckBox"));
                        }
                    }
                }
            }
            catch (Exception error)
            {
                AssignFailed(error);
                throw;
            }
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        #region Private members
        private void InitializeCellLocator()
        {
            // All three conditions must hold: a div tag, a class containing rpgConfigurationPanel,
            // and an id matching the ?_ConfigurationPanel pattern.
            panelLocator = new ArtOfTest.WebAii.Core.HtmlFindExpression(new string[] { "class=~rpgConfigurationPanel", "tagname=div", "id=?_ConfigurationPanel" });
          
        }
        #endregion

    }

    /// <summary>
    /// Represents one div of fields in the configuration panel. Its kind comes from the parent
    /// div's CSS class and its count from the fields found under it.
    /// </summary>
    [Serializable]
    public class ConfigurationPanelFieldsContainer : HtmlDiv
    {
        #region Protected members
               
        /// <summary>
        /// Public, and reassigned by InitializeCellLocator from every constructor;
        /// LocatorExpression returns it.
        /// </summary>
        public HtmlFindExpression locator = null;

        List<PivotGridField> fields;
        /// <summary>
        /// Set in AssignElement only when the parent div has a non-empty class; otherwise it keeps
        /// its previous value, which starts as the enum default.
        /// </summary>
        FieldType containerType;       
        /// <summary>
        /// Computed once in AssignElement, so FieldsCount is not recalculated when Fields is later
        /// replaced through the setter.
        /// </summary>
        int fieldsCount;

        #endregion

        public ConfigurationPanelFieldsContainer()
            : base()
        {
            InitializeCellLocator();
        }

        public ConfigurationPanelFieldsContainer(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return locator; } //get
        }

        #endregion

        #region Public members

        public int FieldsCount { get { return fieldsCount; } }

        public List<PivotGridField> Fields
        {
            get { return fields; }
            set { fields = value; }
        }
        public FieldType ContainerType
        {
            get { return containerType; }
            set { containerType = value; }
        }              

        public override void AssignElement(Element e)
        {            
            base.AssignElement(e);            

            try
            {      
                // When the result is validated, we search for nested elements inside
                if (ValidateControl())
                {                    
                    // Collects every PivotGridField under the container, hidden ones included; the
                    // hidden filter is applied only when counting.
                    Fields = Find.AllControls<PivotGridField>().ToList();

                    // Get class of a div 'parent'
                    string className = Parent<HtmlDiv>().BaseElement.CssClassAttributeValue;

                    // The parent class must equal one of the names exactly, so a parent with extra
                    // classes, such as 'rpgRowFieldsContainer other', is treated as Hidden. After
                    // that, fieldsCount counts every field for AllVisible but only fields with
                    // IsHidden false for any other type. For example, with 5 fields of which 2 are
                    // hidden, a row container reports 3 and an all-fields container reports 5.
                    if (!string.IsNullOrEmpty(className))
                    {
                        switch (className)
                        {
                            case "rpgAggregateFieldsContainer":
                                ContainerType = FieldType.Aggregate;
                                break;
                            case "rpgColumnFieldsContainer":
                                ContainerType = FieldType.Column;
                                break;
                            case "rpgRowFieldsContainer":
                                ContainerType = FieldType.Row;
                                break;
                            case "rpgFilterFieldsContainer":
                                ContainerType = FieldType.Filter;
                                break;
                            case "rpgAllFieldsContainer":
                                ContainerType = FieldType.AllVisible;
                                break;                            
                            default:
                                ContainerType = FieldType.Hidden;
                                break;
                        }
                    }

                    // Count fields
                    fieldsCount = ContainerType == FieldType.AllVisible ? Fields.Count() : Fields.Where(f=>f.IsHidden == false).Count();              

                }                
            }
            catch (Exception error)
            {
                AssignFailed(error);
                throw;
            }
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        #region Private members
        /// <summary>
        /// Matches any div whose class contains rpgFieldsContainer, so all container kinds share
        /// one locator and are told apart only after assignment.
        /// </summary>
        protected void InitializeCellLocator()
        {
            HtmlFindExpression fields = new HtmlFindExpression(
                  new string[] { "class=~rpgFieldsContainer", "tagname=div" });

            locator = fields;            
        }
        #endregion
    }

    /// <summary>
    /// A filter zone is a td whose class contains rpgFilterZone; its fields come from the base
    /// AssignElement.
    /// </summary>
    [Serializable]
    public class PivotGridFilterZone : PivotGridZone
    {
        protected override void InitializeCellLocator()
        {
            cellLocator =
                    new HtmlFindExpression(
                    new string[] { "class=~rpgFilterZone", "tagname=td" });
        }
    }

    /// <summary>
    /// Base class for the zone cells. Each subclass assigns cellLocator in InitializeCellLocator,
    /// which the base constructors call before the subclass constructor body runs.
    /// </summary>
    [Serializable]
    public abstract class PivotGridZone : HtmlTableCell
    {
        #region Protected members
               
        public HtmlFindExpression cellLocator = null;
        List<PivotGridField> fields;

        #endregion

        public PivotGridZone()
            :
            base()
        {
            // Before we go any further, initialize the control locator.
            InitializeCellLocator();
        }

        public PivotGridZone(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Because this runs from the base constructor, an override cannot rely on fields that the
        /// subclass's own constructor sets.
        /// </summary>
        protected abstract void InitializeCellLocator();

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return cellLocator; } //get
        }

        #endregion

        #region Public members

        /// <summary>
        /// Counts the cached Fields list, so the number reflects the last AssignElement or the last
        /// value set through the Fields setter.
        /// </summary>
        public int FieldsCount { get { return Fields.Count; } }

        public List<PivotGridField> Fields
        {
            get { return fields; }
            set { fields = value; }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // When the result is validated, we search for nested elements inside
                if (ValidateControl())
                {
                    // Collects only the fields nested inside this cell.
                    Fields = Find.AllControls<PivotGridField>().ToList();
                }                
            }
            catch (Exception error)
            {
                AssignFailed(error);
                throw;
            }
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion
    }

    /// <summary>
    /// Unlike the other zones, the row zone takes its fields from the enclosing table row rather
    /// than from the cell.
    /// </summary>
    [Serializable]
    public class PivotGridRowsZone : PivotGridZone
    {
        /// <summary>
        /// Reports the cell's position within its row, as given by CellIndex.
        /// </summary>
        public int Index { get { return CellIndex; } }
        
        public override void AssignElement(Element e)
        {
            // The base call has already filled Fields from the cell alone. That list is then
            // replaced with fields from the parent HtmlTableRow, which can include fields in other
            // cells of the same row.
            base.AssignElement(e);
            try
            {
                // When the result is validated, we search for nested elements inside
                if (ValidateControl())
                {
                    Fields = Parent<HtmlTableRow>().Find.AllControls<PivotGridField>().ToList();                       
                }
            }
            catch (Exception error)
            {
                AssignFailed(error);
                throw;
            }            
        }

        protected override void InitializeCellLocator()
        {
            cellLocator =
                new HtmlFindExpression(
                new string[] { "class=~rpgRowsZone", "tagname=td" });
        }
    }

    [Serializable]
    public class PivotGridColumnsZone : PivotGridZone
    {
        protected override void InitializeCellLocator()
        {
            cellLocator =
                    new HtmlFindExpression(
                    new string[] { "class=~rpgColumnsZone", "tagname=td" });
        }
    }
}
