/*
 * Records and replays user actions on a pivot grid as steps in a recorded web test. Each action
 * class stores the values captured when the step was recorded, in serializable properties. It uses
 * those values three ways: to build a readable Description, to repeat the step in a live browser
 * by wrapping ControlElement in a pivot-grid control type, and, in ToCode, to emit a matching
 * method call into the test code file. The constructors that take an element register that same
 * wrapper type under ControlName. The fields-container translator can locate its element and offer
 * a verification, but it turns no captured browser command into an action.
 */
using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    #region Shared

    /// <summary>
    /// Represent an action when drag-dropping a PivotGridField
    /// </summary>
    [Serializable]
    [DataContract(Name = "DragDropFieldAction")]
    public class DragDropFieldAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Captured name of the dragged field; used in Description and nowhere in Execute.
        /// </summary>
        private string uniqueName;
        /// <summary>
        /// Target position inside the destination zone. Execute compares it with the ZoneIndex
        /// values of the fields already in that zone to pick where to drop; ToCode passes it to
        /// Reorder.
        /// </summary>
        private int index;
        /// <summary>
        /// Destination zone. Execute uses it to choose which zone cell to find in the grid, and
        /// ToCode passes its enum name to Reorder.
        /// </summary>
        private PivotGridFieldZoneType zoneType;
        /// <summary>
        /// When true, Execute drags the field into the configuration window's fields container and
        /// ignores zoneType and index.
        /// </summary>
        private bool isHideAction;

        #endregion
        #region Constructors

        /// <param name="fieldElement">
        /// The Field element.
        /// </param>
        /// <param name="uniqueName">
        /// The unique name of the source field. The value is used only for description.
        /// </param>
        /// <param name="index">
        /// The drop index of the field. The value is used only for description.
        /// </param>
        /// <param name="zoneType">
        /// The drop zone type. The value is used only for description.
        /// </param>
        public DragDropFieldAction(Element fieldElement, string uniqueName, int index, PivotGridFieldZoneType zoneType)
            : base("RadPivotField", fieldElement)
        {
            this.uniqueName = uniqueName;
            this.index = index;
            this.zoneType = zoneType;
            
            // Associates ControlName with the PivotGridField wrapper, the type that Execute
            // converts ControlElement into and that ToCode names in the generated call.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
            
        }

        /// <param name="fieldElement">
        /// The Field element.
        /// </param>
        /// <param name="uniqueName">
        /// The unique name of the source field. The value is used only for description.
        /// </param>
        /// <param name="isHideAction">
        /// Flag for hide action. The value is used only for description.
        /// </param>
        public DragDropFieldAction(Element fieldElement, string uniqueName, bool isHideAction)
            : base("RadPivotField", fieldElement)
        {
            this.uniqueName = uniqueName;
            // A hide action never moves the field into a zone, so the zone is fixed at Filter only
            // to give the property a value; index stays 0.
            this.zoneType = PivotGridFieldZoneType.Filter;
            this.isHideAction = isHideAction;

            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Leaves every field at its default (null name, index 0, the enum's zero value, not a hide
        /// action) and adds no entry to TargetsCustomControlTypes, unlike the two constructors
        /// above.
        /// </summary>
        public DragDropFieldAction()
        {

        }

        #endregion
        #region Properties

        /// <summary>
        /// The unique name of the source field. The value is used only for description.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [ReadOnly(true)]
        [Description("The unique name of the source field. The value is used only for description.")]
        public string UniqueName
        {
            get
            {
                return this.uniqueName;
            }
            set
            {
                this.uniqueName = value;

                // Each setter raises a change notification named after the property, so a property
                // editor bound to this action sees the new value.
                OnPropertyChanged("UniqueName");
            }
        }

        /// <summary>
        /// The drop index of the field. The value is used only for description.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The drop index of the field. The value is used only for description.")]
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;

                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// The drop zone type. The value is used only for description.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Category("Behavior")]
        [Description("The drop zone type. The value is used only for description.")]
        public PivotGridFieldZoneType ZoneType
        {
            get
            {
                return this.zoneType;
            }
            set
            {
                this.zoneType = value;

                OnPropertyChanged("ZoneType");
            }
        }

        /// <summary>
        /// Flag for hide action. The value is used only for description.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [ReadOnly(true)]
        [Description("Flag for hide action. The value is used only for description.")]
        public bool IsHideAction
        {
            get
            {
                return this.isHideAction;
            }
            set
            {
                this.isHideAction = value;

                OnPropertyChanged("IsHideAction");
            }
        }

        /// <summary>
        /// Returns the action description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Only the hide flag chooses the wording. For example, moving field "Year" to
                // index 2 of the Row zone gives "move field 'Year' to position '2' in the Row
                // zone.".
                if (IsHideAction)
                {
                    return string.Format("hide field '{0}'.", UniqueName);
                }
                else
                {
                    return string.Format("move field '{0}' to position '{1}' in the {2} zone.", UniqueName, Index.ToString(), ZoneType.ToString());
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Executes the action
        /// </summary>
        /// <param name="browser">The browser on which the action is executed.</param>
        public override void Execute(Browser browser)
        {
            // Both branches drive the live field through this wrapper, so ControlElement must be
            // an element that PivotGridField can wrap.
            PivotGridField uiField = ControlElement.As<PivotGridField>();

            if (IsHideAction)
            {
                // The window is matched by an id that contains the owning RadPivotGrid's ID, so
                // the grid's configuration window must already be open and present in the page.
                RadWindow window = uiField.OwnerBrowser.Find.ByExpression<RadWindow>("id=~" + uiField.Parent<RadPivotGrid>().ID);
                
                // The fields container is searched only inside that window, by a class that
                // contains rpgFieldsContainer.
                HtmlDiv fieldsContainer = window.Find.ByExpression<HtmlDiv>("class=~rpgFieldsContainer");
                // If the container is missing or hidden, nothing is dragged and Execute returns
                // without an error.
                if (fieldsContainer != null && fieldsContainer.IsVisible())
                {
                    // Drops 5 pixels right of and below the container's top-left corner, just
                    // inside its edge.
                    uiField.DragDrop(fieldsContainer, OffsetReference.TopLeftCorner, new System.Drawing.Point(5, 5));
                }
            }
            else
            {
                // Default drop placement is 3 pixels past the top-right corner of the chosen
                // element, which lands just after it; later branches may switch to the top-left
                // corner or flip the horizontal offset.
                System.Drawing.Point dropOffset = new System.Drawing.Point(3, 3);
                OffsetReference zoneOffsetReference = OffsetReference.TopRightCorner;
                // Stays null except for Row moves; it holds the cell offered for dropping when the
                // rows area has no zone cell.
                HtmlTableCell rowsCell = null;

                // The grid is looked up by the id the field stores for its owner, not by walking
                // up the DOM as the hide path does.
                RadPivotGrid grid = uiField.OwnerBrowser.Find.ById<RadPivotGrid>(uiField.OwnerPivotGridId);
                PivotGridZone destinationZone;
                // Each zone is a table cell whose class contains a zone-specific marker. An
                // unknown ZoneType leaves destinationZone null, and then nothing happens unless it
                // is a Row move.
                switch (ZoneType)
                {
                    case PivotGridFieldZoneType.Aggregate:
                        destinationZone = grid.Find.ByExpression<PivotGridAggregatesZone>(new HtmlFindExpression("tagname=td", "class=~rpgDataZone"));
                        break;
                    case PivotGridFieldZoneType.Row:
                        destinationZone = grid.Find.ByExpression<PivotGridRowsZone>(new HtmlFindExpression("tagname=td", "class=~rpgRowsZone"));
                        // Searched on every Row move, but only used below when no rows zone cell
                        // is found.
                        rowsCell = grid.Find.ByExpression<HtmlTableCell>(new HtmlFindExpression("id=~_DropFieldHereCell"));
                        break;
                    case PivotGridFieldZoneType.Column:
                        destinationZone = grid.Find.ByExpression<PivotGridColumnsZone>(new HtmlFindExpression("tagname=td", "class=~rpgColumnsZone"));
                        break;
                    case PivotGridFieldZoneType.Filter:
                        destinationZone = grid.Find.ByExpression<PivotGridFilterZone>(new HtmlFindExpression("tagname=td", "class=~rpgFilterZone"));
                        break;
                    default:
                        destinationZone = null;
                        break;
                };

                // Fallback for an empty rows area: the field is dropped at the top-left of the
                // drop-here cell, offset (3,3), and the zone logic below is skipped.
                if (destinationZone == null && ZoneType == PivotGridFieldZoneType.Row && rowsCell != null)
                {
                    uiField.DragDrop(rowsCell, OffsetReference.TopLeftCorner, dropOffset);
                }

                // From here, the drop target depends on whether the zone already holds fields and
                // whether the field is moving within its own zone.
                if (destinationZone != null)
                {
                    // An empty zone has no neighbour to position against, so the field goes
                    // straight into the zone.
                    if (destinationZone.FieldsCount > 0)
                    {
                        var fields = destinationZone.Fields;

                        HtmlControl base_element;

                        // A reorder within the same zone counts the dragged field among the
                        // neighbours, so the target position is compared with its current
                        // ZoneIndex. A move from another zone only inserts before or after
                        // existing fields.
                        if (uiField.ZoneType == ZoneType)
                        {
                            // Same-zone cases are tried in order. Past the highest ZoneIndex, drop
                            // after the last field. Below the lowest, drop at the zone's start.
                            // Moving right, drop after the field now at the target index.
                            // Otherwise, drop just before it. Example with fields at 0, 1 and 2:
                            // moving field 0 to index 2 drops after field 2; moving field 2 to
                            // index 0 falls to the last case and drops left of field 0.
                            if (Index > fields.OrderBy(f => f.ZoneIndex).Last().ZoneIndex)
                            {
                                // The top-right reference with offset (3,3) places the field just
                                // after the last field.
                                base_element = fields.OrderBy(f => f.ZoneIndex).Last();
                            }
                            else if (Index < fields.OrderBy(f => f.ZoneIndex).First().ZoneIndex)
                            {
                                // The zone's own top-left corner is used so the field lands ahead
                                // of every existing field.
                                base_element = destinationZone;
                                zoneOffsetReference = OffsetReference.TopLeftCorner;
                            }
                            else if (uiField.ZoneIndex < Index)
                            {
                                // Uses the backing field, which holds the same value as Index.
                                // Dropping past this field's top-right corner puts the moved field
                                // after it, which is the target slot once the field leaves its
                                // earlier position.
                                base_element = fields.FirstOrDefault(f => f.ZoneIndex == index);
                            }
                            else
                            {
                                // Reached when the field moves left, or when Index equals its own
                                // ZoneIndex; the field at the target index becomes the anchor.
                                base_element = fields.FirstOrDefault(f => f.ZoneIndex == index);
                                // A negative x with the top-left reference drops 3 pixels left of
                                // the anchor field, so the moved field lands just before it.
                                dropOffset = new System.Drawing.Point(-3, 3);
                                zoneOffsetReference = OffsetReference.TopLeftCorner;
                            }
                        }
                        else
                        {
                            // Cross-zone cases use <= at the low end, because inserting at the
                            // lowest index needs the zone's start. Otherwise the field goes after
                            // the one just before the target index. Example with fields at 0, 1
                            // and 2 and Index 2: the anchor is field 1, and the new field lands
                            // between fields 1 and 2.
                            if (Index > fields.OrderBy(f => f.ZoneIndex).Last().ZoneIndex)
                            {
                                // A target beyond every existing index appends after the last
                                // field, at its top-right corner.
                                base_element = fields.OrderBy(f => f.ZoneIndex).Last();
                            }
                            else if (Index <= fields.OrderBy(f => f.ZoneIndex).First().ZoneIndex)
                            {
                                // The field lands at the start of the zone, ahead of the field
                                // currently at the lowest index.
                                base_element = destinationZone;
                                zoneOffsetReference = OffsetReference.TopLeftCorner;
                            }
                            else
                            {
                                // The anchor is the field one position before the target, with the
                                // default top-right reference, so the new field takes the target
                                // slot.
                                base_element = fields.FirstOrDefault(f => f.ZoneIndex == index - 1);
                            }
                        }

                        // A single drag for every non-empty-zone case, using the anchor, the
                        // corner and the offset chosen above.
                        uiField.DragDrop(base_element, zoneOffsetReference, dropOffset);
                    }
                    else
                    {
                        // Drops near the zone's top-left corner, offset (3,3).
                        uiField.DragDrop(destinationZone, OffsetReference.TopLeftCorner, dropOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Describes the action in the test code file.
        /// </summary>
        public override void ToCode()
        {
            // The base output comes first, then a call on the PivotGridField wrapper: Hide for
            // hide actions, Reorder for moves.
            base.ToCode();
            if (this.IsHideAction)
            {
                this.InvokeMethod(
                    ControlName,
                    typeof(PivotGridField),
                    true,
                    "Hide");
            }
            else
            {
                // Reorder gets the zone as its enum name (a string) plus the index, the same two
                // values Execute uses to position the drop.
                this.InvokeMethod(
                    ControlName,
                    typeof(PivotGridField),
                    true,
                    "Reorder",
                    this.ZoneType.ToString(),
                    this.Index);
            }
        }

        #endregion
    }

    #endregion

    #region PivotGridField

    /// <summary>
    /// Represent a command to sort a PivotGridField.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PivotGridFieldSortAction")]
    public class PivotGridFieldSortAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Only feeds Description; Execute and ToCode sort the element the action targets, whatever
        /// this name holds.
        /// </summary>
        private string fieldName;

        #endregion
        #region Constructors

        /// <param name="field">
        /// The Field element.
        /// </param>
        /// <param name="fieldName">
        /// The name of the field that is to be sorted. The value is used only for description.
        /// </param>
        public PivotGridFieldSortAction(Element field, string fieldName)
            : base("RadPivotField", field)
        {
            // A null name leaves the field null, so Description prints an empty name, giving "sort
            // field ''.".
            if (fieldName != null)
            {
                this.fieldName = fieldName;
            }

            // Registers PivotGridField under ControlName, matching the type that Execute converts
            // the element into.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Creates the action with no field name and no registered target type.
        /// </summary>
        public PivotGridFieldSortAction()
        {

        }

        #endregion
        #region Properties

        /// <summary>
        /// The name of the field that is to be sorted. The value is used only for description.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The name of the field that is to be sorted. The value is used only for description.")]
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;

                OnPropertyChanged("FieldName");
            }
        }
        /// <summary>
        /// Returns the action description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("sort field '{0}'.", FieldName != null ? this.FieldName.ToString() : string.Empty);
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Executes the action
        /// </summary>
        /// <param name="browser">The browser on which the action is executed.</param>
        public override void Execute(Browser browser)
        {
            PivotGridField uiField = ControlElement.As<PivotGridField>();

            // Sorting is delegated wholly to the wrapper's Sort, with no arguments.
            uiField.Sort();
        }

        /// <summary>
        /// Describes the action in the test code file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Emits a Sort call with no arguments, mirroring Execute.
            this.InvokeMethod(
                ControlName,
                typeof(PivotGridField),
                true,
                "Sort");
        }

        #endregion
    }

    #endregion

    #region PivotGridPager

    /// <summary>
    /// Represent a command to to page a PivotGrid
    /// </summary>
    [Serializable]
    [DataContract(Name = "PivotGridPagingAction")]
    public class PivotGridPagingAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Selects which pager method Execute calls and which one ToCode emits. It also decides
        /// whether PageNumber can be edited.
        /// </summary>
        private PivotGridPagingActionType pagingType;
        /// <summary>
        /// Used only when pagingType is PageNumber; for every other type it is ignored and shown as
        /// read-only.
        /// </summary>
        private int pageNum;

        #endregion
        #region Constructors

        /// <param name="pagerItem">
        /// The Pager element.
        /// </param>
        /// <param name="pagingType">
        /// The paging action type.
        /// </param>
        public PivotGridPagingAction(Element pagerItem, PivotGridPagingActionType pagingType)
            : base("RadPivotGridPager", pagerItem)
        {
            this.pagingType = pagingType;

            // Called after pagingType is set, because the read-only state of PageNumber is derived
            // from it.
            SetReadOnlyProperties();

            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridPager));
        }

        /// <param name="pagerItem">
        /// The Pager element.
        /// </param>
        /// <param name="pageNumber">
        /// The page number that causes the action in case of PivotGridPagingActionType.PageNumber action.
        /// </param>
        public PivotGridPagingAction(Element pagerItem, int pageNumber)
            : base("RadPivotGridPager", pagerItem)
        {
            // The type is fixed to PageNumber. SetReadOnlyProperties is not called here; it is
            // called in the other constructor and in the ActionType setter.
            this.pagingType = PivotGridPagingActionType.PageNumber;
            this.pageNum = pageNumber;

            // Registers PivotGridPager under ControlName for both construction paths.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridPager));
        }

        /// <summary>
        /// Leaves pagingType at the enum's zero value and page number 0, with no read-only flag set
        /// and no target type registered.
        /// </summary>
        public PivotGridPagingAction()
        {

        }

        #endregion
        #region Properties

        /// <summary>
        /// The paging action type.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [PrimaryProperty]
        [Description("The paging action type.")]
        [RefreshProperties(RefreshProperties.All)]
        public PivotGridPagingActionType ActionType
        {
            get
            {
                return this.pagingType;
            }
            set
            {
                this.pagingType = value;

                // Recomputes editability before the change notification. The RefreshProperties.All
                // attribute makes a property grid re-read every property, so the PageNumber lock
                // shows at once.
                SetReadOnlyProperties();

                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// The page number that causes the action in case of PivotGridPagingActionType.PageNumber action.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [PrimaryProperty]
        [Description("The page number that causes the action in case of PivotGridPagingActionType.PageNumber action.")]
        public int PageNumber
        {
            get
            {
                return this.pageNum;
            }
            set
            {
                this.pageNum = value;

                OnPropertyChanged("PageNumber");
            }
        }
        /// <summary>
        /// Returns the action description string.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An unmatched ActionType falls through to the default case and returns this empty
                // string.
                string desc = string.Empty;
                switch (this.ActionType)
                {
                    case PivotGridPagingActionType.FirstPage:
                        // PreviousPages and NextPages load groups of pages, while PreviousPage and NextPage move
                        // by a single page; the descriptions keep that plural/singular
                        // distinction.
                        desc = "load first page.";
                        break;
                    case PivotGridPagingActionType.PreviousPages:
                        desc = "load previous pages.";
                        break;
                    case PivotGridPagingActionType.PreviousPage:
                        desc = "load previous page.";
                        break;
                    case PivotGridPagingActionType.NextPage:
                        desc = "load next page.";
                        break;
                    case PivotGridPagingActionType.LastPage:
                        desc = "load last page.";
                        break;
                    case PivotGridPagingActionType.NextPages:
                        desc = "load next pages.";
                        break;
                    case PivotGridPagingActionType.PageNumber:
                        // For example, page number 3 gives "load page '3'.".
                        desc = "load page '" + this.pageNum + "'.";
                        break;
                    default:
                        break;
                }

                return desc;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Executes the action
        /// </summary>
        /// <param name="browser">The browser on which the action is executed.</param>
        public override void Execute(Browser browser)
        {
            PivotGridPager uiPivotGridPager = ControlElement.As<PivotGridPager>();

            // Each paging type maps to one pager method. An unmatched type does nothing.
            switch (this.ActionType)
            {
                case PivotGridPagingActionType.FirstPage:
                    uiPivotGridPager.LoadFirstPage();
                    break;
                case PivotGridPagingActionType.PreviousPages:
                    uiPivotGridPager.LoadPreviousPages();
                    break;
                case PivotGridPagingActionType.PreviousPage:
                    uiPivotGridPager.LoadPreviousPage();
                    break;
                case PivotGridPagingActionType.NextPage:
                    uiPivotGridPager.LoadNextPage();
                    break;
                case PivotGridPagingActionType.NextPages:
                    uiPivotGridPager.LoadNextPages();
                    break;
                case PivotGridPagingActionType.LastPage:
                    uiPivotGridPager.LoadLastPage();
                    break;
                case PivotGridPagingActionType.PageNumber:
                    // The page number is passed as stored; no range check against the pager's page
                    // count is made here.
                    uiPivotGridPager.LoadPage(this.PageNumber);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Describes the action in the test code file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // Emits the same method Execute would call, so replaying the generated code repeats
            // the recorded step. An unmatched type adds nothing after the base output.
            switch (this.ActionType)
            {
                case PivotGridPagingActionType.FirstPage:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadFirstPage");
                    break;
                case PivotGridPagingActionType.PreviousPages:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadPreviousPages");
                    break;
                case PivotGridPagingActionType.PreviousPage:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadPreviousPage");
                    break;
                case PivotGridPagingActionType.NextPage:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadNextPage");
                    break;
                case PivotGridPagingActionType.NextPages:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadNextPages");
                    break;
                case PivotGridPagingActionType.LastPage:
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadLastPage");
                    break;
                case PivotGridPagingActionType.PageNumber:
                    // Only the PageNumber case passes an argument, the stored page number.
                    this.InvokeMethod(
                        ControlName,
                        typeof(PivotGridPager),
                        true,
                        "LoadPage",
                        this.PageNumber);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the per-instance read-only flag for PageNumber: locked (true) for every type except
        /// PageNumber, editable (false) for PageNumber.
        /// </summary>
        void SetReadOnlyProperties()
        {
            if (this.ActionType != PivotGridPagingActionType.PageNumber)
            {
                base.DynamicReadOnlyProperties["PageNumber"] = true;
            }
            else
            {
                base.DynamicReadOnlyProperties["PageNumber"] = false;
            }
        }

        #endregion
    }

    #endregion

    #region PivotGridRowHeaderCell

    /// <summary>
    /// Represent a command to expand/collapse a PivotGridRowHeader.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PivotGridRowHeaderCellExpandCollapseAction")]
    public class PivotGridRowHeaderCellExpandCollapseAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Header text shown in Description only; Execute acts on ControlElement regardless of this
        /// value.
        /// </summary>
        private string cellText;
        /// <summary>
        /// Chooses between Expand and Collapse in both Execute and ToCode.
        /// </summary>
        private PivotGridHeaderExpandStateType actionType;

        #endregion
        #region Constructors

        /// <param name="headerCell">
        /// The PivotGridRowHeader element.
        /// </param>
        /// <param name="cellText">
        /// The text in the expanded/collapsed header cell. Used only for description.
        /// </param>
        /// <param name="actionType">
        /// Determines whether the action is 'Expand' or 'Collapse'.
        /// </param>
        public PivotGridRowHeaderCellExpandCollapseAction(Element headerCell, string cellText, PivotGridHeaderExpandStateType actionType)
            : base("RadPivotGridRowHeader", headerCell)
        {
            this.cellText = cellText;
            this.actionType = actionType;

            // Registers PivotGridRowHeaderCell under ControlName, the type Execute converts the
            // element into.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridRowHeaderCell));
        }

        public PivotGridRowHeaderCellExpandCollapseAction()
        {

        }

        #endregion
        #region Properties

        /// <summary>
        /// The text in the expanded/collapsed header cell. Used only for description.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("The text in the expanded/collapsed header cell. Used only for description.")]
        public string CellText
        {
            get
            {
                return cellText;
            }
            set
            {
                cellText = value;
                OnPropertyChanged("CellText");
            }
        }

        /// <summary>
        /// Determines whether the action is 'Expand' or 'Collapse'.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("Determines whether the action is 'Expand' or 'Collapse'.")]
        public PivotGridHeaderExpandStateType ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                this.actionType = value;

                OnPropertyChanged("ActionType");
            }
        }
        /// <summary>
        /// Gets description
        /// </summary>
        protected override string Description
        {
            get
            {
                // Begins with the enum's name. For example, an Expand of a header reading "2023"
                // gives "Expand row header '2023'", with no trailing period, unlike the other
                // actions here.
                return string.Format("{0} row header '{1}'", ActionType.ToString(), CellText);
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Executes the action
        /// </summary>
        /// <param name="browser">The browser on which the action is executed.</param>
        public override void Execute(Browser browser)
        {
            PivotGridRowHeaderCell uiPivotGridRowHeader = ControlElement.As<PivotGridRowHeaderCell>();

            // Other enum values trigger no call.
            switch (this.ActionType)
            {
                case PivotGridHeaderExpandStateType.Expand:
                    uiPivotGridRowHeader.Expand();
                    break;
                case PivotGridHeaderExpandStateType.Collapse:
                    uiPivotGridRowHeader.Collapse();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Describes the action in the test code file.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            // The method name in the generated code follows the same Expand and Collapse mapping
            // as Execute.
            string methodName = string.Empty;
            switch (this.ActionType)
            {
                case PivotGridHeaderExpandStateType.Expand:
                    methodName = "Expand";
                    break;
                case PivotGridHeaderExpandStateType.Collapse:
                    methodName = "Collapse";
                    break;
                default:
                    break;
            }

            this.InvokeMethod(
                ControlName,
                typeof(PivotGridRowHeaderCell),
                true,
                methodName);
        }

        #endregion
    }

    #endregion

    #region PivotGridConfigurationPanel - Fields Container

    /// <summary>
    /// Represent a translator for the ConfigurationPanelFieldsContainer
    /// </summary>
    public class ConfigurationPanelFieldsContainerTranslator : RadControlLocator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Built once on first access to Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion
        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // Lazy creation. Every later call returns the same array instance.
                if (findExpressions == null)
                {
                    // Both conditions must match: a div whose class contains rpgFieldsContainer.
                    HtmlFindExpression expr1 = new HtmlFindExpression(
                            "class=~rpgFieldsContainer",
                            "tagname=div");

                    findExpressions = new IFindExpression[] { expr1 };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Names the configuration-panel translator as the only parent locator; a new array is
        /// built on each read.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]{ typeof(PivotGridConfigurationPanelTranslator) };
            }
        }

        /// <summary>
        /// The wrapper type used for elements found by these locators.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(ConfigurationPanelFieldsContainer);
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Turns no captured command into a recorded step: the descriptor is always null and the
        /// result is always false.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }

        /// <summary>
        /// Offers a single verification for this element, the fields-count descriptor type.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ConfigurationPanelContainerFieldsCountVerificationDescriptor) };
        }

        #endregion
    }

    #endregion
}
