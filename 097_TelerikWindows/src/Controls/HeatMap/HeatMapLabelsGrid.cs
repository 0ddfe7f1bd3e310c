using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls.HeatMap
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using Telerik.Windows.Controls.WriteableBitmapExtensions;

	/// <summary>
	/// This control is responsible for the layout and rendering of the labels part
	/// of the heat map.
	/// </summary>
	public sealed class HeatMapLabelsGrid : Control
	{
		/// <summary>
		/// Identifies the Definition dependency property.
		/// </summary>
		public static readonly DependencyProperty DefinitionProperty = DependencyProperty.Register(
			"Definition", 
			typeof(HeatMapDefinition), 
			typeof(HeatMapLabelsGrid),
			new PropertyMetadata(null, DefinitionChanged));

		/// <summary>
		/// Identifies the CellBorderThickness dependency property.
		/// </summary>
		public static readonly DependencyProperty CellBorderThicknessProperty =
			DependencyProperty.Register("CellBorderThickness", typeof(int), typeof(HeatMapLabelsGrid), new PropertyMetadata(0));

		/// <summary>
		/// Identifies the CellLabelSettingsProperty dependency property. 
		/// </summary>
		public static readonly DependencyProperty CellLabelSettingsProperty =
			DependencyProperty.Register(
				"CellLabelSettings",
				typeof(HeatMapCellLabelSettings),
				typeof(HeatMapLabelsGrid),
				new PropertyMetadata(null, CellLabelSettingsChanged));

		/// <summary>
		/// Draws the label models onto the template's render surface; it gets fonts from this
		/// control's inherited font properties.
		/// </summary>
		private CellLabelsRenderer renderer;

		private HeatMapDefinition definitionCache;
		private HeatMapCellLabelSettings cellLabelSettingsCache;

		/// <summary>
		/// One entry per cell in row-major order (row * ColumnsCount + column); the entry is null
		/// where the cell value is NaN.
		/// </summary>
		private List<HeatMapCellLabelModel> labelModels;

		private Canvas renderSurface;

		private bool isUpdateUIScheduled;

		/// <summary>
		/// Kept so scheduled updates outside a layout pass can lay labels out in the last arranged
		/// size.
		/// </summary>
		private Size lastArrangeBounds;

		/// <summary>
		/// Initializes static members of the HeatMapLabelsGrid class.
		/// </summary>
		static HeatMapLabelsGrid()
		{
			// This OverrideMetadata call tells the system that this element wants to provide
			// a style that is different than its base class.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(HeatMapLabelsGrid), new FrameworkPropertyMetadata(typeof(HeatMapLabelsGrid)));
		}

		/// <summary>
		/// Initializes a new instance of the HeatMapLabelsGrid class.
		/// </summary>
		public HeatMapLabelsGrid()
		{
			this.renderer = new CellLabelsRenderer();
			// Copies the control's current font values into the renderer; it must be repeated
			// whenever those values change.
			this.SetUpRenderer();
		}

		/// <summary>
		/// Gets or sets the definition used by the heat map element.
		/// </summary>
		public HeatMapDefinition Definition
		{
			get
			{
				return this.definitionCache;
			}

			set
			{
				this.SetValue(DefinitionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the border thickness of the cell.
		/// </summary>
		public int CellBorderThickness
		{
			get
			{
				return (int)this.GetValue(CellBorderThicknessProperty);
			}

			set
			{
				this.SetValue(CellBorderThicknessProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the settings for the cell labels.
		/// </summary>
		public HeatMapCellLabelSettings CellLabelSettings
		{
			get
			{
				return this.cellLabelSettingsCache;
			}

			set
			{
				this.SetValue(CellLabelSettingsProperty, value);
			}
		}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.renderSurface = this.GetTemplateChild("PART_RenderSurface") as Canvas;
			this.renderer.RenderSurface = this.renderSurface;
		}

		internal void OnCellLabelSettingsPropertyChanged()
		{
			// Fonts are applied to this control first so SetUpRenderer copies the updated values.
			this.UpdateFontProperties();
			this.ScheduleUpdateUI();
			this.renderer.CellLabelSettings = this.cellLabelSettingsCache;
			this.SetUpRenderer();
		}

		/// <summary>
		/// Raises the Initialized event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
		/// </summary>
		/// <param name="e">The RoutedEventArgs that contains the event data.</param>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			StyleManager.SetDefaultStyleKey(this, typeof(HeatMapLabelsGrid));
		}

		/// <summary>
		/// Arranges the control and lays out and renders the cell labels within the arranged size.
		/// </summary>
		/// <param name="arrangeBounds">The final area within the parent that this element should use.</param>
		/// <returns>
		/// The actual size used.
		/// </returns>
		protected override System.Windows.Size ArrangeOverride(Size arrangeBounds)
		{
			// Labels are laid out and drawn synchronously on each arrange, using the bounds just
			// computed.
			this.lastArrangeBounds = base.ArrangeOverride(arrangeBounds);
			Action action = () => this.UpdateUI();
			action();
			return this.lastArrangeBounds;
		}

		private static void CellLabelSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			var labels = (HeatMapLabelsGrid)target;
			if (labels.cellLabelSettingsCache != null)
			{
				// Listener on the old settings object is removed before switching so it no longer
				// notifies this control.
				labels.cellLabelSettingsCache.RemoveWeakListener(labels);
			}

			labels.cellLabelSettingsCache = (HeatMapCellLabelSettings)args.NewValue;

			if (labels.cellLabelSettingsCache != null)
			{
				labels.cellLabelSettingsCache.AddWeakListener(labels);
			}

			labels.OnCellLabelSettingsPropertyChanged();
		}

		private static void DefinitionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			// Same definition again: nothing to rewire or rebuild.
			if (e.OldValue == e.NewValue)
			{
				return;
			}

			HeatMapLabelsGrid heatMapElementGrid = (HeatMapLabelsGrid)sender;
			heatMapElementGrid.OnDefinitionChanged(e.NewValue as HeatMapDefinition);
		}

		private void OnDefinitionChanged(HeatMapDefinition newDefinition)
		{
			if (this.definitionCache != null)
			{
				// Handlers on the old definition are detached so it does not keep refreshing this
				// control.
				this.definitionCache.RowsChanged -= new EventHandler<TableChangedEventArgs>(this.Definition_RowsChanged);
				this.definitionCache.ColumnsChanged -= new EventHandler<TableChangedEventArgs>(this.Definition_ColumnsChanged);
				this.definitionCache.Reset -= new EventHandler(this.Definition_Reset);
			}

			this.definitionCache = newDefinition;

			if (this.definitionCache != null)
			{
				this.definitionCache.RowsChanged += new EventHandler<TableChangedEventArgs>(this.Definition_RowsChanged);
				this.definitionCache.ColumnsChanged += new EventHandler<TableChangedEventArgs>(this.Definition_ColumnsChanged);
				this.definitionCache.Reset += new EventHandler(this.Definition_Reset);
			}

			this.ScheduleUpdateUI();
		}

		private void Definition_RowsChanged(object sender, TableChangedEventArgs e)
		{
			this.ScheduleUpdateUI();
		}

		private void Definition_ColumnsChanged(object sender, TableChangedEventArgs e)
		{
			this.ScheduleUpdateUI();
		}

		private void Definition_Reset(object sender, EventArgs e)
		{
			this.ScheduleUpdateUI();
		}

		private void ScheduleUpdateUI()
		{
			if (this.isUpdateUIScheduled)
			{
				return;
			}

			this.isUpdateUIScheduled = true;
			// Dropping the models forces BuildLabelModels on the next update, so text and values
			// come from the current data.
			this.labelModels = null;
			// Makes sure scheduling is started when all updates are resolved.
			this.Dispatcher.BeginInvoke(
					new Action(
						() =>
							{
								// Two dispatcher hops let a burst of changes finish first; the
								// flag stops a second update when an arrange already ran UpdateUI.
								if (this.isUpdateUIScheduled)
								{
									this.Dispatcher.BeginInvoke(new Action(this.UpdateUI));
								}
							}));
		}

		private void UpdateUI()
		{
			this.isUpdateUIScheduled = false;
			// Fractional bounds are cut to whole pixels to match the integer cell geometry of the
			// colour grid.
			this.UpdateLabelModels((int)this.lastArrangeBounds.Width, (int)this.lastArrangeBounds.Height);
			this.renderer.RenderLabels(this.labelModels);
		}

		private void UpdateLabelModels(int width, int height)
		{
			if (this.definitionCache == null)
			{
				return;
			}

			// Without label settings no models are built and the renderer receives null.
			if (this.cellLabelSettingsCache != null && this.labelModels == null)
			{
				this.labelModels = this.BuildLabelModels();
			}

			if (this.labelModels == null)
			{
				return;
			}

			var rowsCount = this.definitionCache.RowsCount;
			var columnsCount = this.definitionCache.ColumnsCount;

			var borderThickness = this.CellBorderThickness;

			var labelModelsIndex = 0;

			for (int i = 0; i < rowsCount; i++)
			{
				for (int j = 0; j < columnsCount; j++)
				{
					// Index walks row by row in the same order BuildLabelModels adds entries; both
					// use the same row and column counts.
					var labelModel = this.labelModels[labelModelsIndex];
					if (labelModel != null)
					{
						var startY = (int)HeatMapColorGrid.CalculateCellInnerStartY(i, rowsCount, height, borderThickness);
						var endY = (int)HeatMapColorGrid.CalculateCellInnerEndY(i, rowsCount, height, borderThickness);

						var startX = (int)HeatMapColorGrid.CalculateCellInnerStartX(j, columnsCount, width, borderThickness);
						var endX = (int)HeatMapColorGrid.CalculateCellInnerEndX(j, columnsCount, width, borderThickness);

						var resultWidth = endX - startX;
						// Thick borders in small cells can make end less than start; the size is
						// clamped at zero so Rect gets no negative value.
						resultWidth = resultWidth > 0 ? resultWidth : 0;

						var resultHeight = endY - startY;
						resultHeight = resultHeight > 0 ? resultHeight : 0;

						labelModel.LayoutSlot = new Rect(startX, startY, resultWidth, resultHeight);
					}
					labelModelsIndex++;
				}
			}
		}

		private List<HeatMapCellLabelModel> BuildLabelModels()
		{
			var labelModels = new List<HeatMapCellLabelModel>();

			var stringFormat = this.cellLabelSettingsCache.StringFormat;
			var template = this.cellLabelSettingsCache.LabelTemplate;

			var rowsCount = this.definitionCache.RowsCount;
			var columnsCount = this.definitionCache.ColumnsCount;

			for (int i = 0; i < rowsCount; i++)
			{
				for (int j = 0; j < columnsCount; j++)
				{
					var value = this.definitionCache.GetValue(i, j);
					HeatMapCellLabelModel labelModel = null;

					// NaN cells get no label but still take a null slot so the indices stay
					// aligned.
					if (!double.IsNaN(value))
					{
						var dataItem = this.definitionCache.GetDataItem(i, j);
						var color = this.Definition.GetColor(i, j).ToColor();

						var dataPoint = new HeatMapCellDataPoint(i, j, value, color, dataItem);

						// Formatted with the settings' StringFormat; the culture is not passed
						// explicitly.
						var labelText = value.ToString(stringFormat);

						labelModel = new HeatMapCellLabelModel
						{
							DataPoint = dataPoint,
							Text = labelText,
							Template = template
						};
					}

					labelModels.Add(labelModel);
				}
			}

			return labelModels;
		}

		private void SetUpRenderer()
		{
			this.renderer.Foreground = this.Foreground;
			this.renderer.FontFamily = this.FontFamily;
			this.renderer.FontSize = this.FontSize;
			this.renderer.FontStyle = this.FontStyle;
			this.renderer.FontWeight = this.FontWeight;
		}

		private void UpdateFontProperties()
		{
			// A FontSize of 0 in the settings means unset, so the inherited or styled size is
			// restored.
			if (this.cellLabelSettingsCache != null && this.cellLabelSettingsCache.FontSize != 0)
			{
				this.FontSize = this.cellLabelSettingsCache.FontSize;
			}
			else
			{
				this.ClearValue(Control.FontSizeProperty);
			}

			if (this.cellLabelSettingsCache != null && this.cellLabelSettingsCache.Foreground != null)
			{
				this.Foreground = this.cellLabelSettingsCache.Foreground;
			}
			else
			{
				this.ClearValue(Control.ForegroundProperty);
			}

			if (this.cellLabelSettingsCache != null && this.cellLabelSettingsCache.FontFamily != null)
			{
				this.FontFamily = this.cellLabelSettingsCache.FontFamily;
			}
			else
			{
				this.ClearValue(Control.FontFamilyProperty);
			}

			// Style and weight have no unset value here, so any settings object overrides them.
			if (this.cellLabelSettingsCache != null)
			{
				this.FontStyle = this.cellLabelSettingsCache.FontStyle;
			}
			else
			{
				this.ClearValue(Control.FontStyleProperty);
			}

			if (this.cellLabelSettingsCache != null)
			{
				this.FontWeight = this.cellLabelSettingsCache.FontWeight;
			}
			else
			{
				this.ClearValue(Control.FontWeightProperty);
			}
		}
	}
}
