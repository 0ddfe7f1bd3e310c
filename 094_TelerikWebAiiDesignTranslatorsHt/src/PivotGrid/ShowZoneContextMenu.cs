using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// This action is used to right click on a RadPivotGridZone.
    /// </summary>
    [DataContract(Name = "ShowZoneContextMenu")]
    [global::System.Serializable]
    public class ShowZoneContextMenu : RadControlAction
    {
        #region Fields

        private PivotGridFieldZoneType zoneType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ShowZoneContextMenu class.
        /// </summary>
        /// <param name="zoneElement">Pivot grid zone element.</param>
        /// <param name="zoneType">Type of the zone.</param>
        public ShowZoneContextMenu(Element zoneElement, PivotGridFieldZoneType zoneType)
            : base("RadPivotGridZone", zoneElement)
        {
            this.zoneType = zoneType;
            Type zoneTypeType;

            // The Filter zone and any unknown zone both map to PivotGridField, because only the
            // other three zones have dedicated wrapper types. ToCode repeats this mapping, so the
            // two must be kept in sync.
            switch (zoneType)
            {
                case PivotGridFieldZoneType.Aggregate:
                    zoneTypeType = typeof(PivotGridAggregatesZone);
                    break;
                case PivotGridFieldZoneType.Column:
                    zoneTypeType = typeof(PivotGridColumnsZone);
                    break;
                case PivotGridFieldZoneType.Row:
                    zoneTypeType = typeof(PivotGridRowsZone);
                    break;
                case PivotGridFieldZoneType.Filter:
                    zoneTypeType = typeof(PivotGridField);
                    break;
                default:
                    zoneTypeType = typeof(PivotGridField);
                    break;
            }

            // Add custom controls if any.
            TargetsCustomControlTypes.Add(this.ControlName, zoneTypeType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowZoneContextMenu" /> class.
        /// </summary>
        public ShowZoneContextMenu()
        { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of the zone.
        /// </summary>
        /// <value>The type of the zone.</value>
        [DataMember]
        [Category("Behavior")]
        [Description("The zone type which context menu is shown. The value is used only for description.")]
        [PrimaryProperty]
        public PivotGridFieldZoneType ZoneType
        {
            get { return zoneType; }
            set { zoneType = value; OnPropertyChanged("ZoneType"); }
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
                return string.Format("show context menu for '{0}' zone.", ZoneType.ToString());
            }
        }

        /// <summary>
        /// Executes the specified browser.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            //it's good to perform right click on the top-right inner corner of the element
            var bottomRight = this.ControlElement.GetRectangle();
            var bottomRightCorner = new Point(bottomRight.Right, this.ControlElement.GetRectangle().Location.Y);
            // The click lands 2 pixels inside the zone's top-right corner, not at its centre.
            this.ControlElement.OwnerBrowser.Desktop.Mouse.Click(MouseClickType.RightClick, new Point(bottomRightCorner.X - 2, bottomRightCorner.Y + 2));
        }

        /// <summary>
        /// Creates the ToCode expression for this action.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            Type zoneTypeType;

            switch (this.ZoneType)
            {
                case PivotGridFieldZoneType.Aggregate:
                    zoneTypeType = typeof(PivotGridAggregatesZone);
                    break;
                case PivotGridFieldZoneType.Column:
                    zoneTypeType = typeof(PivotGridColumnsZone);
                    break;
                case PivotGridFieldZoneType.Row:
                    zoneTypeType = typeof(PivotGridRowsZone);
                    break;
                case PivotGridFieldZoneType.Filter:
                    zoneTypeType = typeof(PivotGridField);
                    break;
                default:
                    zoneTypeType = typeof(PivotGridField);
                    break;
            }

            // Unlike Execute, the generated code passes an offset of (2, 2), which is measured
            // from the element's top-left corner rather than its top-right.
            this.InvokeMethod(this.ControlName, zoneTypeType, true, "MouseClick", MouseClickType.RightClick, 2, 2);
        }

        #endregion
    }
}
