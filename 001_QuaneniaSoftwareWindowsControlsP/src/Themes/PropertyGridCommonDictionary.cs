using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Themes
{
	/// <summary>
	/// Contains common resources for the <see cref="PropertyGrid"/> control.
	/// </summary>
	public abstract class PropertyGridCommonDictionary : PropertyGridBaseDictionary
	{
		// Cached ResourceKey objects
		private static ComponentResourceKey backgroundDisabledBrushKey;
		private static ComponentResourceKey backgroundNormalBrushKey;
		private static ComponentResourceKey borderBrushKey;
		private static ComponentResourceKey categoryHeaderBackgroundBrushKey;
		private static ComponentResourceKey categoryHeaderForegroundBrushKey;
		private static ComponentResourceKey foregroundDisabledBrushKey;
		private static ComponentResourceKey foregroundNormalBrushKey;
		private static ComponentResourceKey marginBackgroundBrushKey;
		private static ComponentResourceKey selectionActiveForegroundBrushKey;
		private static ComponentResourceKey selectionActiveInnerBackgroundBrushKey;
		private static ComponentResourceKey selectionActiveOuterBackgroundBrushKey;
		private static ComponentResourceKey selectionActiveOuterBorderBrushKey;
		private static ComponentResourceKey selectionInactiveForegroundBrushKey;
		private static ComponentResourceKey selectionInactiveInnerBackgroundBrushKey;
		private static ComponentResourceKey selectionInactiveOuterBackgroundBrushKey;
		private static ComponentResourceKey selectionInactiveOuterBorderBrushKey;
		private static ComponentResourceKey summaryBackgroundBrushKey;
		private static ComponentResourceKey summarySplitterBackgroundBrushKey;
        private static ComponentResourceKey expansionToggleButtonStyleKey;
        private static ComponentResourceKey nameCellContainerStyleKey;
        private static ComponentResourceKey summarySplitterThumbStyleKey;
        private static ComponentResourceKey valueCellContainerStyleKey;
        private static ComponentResourceKey nameCellControlTemplateKey;
		
		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the BackgroundDisabledBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the BackgroundDisabledBrush resource.</value>
		public static ResourceKey BackgroundDisabledBrushKey
		{
			get
			{
				if (backgroundDisabledBrushKey == null) backgroundDisabledBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "BackgroundDisabledBrushKey");
				return backgroundDisabledBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the BackgroundNormalBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the BackgroundNormalBrush resource.</value>
		public static ResourceKey BackgroundNormalBrushKey
		{
			get
			{
				if (backgroundNormalBrushKey == null) backgroundNormalBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "BackgroundNormalBrushKey");
				return backgroundNormalBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the BorderBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the BorderBrush resource.</value>
		public static ResourceKey BorderBrushKey
		{
			get
			{
				if (borderBrushKey == null) borderBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "BorderBrushKey");
				return borderBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the CategoryHeaderBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the CategoryHeaderBackgroundBrush resource.</value>
		public static ResourceKey CategoryHeaderBackgroundBrushKey
		{
			get
			{
				if (categoryHeaderBackgroundBrushKey == null) categoryHeaderBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "CategoryHeaderBackgroundBrushKey");
				return categoryHeaderBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the CategoryHeaderForegroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the CategoryHeaderForegroundBrush resource.</value>
		public static ResourceKey CategoryHeaderForegroundBrushKey
		{
			get
			{
				if (categoryHeaderForegroundBrushKey == null) categoryHeaderForegroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "CategoryHeaderForegroundBrushKey");
				return categoryHeaderForegroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the ForegroundDisabledBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the ForegroundDisabledBrush resource.</value>
		public static ResourceKey ForegroundDisabledBrushKey
		{
			get
			{
				if (foregroundDisabledBrushKey == null) foregroundDisabledBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "ForegroundDisabledBrushKey");
				return foregroundDisabledBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the ForegroundNormalBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the ForegroundNormalBrush resource.</value>
		public static ResourceKey ForegroundNormalBrushKey
		{
			get
			{
				if (foregroundNormalBrushKey == null) foregroundNormalBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "ForegroundNormalBrushKey");
				return foregroundNormalBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the MarginBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the MarginBackgroundBrush resource.</value>
		public static ResourceKey MarginBackgroundBrushKey
		{
			get
			{
				if (marginBackgroundBrushKey == null) marginBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "MarginBackgroundBrushKey");
				return marginBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionActiveForegroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionActiveForegroundBrush resource.</value>
		public static ResourceKey SelectionActiveForegroundBrushKey
		{
			get
			{
				if (selectionActiveForegroundBrushKey == null) selectionActiveForegroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionActiveForegroundBrushKey");
				return selectionActiveForegroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionActiveInnerBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionActiveInnerBackgroundBrush resource.</value>
		public static ResourceKey SelectionActiveInnerBackgroundBrushKey
		{
			get
			{
				if (selectionActiveInnerBackgroundBrushKey == null) selectionActiveInnerBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionActiveInnerBackgroundBrushKey");
				return selectionActiveInnerBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionActiveOuterBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionActiveOuterBackgroundBrush resource.</value>
		public static ResourceKey SelectionActiveOuterBackgroundBrushKey
		{
			get
			{
				if (selectionActiveOuterBackgroundBrushKey == null) selectionActiveOuterBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionActiveOuterBackgroundBrushKey");
				return selectionActiveOuterBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionActiveOuterBorderBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionActiveOuterBorderBrush resource.</value>
		public static ResourceKey SelectionActiveOuterBorderBrushKey
		{
			get
			{
				if (selectionActiveOuterBorderBrushKey == null) selectionActiveOuterBorderBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionActiveOuterBorderBrushKey");
				return selectionActiveOuterBorderBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionInactiveForegroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionInactiveForegroundBrush resource.</value>
		public static ResourceKey SelectionInactiveForegroundBrushKey
		{
			get
			{
				if (selectionInactiveForegroundBrushKey == null) selectionInactiveForegroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionInactiveForegroundBrushKey");
				return selectionInactiveForegroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionInactiveInnerBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionInactiveInnerBackgroundBrush resource.</value>
		public static ResourceKey SelectionInactiveInnerBackgroundBrushKey
		{
			get
			{
				if (selectionInactiveInnerBackgroundBrushKey == null) selectionInactiveInnerBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionInactiveInnerBackgroundBrushKey");
				return selectionInactiveInnerBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionInactiveOuterBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionInactiveOuterBackgroundBrush resource.</value>
		public static ResourceKey SelectionInactiveOuterBackgroundBrushKey
		{
			get
			{
				if (selectionInactiveOuterBackgroundBrushKey == null) selectionInactiveOuterBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionInactiveOuterBackgroundBrushKey");
				return selectionInactiveOuterBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SelectionInactiveOuterBorderBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SelectionInactiveOuterBorderBrush resource.</value>
		public static ResourceKey SelectionInactiveOuterBorderBrushKey
		{
			get
			{
				if (selectionInactiveOuterBorderBrushKey == null) selectionInactiveOuterBorderBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SelectionInactiveOuterBorderBrushKey");
				return selectionInactiveOuterBorderBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SummaryBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SummaryBackgroundBrush resource.</value>
		public static ResourceKey SummaryBackgroundBrushKey
		{
			get
			{
				if (summaryBackgroundBrushKey == null) summaryBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SummaryBackgroundBrushKey");
				return summaryBackgroundBrushKey;
			}
		}

		/// <summary>
		/// Gets a <see cref="ComponentResourceKey"/> for the SummarySplitterBackgroundBrush resource that may be used to style <see cref="PropertyGrid"/> instances.
		/// </summary>
		/// <value>A <see cref="ComponentResourceKey"/> that identifies the SummarySplitterBackgroundBrush resource.</value>
		public static ResourceKey SummarySplitterBackgroundBrushKey
		{
			get
			{
				if (summarySplitterBackgroundBrushKey == null) summarySplitterBackgroundBrushKey = new ComponentResourceKey(typeof(PropertyGrid), "SummarySplitterBackgroundBrushKey");
				return summarySplitterBackgroundBrushKey;
			}
		}
		
        /// <summary>
        /// Gets a <see cref="ComponentResourceKey"/> for the ExpansionToggleButtonStyle resource that may be used to style <see cref="PropertyGrid"/> instances.
        /// </summary>
        /// <value>A <see cref="ComponentResourceKey"/> that identifies the ExpansionToggleButtonStyle resource.</value>
        public static ResourceKey ExpansionToggleButtonStyleKey
        {
        	get
        	{
        		if (expansionToggleButtonStyleKey == null) expansionToggleButtonStyleKey = new ComponentResourceKey(typeof(PropertyGrid), "ExpansionToggleButtonStyleKey");
        		return expansionToggleButtonStyleKey;
        	}
        }

        /// <summary>
        /// Gets a <see cref="ComponentResourceKey"/> for the NameCellContainerStyle resource that may be used to style <see cref="PropertyGrid"/> instances.
        /// </summary>
        /// <value>A <see cref="ComponentResourceKey"/> that identifies the NameCellContainerStyle resource.</value>
        public static ResourceKey NameCellContainerStyleKey
        {
        	get
        	{
        		if (nameCellContainerStyleKey == null) nameCellContainerStyleKey = new ComponentResourceKey(typeof(PropertyGrid), "NameCellContainerStyleKey");
        		return nameCellContainerStyleKey;
        	}
        }

        /// <summary>
        /// Gets a <see cref="ComponentResourceKey"/> for the SummarySplitterThumbStyle resource that may be used to style <see cref="PropertyGrid"/> instances.
        /// </summary>
        /// <value>A <see cref="ComponentResourceKey"/> that identifies the SummarySplitterThumbStyle resource.</value>
        public static ResourceKey SummarySplitterThumbStyleKey
        {
        	get
        	{
        		if (summarySplitterThumbStyleKey == null) summarySplitterThumbStyleKey = new ComponentResourceKey(typeof(PropertyGrid), "SummarySplitterThumbStyleKey");
        		return summarySplitterThumbStyleKey;
        	}
        }

        /// <summary>
        /// Gets a <see cref="ComponentResourceKey"/> for the ValueCellContainerStyle resource that may be used to style <see cref="PropertyGrid"/> instances.
        /// </summary>
        /// <value>A <see cref="ComponentResourceKey"/> that identifies the ValueCellContainerStyle resource.</value>
        public static ResourceKey ValueCellContainerStyleKey
        {
        	get
        	{
        		if (valueCellContainerStyleKey == null) valueCellContainerStyleKey = new ComponentResourceKey(typeof(PropertyGrid), "ValueCellContainerStyleKey");
        		return valueCellContainerStyleKey;
        	}
        }

        /// <summary>
        /// Gets a <see cref="ComponentResourceKey"/> for the NameCellControlTemplate resource that may be used to style <see cref="PropertyGrid"/> instances.
        /// </summary>
        /// <value>A <see cref="ComponentResourceKey"/> that identifies the NameCellControlTemplate resource.</value>
        public static ResourceKey NameCellControlTemplateKey
        {
        	get
        	{
        		if (nameCellControlTemplateKey == null) nameCellControlTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), "NameCellControlTemplateKey");
        		return nameCellControlTemplateKey;
        	}
        }
        
	}
}
