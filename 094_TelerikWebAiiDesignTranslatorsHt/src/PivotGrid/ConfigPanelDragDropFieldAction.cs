using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using OffsetReference = ArtOfTest.Common.OffsetReference;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Drag drop pivot grid field in/out configurator.
    /// </summary>
    [DataContract(Name = "ConfigPanelDragDropFieldAction")]
    [global::System.Serializable]
    public class ConfigPanelDragDropFieldAction : RadControlAction
    {
        #region Fields

        /// <summary>
        /// Serialized through the public properties below; the drop position is stored as the
        /// intended zone index, not as screen coordinates.
        /// </summary>
        private string uniqueName;
        private int index;
        private FieldType containerType;
        private bool isHideAction;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ConfigPanelDragDropFieldAction"/> class.
        /// </summary>
        /// <param name="fieldElement">The field element.</param>
        /// <param name="uniqueName">Name of the unique.</param>
        /// <param name="index">The index.</param>
        /// <param name="containerType">Type of the container.</param>
        public ConfigPanelDragDropFieldAction(Element fieldElement, string uniqueName, int index, FieldType containerType)
            : base("RadPivotField", fieldElement)
        {
            // This constructor records a move into a specific zone, so isHideAction stays false
            // and Execute takes the reorder path.
            this.uniqueName = uniqueName;
            this.index = index;
            this.containerType = containerType;

            // Add custom controls if any.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ConfigPanelDragDropFieldAction"/> class.
        /// </summary>
        /// <param name="fieldElement">The field element.</param>
        /// <param name="uniqueName">Name of the unique.</param>
        /// <param name="isHideAction">if set to <c>true</c> [is hide action].</param>
        public ConfigPanelDragDropFieldAction(Element fieldElement, string uniqueName, bool isHideAction)
            : base("RadPivotField", fieldElement)
        {
            this.uniqueName = uniqueName;
            // A hide action has no destination zone; FieldType.Hidden also matches the container
            // that Execute uses as the drop target for hiding.
            this.containerType = FieldType.Hidden;
            this.isHideAction = isHideAction;

            // Add custom controls if any.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigPanelDragDropFieldAction" /> class.
        /// </summary>
        public ConfigPanelDragDropFieldAction()
        { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of pivot grid filed.
        /// </summary>
        /// <value>The name of the pivot grid field.</value>
        [DataMember]
        [PrimaryProperty]
        [Description("The unique name of the source field. The value is used only for description.")]
        [ReadOnly(true)]
        public string UniqueName
        {
            get { return uniqueName; }
            set { uniqueName = value; OnPropertyChanged("UniqueName"); }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        [DataMember]
        [Category("Behavior")]
        [Description("The drop index of the field. The value is used only for description.")]
        [PrimaryProperty]
        public int Index
        {
            get { return index; }
            set { index = value; OnPropertyChanged("Index"); }
        }

        /// <summary>
        /// Gets or sets the type of the container.
        /// </summary>
        /// <value>The type of the container.</value>
        [DataMember]
        [Category("Behavior")]
        [Description("The drop zone type. The value is used only for description.")]
        [PrimaryProperty]
        public FieldType ContainerType
        {
            get { return containerType; }
            set { containerType = value; OnPropertyChanged("ContainerType"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hide action.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is hide action; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        [Description("Flag for hide action. The value is used only for description.")]
        [PrimaryProperty]
        [ReadOnly(true)]
        public bool IsHideAction
        {
            get
            {
                return this.isHideAction;
            }
            set
            {
                this.isHideAction = value;
                this.OnPropertyChanged("IsHideAction");
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Hide and move describe themselves differently; for a move, "Visible" is stripped
                // from the container type's name so the text reads naturally.
                if (this.IsHideAction)
                {
                    return string.Format("hide field '{0}'.", this.UniqueName);
                }
                else
                {
                    return string.Format("move field '{0}' to position '{1}' in the {2} container.", this.UniqueName, this.Index.ToString(), this.ContainerType.ToString().Replace("Visible", ""));
                }
            }
        }

        /// <summary>
        /// Executes the specified browser.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            var field = ControlElement.As<PivotGridField>();
            // Either lookup may yield null; when that happens the whole action does nothing rather
            // than throwing.
            var parentPanel = field.Parent<PivotGridConfigurationPanel>();

            if (field != null && parentPanel != null)
            {
                if (IsHideAction)
                {
                    // Hiding means dropping the field into the container whose type is None; if no
                    // such container exists, nothing happens.
                    var availableFieldsCont = parentPanel.Find.ByCustom<ConfigurationPanelFieldsContainer>(c => c.ContainerType == FieldType.Hidden);

                    if (availableFieldsCont != null)
                    {
                        // Offset (5, 5) from the top-left corner lands the drop just inside the
                        // container's bounds.
                        field.DragDrop(availableFieldsCont, OffsetReference.TopLeftCorner, new Point(5, 5));
                    }
                }
                else
                {
                    // By default the drop lands 3 pixels below the top centre of the target field.
                    var offsetLocation = new Point(3, 3);
                    var referenceLocation = OffsetReference.TopCenter;
                    var fieldParent = field.OwnerBrowser.Find.ById<RadPivotGrid>(field.OwnerPivotGridId);

                    ConfigurationPanelFieldsContainer fieldContainer;
                    HtmlControl dropTarget;

                    // Any ContainerType outside the four zones leaves fieldContainer null, so the
                    // move is skipped entirely.
                    switch (ContainerType)
                    {
                        case FieldType.Filter:
                            fieldContainer = parentPanel.Find.ByCustom<ConfigurationPanelFieldsContainer>(c => c.ContainerType == FieldType.Filter);
                            break;
                        case FieldType.Aggregate:
                            fieldContainer = parentPanel.Find.ByCustom<ConfigurationPanelFieldsContainer>(c => c.ContainerType == FieldType.Aggregate);
                            break;
                        case FieldType.Column:
                            fieldContainer = parentPanel.Find.ByCustom<ConfigurationPanelFieldsContainer>(c => c.ContainerType == FieldType.Column);
                            break;
                        case FieldType.Row:
                            fieldContainer = parentPanel.Find.ByCustom<ConfigurationPanelFieldsContainer>(c => c.ContainerType == FieldType.Row);
                            break;
                        default:
                            fieldContainer = null;
                            dropTarget = null;
                            referenceLocation = OffsetReference.BottomCenter;
                            offsetLocation = new Point(0, 0);
                            break;
                    }

                    // Index is compared against the live ZoneIndex values on the page, not against
                    // positions in the list.
                    if (fieldContainer != null)
                    {
                        if (fieldContainer.FieldsCount > 0)
                        {
                            var fieldsInContainer = fieldContainer.Fields;

                            //if field is moved in the same container
                            if (field.ZoneType.ToString() == fieldContainer.ContainerType.ToString())
                            {
                                //drop in the last position
                                if (Index > fieldsInContainer.OrderBy(f => f.ZoneIndex).Last().ZoneIndex)
                                {
                                    // An index past the last field drops onto that last field,
                                    // which places the moved field at the end.
                                    dropTarget = fieldsInContainer.OrderBy(f => f.ZoneIndex).Last();
                                }
                                else if (Index < fieldsInContainer.OrderBy(f => f.ZoneIndex).First().ZoneIndex)
                                {
                                    // An index before the first field drops onto the container's
                                    // own top-left corner, which places the moved field first.
                                    dropTarget = fieldContainer;
                                    referenceLocation = OffsetReference.TopLeftCorner;
                                }
                                else
                                {
                                    //special case for moving with 1 in front of the old position
                                    if (field.ZoneIndex < this.Index)
                                    {
                                        dropTarget = fieldsInContainer.FirstOrDefault(f => f.ZoneIndex == index);
                                    }
                                    else //all other cases
                                    {
                                        // Moving backward drops just left of the field at Index,
                                        // which takes its place: offset (-3, 3) from that field's
                                        // top-left corner.
                                        dropTarget = fieldsInContainer.FirstOrDefault(f => f.ZoneIndex == (index));
                                        offsetLocation = new Point(-3, 3);
                                        referenceLocation = OffsetReference.TopLeftCorner;
                                    }
                                }
                            }
                            else //if field is moved in other container
                            {
                                if (Index > fieldsInContainer.OrderBy(f => f.ZoneIndex).Last().ZoneIndex)
                                {
                                    dropTarget = fieldsInContainer.OrderBy(f => f.ZoneIndex).Last();
                                }
                                else if (Index <= fieldsInContainer.OrderBy(f => f.ZoneIndex).First().ZoneIndex)
                                {
                                    dropTarget = fieldContainer;
                                    referenceLocation = OffsetReference.TopLeftCorner;
                                }
                                else
                                {
                                    // A field coming from another zone adds one to the count, so
                                    // the drop goes after the field at Index - 1. For example,
                                    // Index 2 drops after the field at ZoneIndex 1.
                                    dropTarget = fieldsInContainer.FirstOrDefault(f => f.ZoneIndex == index - 1);
                                }
                            }

                            // If no field has the ZoneIndex being searched for, dropTarget is null
                            // here.
                            field.DragDrop(dropTarget, referenceLocation, offsetLocation);
                        }
                        else
                        {
                            // drop field on empty zone
                            field.DragDrop(fieldContainer, OffsetReference.TopLeftCorner, offsetLocation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the ToCode expression for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            if (this.IsHideAction)
            {
                InvokeMethod(ControlName, typeof(PivotGridField), true, "Hide");
            }
            else
            {
                // The generated code passes the container type by name together with Index, so the
                // replayed step does not depend on screen layout.
                InvokeMethod(ControlName, typeof(PivotGridField), true, "Reorder", this.ContainerType.ToString(), this.Index);
            }
        }

        #endregion
    }
}
