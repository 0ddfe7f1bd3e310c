using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Automation.Peers;
using System.Data;
using System.ComponentModel.DataAnnotations;
using Telerik.Licensing;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the main GridView class.
    /// </summary>
    [TemplatePart(Name = "PART_MasterGridContainer", Type = typeof(Border))]
    [TelerikToolboxCategory("Data")]
    [LicenseProvider(typeof(TelerikLicenseProvider))]
    [Themable]
    public class RadGridView : GridViewDataControl, IThemable
    {
        /// <summary>
        /// <para>
        /// Identifies the <see cref="CanUserSearch"/> dependency property.
        /// </para>
        /// <para>
        /// The default value of this property is <b>True</b>.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty CanUserSearchProperty = DependencyProperty.Register(nameof(CanUserSearch), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

        /// <summary>
        /// <para>
        /// Identifies the <see cref="EnableStickyGroupHeaders"/> dependency property.
        /// </para>
        /// <para>
        /// Determines if the upper group headers, if any, stick on top when some of its items are visible.
        /// </para>
        /// <para>
        /// The default value of this property is <b>False</b>.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty EnableStickyGroupHeadersProperty = DependencyProperty.Register(nameof(EnableStickyGroupHeaders), typeof(bool), typeof(RadGridView), new PropertyMetadata(OnEnableStrickyGroupHeadersPropertyChanged));

        /// <summary>
        /// <para>
        /// Identifies the <see cref="CanUserSelectColumns"/> dependency property.
        /// </para>
        /// <para>
        /// The default value of this property is <b>False</b>.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty CanUserSelectColumnsProperty = DependencyProperty.Register(nameof(CanUserSelectColumns), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnCanUserSelectColumnsPropertyChanged));

        /// <summary>
        /// <para>
        /// Identifies the <see cref="ColumnsSelectionButtonVisibility"/> dependency property.
        /// </para>
        /// <para>
        /// The default value of this property is <b>Collapsed</b>.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty ColumnsSelectionButtonVisibilityProperty = DependencyProperty.Register(nameof(ColumnsSelectionButtonVisibility), typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// <para>
        /// Identifies the <see cref="ColumnAggregatesAlignment"/> dependency property.
        /// </para>
        /// <para>
        /// The default value of this property is <see cref="Telerik.Windows.Controls.GridView.ColumnAggregatesAlignment.NoAlignment"/>.
        /// </para>
        /// </summary>
        public static readonly DependencyProperty ColumnAggregatesAlignmentProperty = DependencyProperty.Register(nameof(ColumnAggregatesAlignment), typeof(ColumnAggregatesAlignment), typeof(RadGridView), new PropertyMetadata(ColumnAggregatesAlignment.NoAlignment, OnColumnAggregatesAlignmentChanged));

        static RadGridView()
        {
            // Points implicit style lookup at RadGridView's own default style instead of the
            // inherited one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadGridView), new FrameworkPropertyMetadata(typeof(RadGridView)));
        }

        public RadGridView()
        {
            // Runs on every construction, before any property is set from markup.
            TelerikLicense.Verify(this);
        }

        /// <summary>
        /// The top-level grid is the root data control; nested hierarchy grids are not.
        /// </summary>
        internal override bool IsRootDataControl()
        {
            return true;
        }

        internal override void ChangeItemsSource()
        {
            // A DataSet source is not bound as a flat list; its tables and relations are turned
            // into a row hierarchy instead of going through the base item source change.
            if (this.ItemsSource is System.Data.DataSet)
            {
                this.BuildHierarchyFromDataSet();
            }
            else
            {
                base.ChangeItemsSource();
            }
        }

        /// <summary>
        /// Creates the TableDefinition that will define the view.
        /// </summary>
        /// <returns>Returns the table definition.</returns>
        internal protected override Telerik.Windows.Data.TableDefinition CreateTableDefinition()
        {
            // Each grid builds its own table definition bound to this instance, which defines
            // columns and child tables for the view.
            return new GridViewTableDefinition(this);
        }

        /// <summary>
        /// Returns class-specific AutomationPeer subclass to be used by the automation infrastructure.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled returns no peer, so the control is invisible to automation clients; Basic
            // uses the inherited peer; any other mode builds the full grid peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadGridViewAutomationPeer(this);
            }
        }

        /// <summary>
        /// Reapplies the default RadGridView Theme (Default style).
        /// </summary>
        public void ResetTheme()
        {
            // Restores the default theme key, dropping any theme applied afterwards.
            this.SetDefaultStyleKey();
        }

        private void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadGridView));
        }

        /// <summary>
        /// Called when the object is initialized.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Setting the theme style key again after base initialization lets the StyleManager
            // theme win over the key set in the static constructor.
            StyleManager.SetDefaultStyleKey(this, typeof(RadGridView));
        }

        /// <inheritdoc/>
        public bool CanUserSearch
        {
            get
            {
                return (bool)this.GetValue(CanUserSearchProperty);
            }
            set
            {
                this.SetValue(CanUserSearchProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that defines whether the upper group headers, if any, stick on top when some of its items are visible. Enabling this feature will force the VirtualizingStackPanel to reset its cached groups positions with each measure pass and this will impact scrolling performance.
        /// </summary>
        public bool EnableStickyGroupHeaders
        {
            get
            {
                return (bool)this.GetValue(EnableStickyGroupHeadersProperty);
            }
            set
            {
                this.SetValue(EnableStickyGroupHeadersProperty, value);
            }
        }

        private static void OnEnableStrickyGroupHeadersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast cannot fail because the property is registered with RadGridView as owner.
            var sender = (RadGridView)d;
            sender.ValidateEnableStickyGroupHeadersAndGroupRenderModeCombination();

            // The panel may not exist yet before the template is applied; a new measure pass makes
            // the panel recompute group header positions for the new setting.
            sender.VirtualizingPanel?.InvalidateMeasure();
        }

        private void ValidateEnableStickyGroupHeadersAndGroupRenderModeCombination()
        {
            // The check is skipped until the control is initialized, so XAML may set
            // EnableStickyGroupHeaders before GroupRenderMode without throwing; once initialized,
            // enabling it with any non-Flat render mode throws NotSupportedException.
            if (this.IsInitializedInternal && this.GroupRenderMode != GroupRenderMode.Flat && this.EnableStickyGroupHeaders == true)
            {
                throw new NotSupportedException($"{nameof(EnableStickyGroupHeaders)} is supported only when GroupRenderMode is Flat.");
            }
        }

        private static void OnCanUserSelectColumnsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // CanUserSelectColumns is registered with GridViewDataControl as owner, so this
            // callback may see a non-RadGridView sender; the members below are then used on a null
            // reference.
            var sender = d as RadGridView;

            var newValue = (bool)e.NewValue;
            if (newValue)
            {
                // Turning column selection on first checks it against the current selection
                // settings, and may throw before any state changes.
                sender.ValidateCanUserSelectColumnsAndSelectionCombinations();
                // The selection button is shown only if selection is allowed at all; turning the
                // feature off always hides it, whatever CanUserSelect is.
                if (sender.CanUserSelect)
                {
                    sender.ColumnsSelectionButtonVisibility = Visibility.Visible;
                }
            }
            else
            {
                sender.ColumnsSelectionButtonVisibility = Visibility.Collapsed;
            }

            // Any change, on or off, drops the selected cells and refreshes each column's selected
            // state, so no column stays marked as selected under the old mode.
            sender.ShouldUpdateSelectedCellsCountForColumnMap = true;
            sender.SelectedCells.Clear();
            sender.Selection.CellSelection.UpdateColumIsSelectedState();
        }

        /// <inheritdoc/>
        public bool CanUserSelectColumns
        {
            get
            {
                return (bool)this.GetValue(CanUserSelectColumnsProperty);
            }
            set
            {
                this.SetValue(CanUserSelectColumnsProperty, value);
            }
        }

        /// <inheritdoc/>
        public Visibility ColumnsSelectionButtonVisibility
        {
            get
            {
                return (Visibility)this.GetValue(ColumnsSelectionButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(ColumnsSelectionButtonVisibilityProperty, value);
            }
        }

        /// <inheritdoc/>
        public ColumnAggregatesAlignment ColumnAggregatesAlignment
        {
            get
            {
                return (ColumnAggregatesAlignment)this.GetValue(ColumnAggregatesAlignmentProperty);
            }
            set
            {
                this.SetValue(ColumnAggregatesAlignmentProperty, value);
            }
        }

        private static void OnColumnAggregatesAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadGridView radGridView)
            {
                // A new alignment takes effect only after a full rebind, so changing it on a large
                // source costs a complete data reload.
                radGridView.Rebind();
            }
        }

        /// <summary>
        /// Selects the CellRegion if it can be selected.
        /// </summary>
        public void SelectCellRegion(CellRegion cellRegion)
        {
            // The selection handler decides whether the region can be selected; regions that
            // cannot be selected are left as they are.
            this.Selection.SelectCellRegion(cellRegion);
        }

        /// <summary>
        /// Selects the CellRegions if they can be selected.
        /// </summary>
        public void SelectCellRegion(IEnumerable<CellRegion> cellRegions)
        {
            // Several regions are passed in one call, so the selection is handled as one operation
            // rather than one region at a time.
            this.Selection.SelectCellRegions(cellRegions);
        }

        /// <summary>
        /// Unselects the CellRegion if it can be unselected.
        /// </summary>
        public void UnselectCellRegion(CellRegion cellRegion)
        {
            this.Selection.UnselectCellRegion(cellRegion);
        }

        /// <summary>
        /// Unselects the CellRegions if they can be unselected.
        /// </summary>
        public void UnselectCellRegion(IEnumerable<CellRegion> cellRegions)
        {
            this.Selection.UnselectCellRegions(cellRegions);
        }
    }
}
