namespace Telerik.WebAii.Controls.Xaml
{
	/// <summary>
	/// String keys to identify RadControls.
	/// </summary>
	public static class RadControlMappingKeys
	{
		#region RadBarcode

		/// <summary>
		/// Barcode 128 RadControl Key.
		/// </summary>
		public const string RadBarcode128Key = "radbarcode128";

		/// <summary>
		/// Barcode 128A RadControl Key.
		/// </summary>
		public const string RadBarcode128AKey = "radbarcode128a";

		/// <summary>
		/// Barcode 128B RadControl Key.
		/// </summary>
		public const string RadBarcode128BKey = "radbarcode128b";

		/// <summary>
		/// Barcode 128C RadControl Key.
		/// </summary>
		public const string RadBarcode128CKey = "radbarcode128c";

		/// <summary>
		/// Barcode 39 RadControl Key.
		/// </summary>
		public const string RadBarcode39Key = "radbarcode39";

		/// <summary>
		/// Barcode EAN13 RadControl Key.
		/// </summary>
		public const string RadBarcodeEAN13Key = "radbarcodeean13";

		/// <summary>
		/// Barcode EAN8 RadControl Key.
		/// </summary>
		public const string RadBarcodeEAN8Key = "radbarcodeean8";

		/// <summary>
		/// Barcode UPCA RadControl Key.
		/// </summary>
		public const string RadBarcodeUPCAKey = "radbarcodeupca";

		/// <summary>
		/// Barcode UPCE RadControl Key.
		/// </summary>
		public const string RadBarcodeUPCEKey = "radbarcodeupce";

		/// <summary>
		/// Barcode Codabar RadControl Key.
		/// </summary>
		public const string RadBarcodeCodebarKey = "radbarcodecodebar";

		/// <summary>
		/// Barcode 11 RadControl Key.
		/// </summary>
		public const string RadBarcode11Key = "radbarcode11";

		/// <summary>
		/// Barcode MSI RadControl Key.
		/// </summary>
		public const string RadBarcodeMSIKey = "radbarcodemsi";

		/// <summary>
		/// Barcode Postnet RadControl Key.
		/// </summary>
		public const string RadBarcodePostnetKey = "radbarcodepostnet";

		/// <summary>
		/// Barcode 25 Standard RadControl Key.
		/// </summary>
		public const string RadBarcode25StandardKey = "radbarcode25standard";

		/// <summary>
		/// Barcode 25 Interleaved RadControl Key.
		/// </summary>
		public const string RadBarcode25InterleavedKey = "radbarcode25interleaved";

		/// <summary>
		/// Barcode 93 RadControl Key.
		/// </summary>
		public const string RadBarcode93Key = "radbarcode93";

		/// <summary>
		/// Barcode 93 Extended RadControl Key.
		/// </summary>
		public const string RadBarcode93ExtendedKey = "radbarcode93extended";

		/// <summary>
		/// Barcode UPCSupplement2 RadControl Key.
		/// </summary>
		public const string RadBarcodeUPCSupplement2Key = "radbarcodeupcsupplement2";

		/// <summary>
		/// Barcode UPCSupplement5 RadControl Key.
		/// </summary>
		public const string RadBarcodeUPCSupplement5Key = "radbarcodeupcsupplement5";

		/// <summary>
		/// Barcode QR Code RadControl Key.
		/// </summary>
		public const string RadBarcodeQRKey = "radbarcodeqr";
		#endregion

        #region RadBreadcrumb
        /// <summary>
        /// RadBreadcrumb RadControl Key.
        /// </summary>
        public const string RadBreadcrumb = "radbreadcrumb";

		/// <summary>
		/// RadBreadcrumbBar RadControl Key.
		/// </summary>
        public const string RadBreadcrumbBar = "radbreadcrumbbar";

		/// <summary>
		/// RadBreadcrumbBarItem RadControl Key.
		/// </summary>
		public const string RadBreadcrumbBarItem = "radbreadcrumbbaritem";
		#endregion

        #region RadBusyIndicator
        /// <summary>
        /// RadBusyIndicatorKey RadControl Key.
        /// </summary>
        public const string RadBusyIndicatorKey = "radbusyindicator";
        #endregion

        #region RadBulletGraph
        /// <summary>
        /// RadHorizontalBulletGraph RadControl Key.
        /// </summary>
        public const string RadHorizontalBulletGraphKey = "radhorizontalbulletgraph";

        /// <summary>
        /// RadVerticalBulletGraph RadControl Key.
        /// </summary>
        public const string RadVerticalBulletGraphKey = "radverticalbulletgraph";

        /// <summary>
        /// QualitativeRangeContainer RadControl Key.
        /// </summary>
        public const string QualitativeRangeContainerKey = "qualitativerangecontainer";

        /// <summary>
        /// BarStackPanel RadControl Key.
        /// </summary>
        public const string BarStackPanelKey = "barstackpanel";

        /// <summary>
        /// BarContainer RadControl Key.
        /// </summary>
        public const string BarContainerKey = "barcontainer";

        /// <summary>
        /// BarItem RadControl Key.
        /// </summary>
        public const string BarItemKey = "baritem";

        /// <summary>
        /// ComparativeMeasure RadControl Key.
        /// </summary>
        public const string ComparativeMeasureKey = "comparativemeasure";

        /// <summary>
        /// ComparativeMeasuresContainer RadControl Key.
        /// </summary>
        public const string ComparativeMeasuresContainerKey = "comparativemeasurescontainer";

        /// <summary>
        /// QuantitativeScaleContainer RadControl Key.
        /// </summary>
        public const string QuantitativeScaleContainerKey = "quantitativescalecontainer";

        /// <summary>
        /// HorizontalLabelTick RadControl Key.
        /// </summary>
        public const string HorizontalLabelTickKey = "horizontallabeltick";

        /// <summary>
        /// VerticalLabelTick RadControl Key.
        /// </summary>
        public const string VerticalLabelTickKey = "verticallabeltick";

        /// <summary>
        /// ProjectedMeasurePresenter RadControl Key.
        /// </summary>
        public const string ProjectedMeasurePresenterKey = "projectedmeasurepresenter";

        /// <summary>
        /// FeaturedMeasurePresenter RadControl Key.
        /// </summary>
        public const string FeaturedMeasurePresenterKey = "featuredmeasurepresenter";

        /// <summary>
        /// PositioningIndicatorPanel RadControl Key.
        /// </summary>
        public const string PositioningIndicatorPanelKey = "positioningindicatorpanel";
        #endregion

        #region Common 2D elements
        /// <summary>
        /// AxisX2D RadControl Key.
        /// </summary>
        public const string AxisX2DKey = "axisx2d";

        /// <summary>
        /// AxisXItem2D RadControl Key.
        /// </summary>
        public const string AxisXItem2DKey = "axisxitem2d";

        /// <summary>
        /// AxisLabel2D RadControl Key.
        /// </summary>
        public const string AxisLabel2DKey = "axislabel2d";

        /// <summary>
        /// AxisY2D RadControl Key.
        /// </summary>
        public const string AxisY2DKey = "axisy2d";

        /// <summary>
        /// AxisYItem2D RadControl Key.
        /// </summary>
        public const string AxisYItem2DKey = "axisyitem2d";

        /// <summary>
        /// HorizontalMinorTick2D RadControl Key.
        /// </summary>
        public const string HorizontalMinorTick2DKey = "horizontalminortick2d";

        /// <summary>
        /// VerticalMinorTick2D RadControl Key.
        /// </summary>
        public const string VerticalMinorTick2DKey = "verticalminortick2d";
        #endregion

        #region RadChart

        /// <summary>
        /// AreaSeries RadControl Key.
        /// </summary>
        public const string AreaSeriesKey = "areaseries";

        /// <summary>
        /// Series RadControl Key.
        /// </summary>
        public const string SeriesKey = "series";

        /// <summary>
        /// Area RadControl Key.
        /// </summary>
        public const string AreaKey = "area";

        /// <summary>
        /// Bar RadControl Key.
        /// </summary>
        public const string BarKey = "bar";

        /// <summary>
        /// Bubble RadControl Key.
        /// </summary>
        public const string BubbleKey = "bubble";

        /// <summary>
        /// CandleStick RadControl Key.
        /// </summary>
        public const string CandleStickKey = "candlestick";

        /// <summary>
        /// Doughnut RadControl Key.
        /// </summary>
        public const string DoughnutKey = "doughnut";

        /// <summary>
        /// Line RadControl Key.
        /// </summary>
        public const string LineKey = "line";

        /// <summary>
        /// Pie RadControl Key.
        /// </summary>
        public const string PieKey = "pie";

        /// <summary>
        /// Range RadControl Key.
        /// </summary>
        public const string RangeKey = "range";

        /// <summary>
        /// Spline RadControl Key.
        /// </summary>
        public const string SplineKey = "spline";

        /// <summary>
        /// SplineArea RadControl Key.
        /// </summary>
        public const string SplineAreaKey = "splinearea";

        /// <summary>
        /// SplineRange RadControl Key.
        /// </summary>
        public const string SplineRangeKey = "splinerange";

        /// <summary>
        /// StackedArea RadControl Key.
        /// </summary>
        public const string StackedAreaKey = "stackedarea";

        /// <summary>
        /// StackedArea100 RadControl Key.
        /// </summary>
        public const string StackedArea100Key = "stackedarea100";

        /// <summary>
        /// StackedBar RadControl Key.
        /// </summary>
        public const string StackedBarKey = "stackedbar";

        /// <summary>
        /// StackedBar100 RadControl Key.
        /// </summary>
        public const string StackedBar100Key = "stackedbar100";

        /// <summary>
        /// StackedLine RadControl Key.
        /// </summary>
        public const string StackedLineKey = "stackedline";

        /// <summary>
        /// StackedSpline RadControl Key.
        /// </summary>
        public const string StackedSplineKey = "stackedspline";

        /// <summary>
        /// StackedSplineArea RadControl Key.
        /// </summary>
        public const string StackedSplineAreaKey = "stackedsplinearea";

        /// <summary>
        /// StackedSplineArea100 RadControl Key.
        /// </summary>
        public const string StackedSplineArea100Key = "stackedsplinearea100";

        /// <summary>
        /// Stick RadControl Key.
        /// </summary>
        public const string StickKey = "stick";

        /// <summary>
        /// LineSeries RadControl Key.
        /// </summary>
        public const string LineSeriesKey = "lineseries";

        /// <summary>
        /// StepLineSeries RadControl Key.
        /// </summary>
        public const string StepLineSeriesKey = "steplineseries";

        /// <summary>
        /// StepLine RadControl Key.
        /// </summary>
        public const string StepLineKey = "stepline";

        /// <summary>
        /// StepAreaSeries RadControl Key.
        /// </summary>
        public const string StepAreaSeriesKey = "stepareaseries";

        /// <summary>
        /// StepArea RadControl Key.
        /// </summary>
        public const string StepAreaKey = "steparea";

        /// <summary>
        /// ParametricLine RadControl Key.
        /// </summary>
        public const string ParametricLineKey = "parametricline";

        /// <summary>
        /// RangeSeries RadControl Key.
        /// </summary>
        public const string RangeSeriesKey = "rangeseries";

        /// <summary>
        /// SplineAreaSeries RadControl Key.
        /// </summary>
        public const string SplineAreaSeriesKey = "splineareaseries";

        /// <summary>
        /// SplineSeries RadControl Key.
        /// </summary>
        public const string SplineSeriesKey = "splineseries";

        /// <summary>
        /// SplineRangeSeries RadControl Key.
        /// </summary>
        public const string SplineRangeSeriesKey = "splinerangeseries";

        /// <summary>
        /// StackedArea100Series RadControl Key.
        /// </summary>
        public const string StackedArea100SeriesKey = "stackedarea100series";

        /// <summary>
        /// StackedAreaSeries RadControl Key.
        /// </summary>
        public const string StackedAreaSeriesKey = "stackedareaseries";

        /// <summary>
        /// StackedLineSeries RadControl Key.
        /// </summary>
        public const string StackedLineSeriesKey = "stackedlineseries";

        /// <summary>
        /// StackedSplineArea100Series RadControl Key.
        /// </summary>
        public const string StackedSplineArea100SeriesKey = "stackedsplinearea100series";

        /// <summary>
        /// StackedSplineAreaSeries RadControl Key.
        /// </summary>
        public const string StackedSplineAreaSeriesKey = "stackedsplineareaseries";

        /// <summary>
        /// StackedSplineSeries RadControl Key.
        /// </summary>
        public const string StackedSplineSeriesKey = "stackedsplineseries";

        /// <summary>
        /// ChartArea RadControl Key.
        /// </summary>
        public const string ChartAreaKey = "chartarea";

        /// <summary>
        /// HorizontalGridLine2D RadControl Key.
        /// </summary>
        public const string HorizontalGridLine2DKey = "horizontalgridline2d";

        /// <summary>
        /// ChartPanel RadControl Key.
        /// </summary>
        public const string ChartPanelKey = "chartpanel";

        /// <summary>
        /// VerticalGridLine2D RadControl Key.
        /// </summary>
        public const string VerticalGridLine2DKey = "verticalgridline2d";

        /// <summary>
        /// ChartLegend RadControl Key.
        /// </summary>
        public const string ChartLegendKey = "chartlegend";

        /// <summary>
        /// ChartLegendItem RadControl Key.
        /// </summary>
        public const string ChartLegendItemKey = "chartlegenditem";

        /// <summary>
        /// RadChart RadControl Key.
        /// </summary>
        public const string RadChartKey = "radchart";

        /// <summary>
        /// ChartTextBox RadControl Key.
        /// </summary>
        public const string ChartTextBoxKey = "textbox";

        /// <summary>
        /// ChartTitle RadControl Key.
        /// </summary>
        public const string ChartTitleKey = "charttitle";

        /// <summary>
        /// HorizontalBar RadControl Key.
        /// </summary>
        public const string HorizontalBarKey = "horizontalbar";

        /// <summary>
        /// RangeBar RadControl Key.
        /// </summary>
        public const string RangeBarKey = "rangebar";

        /// <summary>
        /// HorizontalRangeBar RadControl Key.
        /// </summary>
        public const string HorizontalRangeBarKey = "horizontalrangebar";

        /// <summary>
        /// HorizontalStackedBar RadControl Key.
        /// </summary>
        public const string HorizontalStackedBarKey = "horizontalstackedbar";

        /// <summary>
        /// HorizontalStackedBar100 RadControl Key.
        /// </summary>
        public const string HorizontalStackedBar100Key = "horizontalstackedbar100";

        /// <summary>
        /// HorizontalStripLine2D RadControl Key.
        /// </summary>
        public const string HorizontalStripLine2DKey = "horizontalstripline2d";

        /// <summary>
        /// VerticalStripLine2D RadControl Key.
        /// </summary>
        public const string VerticalStripLine2DKey = "verticalstripline2d";

        /// <summary>
        /// SeriesItemLabel RadControl Key.
        /// </summary>
        public const string SeriesItemLabelKey = "seriesitemlabel";

        /// <summary>
        /// HorizontalGridLines2D RadControl Key.
        /// </summary>
        public const string HorizontalGridLines2DKey = "horizontalgridlines2d";

        /// <summary>
        /// VerticalGridLines2D RadControl Key.
        /// </summary>
        public const string VerticalGridLines2DKey = "verticalgridlines2d";

        /// <summary>
        /// HorizontalStripLines2D RadControl Key.
        /// </summary>
        public const string HorizontalStripLines2DKey = "horizontalstriplines2d";

        /// <summary>
        /// VerticalStripLines2D RadControl Key.
        /// </summary>
        public const string VerticalStripLines2DKey = "verticalstriplines2d";

        /// <summary>
        /// ChartAxisTitle RadControl Key.
        /// </summary>
        public const string ChartAxisTitleKey = "axistitle";

        /// <summary>
        /// Chart3DLabels RadControl Key.
        /// </summary>
        public const string Chart3DLabelsKey = "label3d";

        /// <summary>
        /// Chart3DLabelsText RadControl Key.
        /// </summary>
        public const string Chart3DLabelsTextKey = "label3d";

        /// <summary>
        /// Chart3DTitleLabels RadControl Key.
        /// </summary>
        public const string Chart3DTitleLabelsKey = "titlelabel3d";

        /// <summary>
        /// Chart3DLayoutTransformControl RadControl Key.
        /// </summary>
        public const string Chart3DLayoutTransformControlKey = "layouttransformcontrol";

        /// <summary>
        /// ChartPlotAreaAxisX2D RadControl Key.
        /// </summary>
        public const string ChartPlotAreaAxisX2DKey = "plotareaaxisx2d";

        /// <summary>
        /// ChartPlotAreaAxisY2D RadControl Key.
        /// </summary>
        public const string ChartPlotAreaAxisY2DKey = "plotareaaxisy2d";

        /// <summary>
        /// ChartHorizontalMinorTicks2D RadControl Key.
        /// </summary>
        public const string ChartHorizontalMinorTicks2DKey = "horizontalminorticks2d";

        /// <summary>
        /// ChartVerticalMinorTicks2D RadControl Key.
        /// </summary>
        public const string ChartVerticalMinorTicks2DKey = "verticalminorticks2d";

        /// <summary>
        /// ChartPointMark RadControl Key.
        /// </summary>
        public const string ChartPointMarkKey = "pointmark";

        /// <summary>
        /// NoDataControl RadControl Key.
        /// </summary>
        public const string ChartNoDataControlKey = "nodatacontrol";

        /// <summary>
        /// LabelsPanelControl RadControl Key.
        /// </summary>
        public const string ChartLabelsPanelControlKey = "labelspanel";

        /// <summary>
        /// PanZoomBar RadControl Key.
        /// </summary>
        public const string PanZoomBarKey = "panzoombar";
        #endregion

        #region ChartingKit

        /// <summary>
        /// RadCartesianChart RadControl Key.
        /// </summary>
        public const string RadCartesianChartKey = "radcartesianchart";

        /// <summary>
        /// RadPieChart RadControl Key.
        /// </summary>
        public const string RadPieChartKey = "radpiechart";

        /// <summary>
        /// RadPolarChart RadControl Key.
        /// </summary>
        public const string RadPolarChartKey = "radpolarchart";

        #region Series
        /// <summary>
        /// BarSeries RadControl Key.
        /// </summary>
        public const string ChartingKitBarSeriesKey = "barseries";

        /// <summary>
        /// BoxPlotSeries RadControl Key.
        /// </summary>
        public const string ChartingKitBoxPlotSeriesKey = "boxplotseries";

        /// <summary>
        /// LineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitLineSeriesKey = "lineseries";

        /// <summary>
        /// SplineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitSplineSeriesKey = "splineseries";

        /// <summary>
        /// AreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitAreaSeriesKey = "areaseries";

        /// <summary>
        /// StepAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitStepAreaSeriesKey = "stepareaseries";

        /// <summary>
        /// SplineAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitSplineAreaSeriesKey = "splineareaseries";

        /// <summary>
        /// RangeSplineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRangeSplineSeriesKey = "rangesplineseries";

        /// <summary>
        /// OhlcSeries RadControl Key.
        /// </summary>
        public const string ChartingKitOhlcSeriesKey = "ohlcseries";

        /// <summary>
        /// CandlestickSeries RadControl Key.
        /// </summary>
        public const string ChartingKitCandlestickSeriesKey = "candlestickseries";

        /// <summary>
        /// ScatterPointSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterPointSeriesKey = "scatterpointseries";

        /// <summary>
        /// ScatterBubbleSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterBubbleSeriesKey = "scatterbubbleseries";

        /// <summary>
        /// PointSeries RadControl Key.
        /// </summary>
        public const string ChartingKitPointSeriesKey = "pointseries";

        /// <summary>
        /// BubbleSeries RadControl Key.
        /// </summary>
        public const string ChartingKitBubbleSeriesKey = "bubbleseries";

        /// <summary>
        /// PieSeries RadControl Key.
        /// </summary>
        public const string ChartingKitPieSeriesKey = "pieseries";

        /// <summary>
        /// DoughnutSeries RadControl Key.
        /// </summary>
        public const string ChartingKitDoughnutSeriesKey = "doughnutseries";

        /// <summary>
        /// PolarLineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitPolarLineSeriesKey = "polarlineseries";

        /// <summary>
        /// PolarAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitPolarAreaSeriesKey = "polarareaseries";

        /// <summary>
        /// PolarPointSeries RadControl Key.
        /// </summary>
        public const string ChartingKitPolarPointSeriesKey = "polarpointseries";

        #endregion
        #region Axis
        /// <summary>
        /// CategoricalAxis RadControl Key.
        /// </summary>
        public const string CategoricalAxisKey = "categoricalaxis";

        /// <summary>
        /// LinearAxis RadControl Key.
        /// </summary>
        public const string LinearAxisKey = "linearaxis";

        /// <summary>
        /// PolarAxis RadControl Key.
        /// </summary>
        public const string PolarAxisKey = "polaraxis";

        /// <summary>
        /// NumericRadialAxis RadControl Key.
        /// </summary>
        public const string NumericRadialAxisKey = "numericradialaxis";
        #endregion
        #region Chart grid
        /// <summary>
        /// CartesianChartGrid RadControl Key.
        /// </summary>
        public const string CartesianChartGridKey = "cartesianchartgrid";

        /// <summary>
        /// PolarChartGrid RadControl Key.
        /// </summary>
        public const string PolarChartGridKey = "polarchartgrid";
        #endregion
        #region Chart elements
        /// <summary>
        /// BoxPlotShape RadControl Key.
        /// </summary>
        public const string BoxPlotShapeKey = "boxplotshape";

        /// <summary>
        /// Candlestick RadControl Key.
        /// </summary>
        public const string CandlestickKey = "candlestick";

        /// <summary>
        /// OhlcStick RadControl Key.
        /// </summary>
        public const string OhlcStickKey = "ohlcstick";
        #endregion
        #region Additional axes
        /// <summary>
        /// LogarithmicAxis RadControl Key.
        /// </summary>
        public const string LogarithmicAxisKey = "logarithmicaxis";

        /// <summary>
        /// DateTimeCategoricalAxis RadControl Key.
        /// </summary>
        public const string DateTimeCategoricalAxisKey = "datetimecategoricalaxis";

        /// <summary>
        /// DateTimeContinuousAxis RadControl Key.
        /// </summary>
        public const string DateTimeContinuousAxisKey = "datetimecontinuousaxis";
        #endregion
        #region Indicators
        /// <summary>
        /// MovingAverageIndicator RadControl Key.
        /// </summary>
        public const string MovingAverageIndicatorKey = "movingaverageindicator";

        /// <summary>
        /// ExponentialMovingAverageIndicator RadControl Key.
        /// </summary>
        public const string ExponentialMovingAverageIndicatorKey = "exponentialmovingaverageindicator";

        /// <summary>
        /// ModifiedMovingAverageIndicator RadControl Key.
        /// </summary>
        public const string ModifiedMovingAverageIndicatorKey = "modifiedmovingaverageindicator";

        /// <summary>
        /// ModifiedExponentialMovingAverageIndicator RadControl Key.
        /// </summary>
        public const string ModifiedExponentialMovingAverageIndicatorKey = "modifiedexponentialmovingaverageindicator";

        /// <summary>
        /// WeightedMovingAverageIndicator RadControl Key.
        /// </summary>
        public const string WeightedMovingAverageIndicatorKey = "weightedmovingaverageindicator";

        /// <summary>
        /// AdaptiveMovingAverageKaufmanIndicator RadControl Key.
        /// </summary>
        public const string AdaptiveMovingAverageKaufmanIndicatorKey = "adaptivemovingaveragekaufmanindicator";

        /// <summary>
        /// AverageTrueRangeIndicator RadControl Key.
        /// </summary>
        public const string AverageTrueRangeIndicatorKey = "averagetruerangeindicator";

        /// <summary>
        /// CommodityChannelIndexIndicator RadControl Key.
        /// </summary>
        public const string CommodityChannelIndexIndicatorKey = "commoditychannelindexindicator";

        /// <summary>
        /// MacdIndicator RadControl Key.
        /// </summary>
        public const string MacdIndicatorKey = "macdindicator";

        /// <summary>
        /// MacdhIndicator RadControl Key.
        /// </summary>
        public const string MacdhIndicatorKey = "macdhindicator";

        /// <summary>
        /// RaviIndicator RadControl Key.
        /// </summary>
        public const string RaviIndicatorKey = "raviindicator";

        /// <summary>
        /// TrixIndicator RadControl Key.
        /// </summary>
        public const string TrixIndicatorKey = "trixindicator";

        /// <summary>
        /// UltimateOscillatorIndicator RadControl Key.
        /// </summary>
        public const string UltimateOscillatorIndicatorKey = "ultimateoscillatorindicator";

        /// <summary>
        /// BollingerBandsIndicator RadControl Key.
        /// </summary>
        public const string BollingerBandsIndicatorKey = "bollingerbandsindicator";

        /// <summary>
        /// MomentumIndicator RadControl Key.
        /// </summary>
        public const string MomentumIndicatorKey = "momentumindicator";

        /// <summary>
        /// OscillatorIndicator RadControl Key.
        /// </summary>
        public const string OscillatorIndicatorKey = "oscillatorindicator";

        /// <summary>
        /// RateOfChangeIndicator RadControl Key.
        /// </summary>
        public const string RateOfChangeIndicatorKey = "rateofchangeindicator";

        /// <summary>
        /// RelativeMomentumIndexIndicator RadControl Key.
        /// </summary>
        public const string RelativeMomentumIndexIndicatorKey = "relativemomentumindexindicator";

        /// <summary>
        /// RelativeStrengthIndexIndicator RadControl Key.
        /// </summary>
        public const string RelativeStrengthIndexIndicatorKey = "relativestrengthindexindicator";

        /// <summary>
        /// StochasticFastIndicator RadControl Key.
        /// </summary>
        public const string StochasticFastIndicatorKey = "stochasticfastindicator";

        /// <summary>
        /// StochasticSlowIndicator RadControl Key.
        /// </summary>
        public const string StochasticSlowIndicatorKey = "stochasticslowindicator";

        /// <summary>
        /// TrueRangeIndicator RadControl Key.
        /// </summary>
        public const string TrueRangeIndicatorKey = "truerangeindicator";
        #endregion
        #region Polar Series
        /// <summary>
        /// RadarAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRadarAreaSeriesKey = "radarareaseries";

        /// <summary>
        /// RadarLineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRadarLineSeriesKey = "radarlineseries";

        /// <summary>
        /// RadarPointSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRadarPointSeriesKey = "radarpointseries";
        #endregion
        #region Polar Axis
        /// <summary>
        /// CategoricalRadialAxis RadControl Key.
        /// </summary>
        public const string CategoricalRadialAxisKey = "categoricalradialaxis";
        #endregion
        #region Pie
        /// <summary>
        /// TrackBallInfoControl RadControl Key.
        /// </summary>
        public const string TrackBallInfoControlKey = "trackballinfocontrol";
        #endregion
        #region XY Series
        /// <summary>
        /// ScatterLineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterLineSeriesKey = "scatterlineseries";

        /// <summary>
        /// ScatterSplineSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterSplineSeriesKey = "scattersplineseries";

        /// <summary>
        /// ScatterSplineAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterSplineAreaSeriesKey = "scattersplineareaseries";

        /// <summary>
        /// ScatterAreaSeries RadControl Key.
        /// </summary>
        public const string ChartingKitScatterAreaSeriesKey = "scatterareaseries";
        #endregion
        #region Annotations
        /// <summary>
        /// CartesianGridLineAnnotation RadControl Key.
        /// </summary>
        public const string CartesianGridLineAnnotationKey = "cartesiangridlineannotation";

        /// <summary>
        /// CartesianPlotBandAnnotation RadControl Key.
        /// </summary>
        public const string CartesianPlotBandAnnotationKey = "cartesianplotbandannotation";

        /// <summary>
        /// CartesianMarkedZoneAnnotation RadControl Key.
        /// </summary>
        public const string CartesianMarkedZoneAnnotationKey = "cartesianmarkedzoneannotation";

        /// <summary>
        /// CartesianCustomAnnotation RadControl Key.
        /// </summary>
        public const string CartesianCustomAnnotationKey = "cartesiancustomannotation";

        /// <summary>
        /// PolarAxisGridLineAnnotation RadControl Key.
        /// </summary>
        public const string PolarAxisGridLineAnnotationKey = "polaraxisgridlineannotation";

        /// <summary>
        /// PolarAxisPlotBandAnnotation RadControl Key.
        /// </summary>
        public const string PolarAxisPlotBandAnnotationKey = "polaraxisplotbandannotation";

        /// <summary>
        /// PolarCustomAnnotation RadControl Key.
        /// </summary>
        public const string PolarCustomAnnotationKey = "polarcustomannotation";

        /// <summary>
        /// RadialAxisGridLineAnnotation RadControl Key.
        /// </summary>
        public const string RadialAxisGridLineAnnotationKey = "radialaxisgridlineannotation";

        /// <summary>
        /// RadialAxisPlotBandAnnotation RadControl Key.
        /// </summary>
        public const string RadialAxisPlotBandAnnotationKey = "radialaxisplotbandannotation";
        #endregion
        #region Appearance
        /// <summary>
        /// RangeSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRangeSeriesKey = "rangeseries";

        /// <summary>
        /// RangeBarSeries RadControl Key.
        /// </summary>
        public const string ChartingKitRangeBarSeriesKey = "rangebarseries";
        #endregion
        #endregion

        #region RadControls

        /// <summary>
        /// RadExpander RadControl Key.
        /// </summary>
        public const string ExpanderKey = "radexpander";

        /// <summary>
        /// HtmlPlaceholder Key.
        /// </summary>
        public const string HtmlPlaceholderKey = "radhtmlplaceholder";

        /// <summary>
        /// Indicates the RadProgressBar Key.
        /// </summary>
        public const string ProgressBarKey = "radprogressBar";

        /// <summary>
        /// The slider RadControl key.
        /// </summary>
        public const string SliderKey = "radslider";

        /// <summary>
        /// The tickbar RadControl key.
        /// </summary>
        public const string TickBarKey = "radtickbar";

        /// <summary>
        /// Uniform grid RadControl key.
        /// </summary>
        public const string UniformGridKey = "raduniformgrid";

        #region RadButton
        /// <summary>
        /// Button RadControl Key.
        /// </summary>
        public const string ButtonKey = "radbutton";

        /// <summary>
        /// RadioButton RadControl Key.
        /// </summary>
        public const string RadioButtonKey = "radradiobutton";

        /// <summary>
        /// ToggleButton RadControl Key.
        /// </summary>
        public const string ToggleButtonKey = "radtogglebutton";

        /// <summary>
        /// DropDownButton RadControl Key.
        /// </summary>
        public const string DropDownButtonKey = "raddropdownbutton";

        /// <summary>
        /// SplitButton RadControl Key.
        /// </summary>
        public const string SplitButtonKey = "radsplitbutton";

        /// <summary>
        /// ListBox RadControl Key.
        /// </summary>
        public const string ListBoxKey = "radlistbox";

        /// <summary>
        /// ListBoxItem RadControl Key.
        /// </summary>
        public const string ListBoxItemKey = "radlistboxitem";
        #endregion

        #region RadDataBar
        /// <summary>
        /// RadDataBar RadControl Key.
        /// </summary>
        public const string RadDataBarKey = "raddatabar";

        /// <summary>
        /// DataBarShape RadControl Key.
        /// </summary>
        public const string DataBarShapeKey = "databarshape";

        /// <summary>
        /// RadStackedDataBar RadControl Key.
        /// </summary>
        public const string RadStackedDataBarKey = "radstackeddatabar";

        /// <summary>
        /// RadStacked100DataBar RadControl Key.
        /// </summary>
        public const string RadStacked100DataBarKey = "radstacked100databar";

        /// <summary>
        /// RadDataAxis RadControl Key.
        /// </summary>
        public const string RadDataAxisKey = "radhorizontaldataaxis";

        /// <summary>
        /// RadVerticalDataAxis RadControl Key.
        /// </summary>
        public const string RadVerticalDataAxisKey = "radverticaldataaxis";

        /// <summary>
        /// HorizontalDataAxisTick RadControl Key.
        /// </summary>
        public const string HorizontalDataAxisTickKey = "horizontaldataaxistick";

        /// <summary>
        /// VerticalDataAxisTick RadControl Key.
        /// </summary>
        public const string VerticalDataAxisTickKey = "verticaldataaxistick";

        /// <summary>
        /// DataAxisLabel RadControl Key.
        /// </summary>
        public const string DataAxisLabelKey = "dataaxislabel";
        #endregion

        #region RadDocking
        #region Docking
        /// <summary>
        /// RadDocking RadControl Key.
        /// </summary>
        public const string DockingKey = "raddocking";

        /// <summary>
        /// RadSplitContainer RadControl Key.
        /// </summary>
        public const string SplitContainerKey = "radsplitcontainer";

        /// <summary>
        /// ToolWindow RadControl Key.
        /// </summary>
        public const string ToolWindowKey = "toolwindow";

        /// <summary>
        /// DocumentHost RadControl Key.
        /// </summary>
        public const string DocumentHostKey = "documenthost";

        /// <summary>
        /// AutoHideArea RadControl Key.
        /// </summary>
        public const string AutoHideAreaKey = "autohidearea";

        /// <summary>
        /// RadPaneGroup RadControl Key.
        /// </summary>
        public const string PaneGroupKey = "radpanegroup";

        /// <summary>
        /// PaneHeader RadControl Key.
        /// </summary>
        public const string PaneHeaderKey = "paneheader";

        /// <summary>
        /// RadPane RadControl Key.
        /// </summary>
        public const string PaneKey = "radpane";

        /// <summary>
        /// RadDocumentPane RadControl Key.
        /// </summary>
        public const string DocumentPaneKey = "raddocumentpane";

        /// <summary>
        /// RadGridResizer RadControl Key.
        /// </summary>
        public const string GridResizerKey = "radgridresizer";
        #endregion
        #endregion

        #region RadGanttView
        #region View
        /// <summary>
        /// RadGanttView RadControl Key.
        /// </summary>
        public const string RadGanttViewKey = "radganttview";
        #endregion

        #region Graphical Presenters
        /// <summary>
        /// ProgressPresenter RadControl Key.
        /// </summary>
        public const string ProgressPresenterKey = "progresspresenter";

        /// <summary>
        /// Milestone RadControl Key.
        /// </summary>
        public const string MilestoneKey = "milestone";

        /// <summary>
        /// Summary RadControl Key.
        /// </summary>
        public const string SummaryKey = "summary";

        /// <summary>
        /// Task RadControl Key.
        /// </summary>
        public const string TaskKey = "task";
        #endregion

        #region Columns
        /// <summary>
        /// Header RadControl Key.
        /// </summary>
        public const string HeaderKey = "column header";

        /// <summary>
        /// TreeCell RadControl Key.
        /// </summary>
        public const string TreeCellKey = "tree cell";

        /// <summary>
        /// SimpleCell RadControl Key.
        /// </summary>
        public const string SimpleCellKey = "simple cell";
        #endregion
        #endregion

        #region RadGauge

        /// <summary>
        /// RadGauge RadControl Key.
        /// </summary>
        public const string RadGaugeKey = "radgauge";

        /// <summary>
        /// LinearGauge RadControl Key.
        /// </summary>
        public const string LinearGaugeKey = "lineargauge";

        /// <summary>
        /// RadialGauge RadControl Key.
        /// </summary>
        public const string RadialGaugeKey = "radialgauge";

        #region Scales
        /// <summary>
        /// LinearScale RadControl Key.
        /// </summary>
        public const string GaugeLinearScaleKey = "linearscale";

        /// <summary>
        /// RadialScale RadControl Key.
        /// </summary>
        public const string GaugeRadialScaleKey = "radialscale";
        #endregion

        #region Ranges
        /// <summary>
        /// LinearRange RadControl Key.
        /// </summary>
        public const string GaugeLinearRangeKey = "linearrange";

        /// <summary>
        /// RadialRange RadControl Key.
        /// </summary>
        public const string GaugeRadialRangeKey = "radialrange";
        #endregion

        #region Ticks
        /// <summary>
        /// Label RadControl Key.
        /// </summary>
        public const string GaugeLabelKey = "ticklabel";

        /// <summary>
        /// Tick RadControl Key.
        /// </summary>
        public const string GaugeTickKey = "tick";
        #endregion

        #region Indicators
        /// <summary>
        /// Indicator RadControl Key.
        /// </summary>
        public const string GaugeIndicatorKey = "indicatorlist";

        /// <summary>
        /// Marker RadControl Key.
        /// </summary>
        public const string GaugeMarkerKey = "marker";

        /// <summary>
        /// LinearBar RadControl Key.
        /// </summary>
        public const string GaugeLinearBarKey = "linearbar";

        /// <summary>
        /// RadialBar RadControl Key.
        /// </summary>
        public const string GaugeRadialBarKey = "radialbar";

        /// <summary>
        /// NumericIndicator RadControl Key.
        /// </summary>
        public const string GaugeNumericIndicatorKey = "numericindicator";

        /// <summary>
        /// StateIndicator RadControl Key.
        /// </summary>
        public const string GaugeStateIndicatorKey = "stateindicator";

        /// <summary>
        /// Needle RadControl Key.
        /// </summary>
        public const string GaugeNeedleKey = "needle";

        /// <summary>
        /// CustomTickMark RadControl Key.
        /// </summary>
        public const string GaugeCustomTickMarkKey = "customtickmark";
        #endregion
        #endregion

        #region RadHeatMap
        /// <summary>
        /// RadHeatMap RadControl Key.
        /// </summary>
        public const string RadHeatMapKey = "radheatmap";

        /// <summary>
        /// HeatMapColorGrid RadControl Key.
        /// </summary>
        public const string HeatMapColorGridKey = "heatmapcolorgrid";

        /// <summary>
        /// HeatMapColumnLabelsControl RadControl Key.
        /// </summary>
        public const string HeatMapColumnLabelsControlKey = "heatmapcolumnlabelscontrol";

        /// <summary>
        /// HeatMapRowLabelsControl RadControl Key.
        /// </summary>
        public const string HeatMapRowLabelsControlKey = "heatmaprowlabelscontrol";
        #endregion

        #region RadAutoCompleteBox

        /// <summary>
        /// RadAutoCompleteBox RadControl Key.
        /// </summary>
        public const string RadAutoCompleteBoxKey = "radautocompletebox";

        /// <summary>
        /// RadAutoCompleteBoxItem RadControl Key.
        /// </summary>
        public const string RadAutoCompleteBoxItemKey = "radautocompleteboxitem";

        #endregion
        #region RadGridView

        /// <summary>
        /// GridViewCell RadControl Key.
        /// </summary>
        public const string GridViewCellKey = "gridviewcell";

        /// <summary>
        /// GridViewFooterCell RadControl Key.
        /// </summary>
        public const string GridViewFooterCellKey = "gridviewfootercell";

        /// <summary>
        /// GridViewFooterRow RadControl Key.
        /// </summary>
        public const string GridViewFooterRowKey = "gridviewfooterrow";

        /// <summary>
        /// GridViewNewRow RadControl Key.
        /// </summary>
        public const string GridViewNewRowKey = "gridviewnewrow";

        /// <summary>
        /// GridViewRow RadControl Key.
        /// </summary>
        public const string GridViewRowKey = "gridviewrow";

        /// <summary>
        /// RadGridView RadControl Key.
        /// </summary>
        public const string GridViewKey = "radgridview";

        /// <summary>
        /// GridViewExpandableRow RadControl Key.
        /// </summary>
        public const string GridViewExpandableRowKey = "gridviewexpandablerow";

        /// <summary>
        /// GridViewHeaderCell RadControl Key.
        /// </summary>
        public const string GridViewHeaderCellKey = "gridviewheadercell";

        /// <summary>
        /// GridViewHeaderRow RadControl Key.
        /// </summary>
        public const string GridViewHeaderRowKey = "gridviewheaderrow";

        /// <summary>
        /// GridViewGroupPanel RadControl Key.
        /// </summary>
        public const string GridViewGroupPanelKey = "gridviewgrouppanel";

        /// <summary>
        /// GridViewGroupPanelCell RadControl Key.
        /// </summary>
        public const string GridViewGroupPanelCellKey = "gridviewgrouppanelcell";

        /// <summary>
        /// GridViewGroupPanelItem RadControl Key.
        /// </summary>
        public const string GridViewGroupPanelItemKey = "gridviewgrouppanelitem";

        /// <summary>
        /// AggregateResultsList RadControl Key.
        /// </summary>
        public const string AggregateResultsListKey = "aggregateresultslist";

        /// <summary>
        /// GridViewAggregateResultCell RadControl Key.
        /// </summary>
        public const string GridViewAggregateResultCellKey = "gridviewaggregateresultcell";

        /// <summary>
        /// GridViewGroupRow RadControl Key.
        /// </summary>
        public const string GridViewGroupRowKey = "gridviewgrouprow";

        /// <summary>
        /// GroupHeaderRow RadControl Key.
        /// </summary>
        public const string GroupHeaderRowKey = "groupheaderrow";

        /// <summary>
        /// TreeListViewRow RadControl Key.
        /// </summary>
        public const string TreeListViewRowKey = "treelistviewrow";
        #endregion
        #region RadCalendar

        /// <summary>
        /// RadCalendar RadControl Key.
        /// </summary>
        public const string CalendarKey = "radcalendar";

        /// <summary>
        /// CalendarView RadControl Key.
        /// </summary>
        public const string CalendarViewKey = "calendarview";

        /// <summary>
        /// CalendarPanel RadControl Key.
        /// </summary>
        public const string CalendarPanelKey = "calendarpanel";

        /// <summary>
        /// CalendarButton RadControl Key.
        /// </summary>
        public const string CalendarButtonKey = "calendarbutton";
        #endregion
        #region RadComboBox

        /// <summary>
        /// RadComboBox RadControl Key.
        /// </summary>
        public const string ComboBoxKey = "radcombobox";

        /// <summary>
        /// RadComboBoxItem RadControl Key.
        /// </summary>
        public const string ComboBoxItemKey = "radcomboboxitem";
        #endregion
        
        #region RadPicker

        /// <summary>
        /// PickerToggleButton RadControl key.
        /// </summary>
        public const string PickerToggleButtonKey = "pickertogglebutton";
        #endregion

        #region RadInput 
        #region RadMaskedInput
        /// <summary>
        /// RadMaskedTextBox RadControl Key.
        /// </summary>
        public const string MaskedTextBoxKey = "radmaskedtextbox";

        /// <summary>
        /// RadMaskedInput RadControl Key.
        /// </summary>
        public const string MaskedInput = "radmaskedinputbase";

        /// <summary>
        /// ExtendedTextBox RadControl Key.
        /// </summary>
        public const string ExtendedTextBoxKey = "extendedtextbox";

        /// <summary>
        /// RadNumeric RadControl Key.
        /// </summary>
        public const string NumericKey = "radnumericupdown";

        /// <summary>
        /// RadDatePicker RadControl Key.
        /// </summary>
        public const string DatePickerKey = "raddatepicker";

        /// <summary>
        /// RadDateTimePicker RadControl Key.
        /// </summary>
        public const string DateTimePickerKey = "raddatetimepicker";

        /// <summary>
        /// RadClock RadControl Key.
        /// </summary>
        public const string ClockKey = "radclock";

        /// <summary>
        /// DateTimePickerClock RadControl Key.
        /// </summary>
        public const string DateTimePickerClockKey = "datetimepickerclock";

        /// <summary>
        /// RadClockItem RadControl Key.
        /// </summary>
        public const string ClockItemKey = "radclockitem";

        /// <summary>
        /// RadTimePicker RadControl Key.
        /// </summary>
        public const string TimePickerKey = "radtimepicker";
        #endregion

        #region RadColorPicker
        /// <summary>
        /// RadColorPicker RadControl Key.
        /// </summary>
        public const string ColorPickerKey = "radcolorpicker";

        /// <summary>
        /// RadColorSelector RadControl Key.
        /// </summary>
        public const string ColorSelectorKey = "radcolorselector";

        /// <summary>
        /// RadColorPaletteView RadControl Key.
        /// </summary>
        public const string ColorPaletteViewKey = "radcolorpaletteview";

        /// <summary>
        /// RadColorPaletteViewItem RadControl Key.
        /// </summary>
        public const string ColorPaletteViewItemKey = "radcolorpaletteviewitem";
        #endregion
        #region RadUpload
        /// <summary>
        /// RadUpload RadControl Key.
        /// </summary>
        public const string UploadKey = "radupload";

        /// <summary>
        /// RadUploadItem RadControl Key.
        /// </summary>
        public const string UploadItemKey = "raduploaditem";
        #endregion
        #region RadMaskedTextBox


        /// <summary>
        /// RadPickerTextBox RadControl Key.
        /// </summary>
        public const string PickerTextBoxKey = "pickertextbox";
        #endregion
        #region RadWatermarkTextBox
        /// <summary>
        /// RadWatermarkTextBox RadControl Key.
        /// </summary>
        public const string WatermarkTextBoxKey = "radwatermarktextbox";
        #endregion
        #endregion

        #region RadLegend
        /// <summary>
        /// RadLegend RadControl Key.
        /// </summary>
        public const string RadLegendKey = "radlegend";

        /// <summary>
        /// LegendItemControl RadControl Key.
        /// </summary>
        public const string LegendItemControlKey = "legenditemcontrol";
        #endregion
        

        #region RadMap
        /// <summary>
        /// RadMap RadControl Key.
        /// </summary>
        public const string RadMapKey = "radmap";

        /// <summary>
        /// RadMiniMap RadControl Key.
        /// </summary>
        public const string RadMiniMapKey = "minimap";

        /// <summary>
        /// InformationLayer RadControl Key.
        /// </summary>
        public const string InformationLayerKey = "informationlayer";

        /// <summary>
        /// DynamicLayer RadControl Key.
        /// </summary>
        public const string DynamicLayerKey = "dynamiclayer";

        /// <summary>
        /// VisualizationLayer RadControl Key.
        /// </summary>
        public const string VisualizationLayerKey = "visualizationlayer";

        /// <summary>
        /// RadMapPinPoint RadControl Key.
        /// </summary>
        public const string RadMapPinPointKey = "mappinpoint";

        /// <summary>
        /// MapLegend RadControl Key.
        /// </summary>
        public const string MapLegendKey = "maplegend";

        /// <summary>
        /// MouseLocationIndicator RadControl Key.
        /// </summary>
        public const string MapMouseLocationIndicatorKey = "mapmouselocationindicator";

        /// <summary>
        /// CommandBar RadControl Key.
        /// </summary>
        public const string MapCommandBarKey = "mapcommandbar";

        /// <summary>
        /// MapNavigation RadControl Key.
        /// </summary>
        public const string MapNavigationKey = "mapnavigation";

        /// <summary>
        /// MapZoomBar RadControl Key.
        /// </summary>
        public const string MapZoomBarKey = "mapzoombar";

        #endregion

        #region RadMediaPlayer

        /// <summary>
        /// RadMediaPlayer RadControl Key.
        /// </summary>
        public const string MediaPlayerKey = "radmediaplayer";

        /// <summary>
        /// RadMediaItem RadControl Key.
        /// </summary>
        public const string MediaItemKey = "radmediaitem";

        /// <summary>
        /// RadMediaChapter RadControl Key.
        /// </summary>
        public const string MediaChapterKey = "radmediachapter";

        /// <summary>
        /// PlaylistPresenter RadControl Key.
        /// </summary>
        public const string PlaylistPresenterKey = "playlistpresenter";

        #endregion
        #region RadLayoutControl
        /// <summary>
        /// RadLayoutControl RadControl Key.
        /// </summary>
        public const string LayoutControlKey = "radlayoutcontrol";

        /// <summary>
        /// LayoutControlGroup RadControl Key.
        /// </summary>
        public const string LayoutControlGroupKey = "layoutcontrolgroup";

        /// <summary>
        /// LayoutControlExpanderGroup RadControl Key.
        /// </summary>
        public const string LayoutControlExpanderGroupKey = "layoutcontrolexpandergroup";

        /// <summary>
        /// LayoutControlTabGroup RadControl Key.
        /// </summary>
        public const string LayoutControlTabGroupKey = "layoutcontroltabgroup";

        /// <summary>
        /// LayoutControlTabGroupItem RadControl Key.
        /// </summary>
        public const string LayoutControlTabGroupItemKey = "layoutcontroltabgroupitem";

        /// <summary>
        /// LayoutControlManipulationPane RadControl Key.
        /// </summary>
        public const string LayoutControlManipulationPaneKey = "layoutcontrolmanipulationpane";

        /// <summary>
        /// LayoutControlSelectionIndicator RadControl Key.
        /// </summary>
        public const string LayoutControlSelectionIndicatorKey = "layoutcontrolselectionindicator";
        #endregion
        
        #region RadMenu

        /// <summary>
        /// TreeView Key.
        /// </summary>
        public const string TreeViewKey = "radtreeview";

        /// <summary>
        /// TreeViewItem Key.
        /// </summary>
        public const string TreeViewItemKey = "radtreeviewitem";
        /// <summary>
        /// CoverFlow Key.
        /// </summary>
        public const string CoverFlowKey = "radcoverflow";

        /// <summary>
        /// CoverFlow Item Key.
        /// </summary>
        public const string CoverFlowItemKey = "radcoverflowitem";

        /// <summary>
        /// TabControl Key.
        /// </summary>
        public const string TabControlKey = "radtabcontrol";

        /// <summary>
        /// TabItem Key.
        /// </summary>
        public const string TabItemKey = "radtabitem";

        /// <summary>
        /// PanelBar Key.
        /// </summary>
        public const string PanelBarKey = "radpanelbar";

        /// <summary>
        /// PanelBarItem Key.
        /// </summary>
        public const string PanelBarItemKey = "radpanelbaritem";

        /// <summary>
        /// Menu Key.
        /// </summary>
        public const string MenuKey = "radmenu";

        /// <summary>
        /// ContextMenu Key.
        /// </summary>
        public const string ContextMenuKey = "radcontextmenu";

        /// <summary>
        /// MenuItem Key.
        /// </summary>
        public const string MenuItemKey = "radmenuitem";

        /// <summary>
        /// ToolBar Key.
        /// </summary>
        public const string ToolBarKey = "radtoolbar";

        /// <summary>
        /// ToolBarTray Key.
        /// </summary>
        public const string ToolBarTrayKey = "radtoolbartray";

        /// <summary>
        /// Window Key.
        /// </summary>
        public const string WindowKey = "radwindow";

        /// <summary>
        /// OutlookBar Key.
        /// </summary>
        public const string OutlookBarKey = "radoutlookbar";

        /// <summary>
        /// OutlookBarItem Key.
        /// </summary>
        public const string OutlookBarItemKey = "radoutlookbaritem";

        /// <summary>
        /// MinimizedOutlookBarArea Key.
        /// </summary>
        public const string MinimizedOutlookBarAreaKey = "minimizedoutlookbararea";

        /// <summary>
        /// MinimizedOutlookBarItem Key.
        /// </summary>
        public const string MinimizedOutlookBarItemKey = "minimizedoutlookbaritem";

        /// <summary>
        /// TileView Key.
        /// </summary>
        public const string TileViewKey = "radtileview";

        /// <summary>
        /// TileViewItem Key.
        /// </summary>
        public const string TileViewItemKey = "radtileviewitem";

        /// <summary>
        /// FluidContentControl Key.
        /// </summary>
        public const string FluidContentControlKey = "radfluidcontentcontrol";

        /// <summary>
        /// Book Key.
        /// </summary>
        public const string BookKey = "radbook";

        /// <summary>
        /// BookItem Key.
        /// </summary>
        public const string BookItemKey = "radbookitem";
        #endregion

        #region RadTreeListView
        /// <summary>
        /// TreeListView Key.
        /// </summary>
        public const string TreeListViewKey = "radtreelistview";



        /// <summary>
        /// TreeListViewItem Key.
        /// </summary>
        public const string TreeListViewItemKey = "radtreelistviewitem";

        /// <summary>
        /// TreeListViewColumn Key.
        /// </summary>
        public const string TreeListViewColumnKey = "radcolumn";

        /// <summary>
        /// TreeListViewCell Key.
        /// </summary>
        public const string TreeListViewCellKey = "radcell";
        #endregion
        #region RadRibbonBar

        /// <summary>
        /// RibbonBar Key.
        /// </summary>
        public const string RibbonBarKey = "radribbonbar";
        

        /// <summary>
        /// QuickAccessToolbar Key.
        /// </summary>
        public const string QuickAccessToolbarKey = "quickaccesstoolbar";


        /// <summary>
        /// RibbonGroup Key.
        /// </summary>
        public const string RibbonGroupKey = "radribbongroup";
        
        /// <summary>
        /// RadRibbonButton Key.
        /// </summary>
        public const string RibbonButtonKey = "radribbonbutton";



        /// <summary>
        /// RadRibbonRadioButton Key.
        /// </summary>
        public const string RibbonRadioButtonKey = "radribbonradiobutton";


        /// <summary>
        /// RadRibbonSplitButton Key.
        /// </summary>
        public const string RibbonSplitButtonKey = "radribbonsplitbutton";


        /// <summary>
        /// RadRibbonDropDownButton Key.
        /// </summary>
        public const string RibbonDropDownButtonKey = "radribbondropdownbutton";
        #endregion

        #region RadWindow
        /// <summary>
        /// WindowTitle Key.
        /// </summary>
        public const string WindowTitleKey = "windowtitle";

        #endregion
        #region RadScheduleView

        #region RadScheduleView

        /// <summary>
        /// Scheduler Key.
        /// </summary>
        public const string SchedulerKey = "radscheduler";

        /// <summary>
        /// SchedulerPresenter Key.
        /// </summary>
        public const string SchedulerPresenterKey = "schedulerpresenter";

        /// <summary>
        /// AppointmentsControl Key.
        /// </summary>
        public const string AppointmentsControlKey = "appointmentscontrol";

        /// <summary>
        /// AppointmentItem Key.
        /// </summary>
        public const string AppointmentItemKey = "appointmentitem";

        /// <summary>
        /// TimeSlotItem Key.
        /// </summary>
        public const string TimeSlotItemKey = "timeslotitem";

        #endregion
        #region ScheduleView

        #region ScheduleView

        /// <summary>
        /// ScheduleView Key.
        /// </summary>
        public const string ScheduleViewKey = "radscheduleview";

        /// <summary>
        /// Appointment Key.
        /// </summary>
        public const string AppointmentElementKey = "appointmentitem";

        /// <summary>
        /// TimerulerLinesPanel Key.
        /// </summary>
        public const string TimerulerLinesPanelElementKey = "timerulerlinespanel";

        #endregion

        #endregion
        #endregion
       

        #region RadSparkline

        /// <summary>
        /// LinearSparkline RadControl Key.
        /// </summary>
        public const string RadLinearSparklineKey = "radlinearsparkline";

        /// <summary>
        /// ScatterSparkline RadControl Key.
        /// </summary>
        public const string RadScatterSparklineKey = "radscattersparkline";

        /// <summary>
        /// AreaSparkline RadControl Key.
        /// </summary>
        public const string RadAreaSparklineKey = "radareasparkline";

        /// <summary>
        /// ColumnSparkline RadControl Key.
        /// </summary>
        public const string RadColumnSparklineKey = "radcolumnsparkline";

        /// <summary>
        /// WinLossSparkline RadControl Key.
        /// </summary>
        public const string RadWinLossSparklineKey = "radwinlosssparkline";

        /// <summary>
        /// IndicatorItem Key.
        /// </summary>
        public const string RadSparklineIndicatorItemKey = "indicatoritem";

        /// <summary>
        /// ScatterItem Key.
        /// </summary>
        public const string RadSparklineScatterItemKey = "scatteritem";

        /// <summary>
        /// Column Key.
        /// </summary>
        public const string RadSparklineColumnKey = "column";

        /// <summary>
        /// DiamondIndicator Key.
        /// </summary>
        public const string RadSparklineDiamondIndicatorKey = "diamond";
        #endregion

        #region RadTimeBar

        /// <summary>
        /// RadTimeBar RadControl Key.
        /// </summary>
        public const string RadTimeBarKey = "radtimebar";

        /// <summary>
        /// TimeBarStackPanel RadControl Key.
        /// </summary>
        public const string TimeBarStackPanelKey = "timebarstackpanel";

        /// <summary>
        /// ItemContainerControl RadControl Key.
        /// </summary>
        public const string ItemContainerKey = "itemcontainer";

        /// <summary>
        /// GroupContainerControl RadControl Key.
        /// </summary>
        public const string GroupContainerKey = "groupcontainer";

        /// <summary>
        /// TimeBarPanel RadControl Key.
        /// </summary>
        public const string TimeBarPanelKey = "timebarpanel";

        /// <summary>
        /// TimeBarContentPanel RadControl Key.
        /// </summary>
        public const string TimeBarContentPanelKey = "timebarcontentpanel";

        /// <summary>
        /// ItemControl RadControl Key.
        /// </summary>
        public const string ItemControlKey = "itemcontrol";

        /// <summary>
        /// GroupControl RadControl Key.
        /// </summary>
        public const string GroupControlKey = "groupcontrol";

        /// <summary>
        /// ShadeControl RadControl Key.
        /// </summary>
        public const string ShadeControlKey = "shadecontrol";

        /// <summary>
        /// SelectionThumb RadControl Key
        /// </summary>
        public const string SelectionThumbKey = "selectionthumb";

        /// <summary>
        /// SelectionIndicator RadControl Key
        /// </summary>
        public const string SelectionIndicator = "selectionindicator";

        /// <summary>
        /// SelectionVisibilityIndicator RadControl Key
        /// </summary>
        public const string SelectionVisibilityIndicator = "selectionvisibilityindicator";

        #endregion

        #region RadTimeLine

        /// <summary>
        /// RadTimeLine RadControl Key.
        /// </summary>
        public const string RadTimeLineKey = "radtimeline";

        /// <summary>
        /// CustomTimeLineControl RadControl Key.
        /// </summary>
        public const string CustomTimeLineControl = "customtimelinecontrol";

        /// <summary>
        /// TimeLineInstantItemControl RadControl Key.
        /// </summary>
        public const string TimeLineInstantItemControlKey = "timelineinstantitemcontrol";

        /// <summary>
        /// TimeLineItemContainer RadControl Key.
        /// </summary>
        public const string TimeLineItemContainerKey = "timelineitemcontainer";

        /// <summary>
        /// TimeLineItemControl RadControl Key.
        /// </summary>
        public const string TimeLineItemControlKey = "timelineitemcontrol";

        /// <summary>
        /// TimelineAnnotation RadControl Key.
        /// </summary>
        public const string TimelineAnnotationKey = "timelineannotation";

        /// <summary>
        /// TimelinePeriodContainer RadControl Key.
        /// </summary>
        public const string TimelinePeriodContainerKey = "timelineperiodcontainer";

        /// <summary>
        /// TimelineGroupPeriodContainer RadControl Key.
        /// </summary>
        public const string TimelineGroupPeriodContainerKey = "timelinegroupperiodcontainer";

        /// <summary>
        /// TimelinePeriodControl RadControl Key.
        /// </summary>
        public const string TimelinePeriodControlKey = "timelineperiodcontrol";

        /// <summary>
        /// TimelineStripLineControl RadControl Key.
        /// </summary>
        public const string TimelineStripLineControlKey = "timelinestriplinecontrol";

        /// <summary>
        /// TimelineGroupPeriodControl RadControl Key.
        /// </summary>
        public const string TimelineGroupPeriodControlKey = "timelinegroupperiodcontrol";

        /// <summary>
        /// TimelineItemGroupControl RadControl Key.
        /// </summary>
        public const string TimelineItemGroupControlKey = "timelineitemgroupcontrol";

        /// <summary>
        /// VirtualizingTimeBarPanel RadControl Key.
        /// </summary>
        public const string VirtualizingTimeBarPanelKey = "virtualizingtimebarpanel";

        /// <summary>
        /// TimelineScrollBar RadControl Key.
        /// </summary>
        public const string TimelineScrollBarKey = "timelinescrollbar";
        #endregion

        #region RadTreeMap / RadPivotMap

        /// <summary>
        /// TreeMap RadControl Key.
        /// </summary>
        public const string RadTreeMapKey = "radtreemap";

        /// <summary>
        /// PivotMap RadControl Key.
        /// </summary>
        public const string RadPivotMapKey = "radpivotmap";

        /// <summary>
        /// TreeMapItem RadControl Key.
        /// </summary>
        public const string RadTreeMapItemKey = "radtreemapitem";

        /// <summary>
        /// TreeMapPanel RadControl Key.
        /// </summary>
        public const string RadTreeMapPanelKey = "radtreemappanel";
        #endregion
        #region RadRichTextBox

        /// <summary>
        /// RichTextBox RadControl Key.
        /// </summary>
        public const string RadRichTextBoxKey = "radrichtextbox";
		#endregion
        #region RadSpreadsheet
        /// <summary>
        /// RadSpreadsheet RadControl Key.
        /// </summary>
        public const string RadSpreadsheetKey = "radspreadsheet";
		#endregion

        #region RadDiagram
        /// <summary>
        /// RadDiagram RadControl Key.
        /// </summary>
        public const string RadDiagramKey = "raddiagram";

        /// <summary>
        /// DiagramConnection RadControl Key.
        /// </summary>
        public const string RadDiagramConnectionKey = "raddiagramconnection";
        
        /// <summary>
        /// DiagramShape RadControl Key.
        /// </summary>
        public const string RadDiagramShapeKey = "raddiagramshape";

        /// <summary>
        /// DiagramContainerShape RadControl Key.
        /// </summary>
        public const string RadDiagramContainerShapeKey = "raddiagramcontainershape";

        /// <summary>
        /// RadDiagramThumbnail RadControl Key.
        /// </summary>
        public const string RadDiagramThumbnailKey = "raddiagramthumbnail";

        /// <summary>
        /// DiagramNavigationPane RadControl Key.
        /// </summary>
        public const string RadDiagramNavigationPaneKey = "raddiagramnavigationpane";

        /// <summary>
        /// RadDiagramRuler RadControl Key.
        /// </summary>
        public const string RadDiagramRulerKey = "raddiagramruler";

        /// <summary>
        /// RadDiagramToolbox RadControl Key.
        /// </summary>
        public const string RadDiagramToolboxKey = "raddiagramtoolbox";

        /// <summary>
        /// DiagramToolboxGroup RadControl Key.
        /// </summary>
        public const string RadDiagramToolboxGroupKey = "raddiagramtoolboxgroup";

        /// <summary>
        /// DiagramToolboxItem RadControl Key.
        /// </summary>
        public const string RadDiagramToolboxItemKey = "raddiagramtoolboxitem";
        #endregion
        #region RadPivotGrid

        /// <summary>
        /// RadPivotCellPanel RadControl Key.
        /// </summary>
        public const string RadPivotCellPanelKey = "pivotcellspanel";

        /// <summary>
        /// RadPivotHeader RadControl Key.
        /// </summary>
        public const string RadPivotHeaderKey = "pivotheader";

        /// <summary>
        /// RadPivotGroupHeader RadControl Key.
        /// </summary>
        public const string RadPivotGroupHeaderKey = "groupheader";

        /// <summary>
        /// RadPivotGridPanel RadControl Key.
        /// </summary>
        public const string RadPivotGridPanelKey = "pivotgridpanel";

        /// <summary>
        /// RadPivotGrid RadControl Key.
        /// </summary>
        public const string RadPivotGridKey = "radpivotgrid";

        /// <summary>
        /// RadPivotFieldBoxItem RadControl Key.
        /// </summary>
        public const string RadPivotFieldBoxItemKey = "fieldboxitem";

        /// <summary>
        /// RadPivotFieldBox RadControl Key.
        /// </summary>
        public const string RadPivotFieldBoxKey = "fieldbox";
        #endregion
        #region RadPivotFieldList

        /// <summary>
        /// RadPivotFieldList RadControl Key.
        /// </summary>
        public const string RadPivotFieldListKey = "radpivotfieldlist";

        /// <summary>
        /// RadPivotFieldListHeader RadControl Key.
        /// </summary>
        public const string RadPivotFieldListHeaderKey = "treegridrowheader";

        /// <summary>
        /// RadPivotFieldListGroupHeader RadControl Key.
        /// </summary>
        public const string RadPivotFieldListGroupHeaderKey = "treegridrowgroupheader";

        /// <summary>
        /// RadPivotFieldListTree RadControl Key.
        /// </summary>
        public const string RadPivotFieldListTreeKey = "treegrid";
        #endregion
        #region RadRibbonView

        /// <summary>
        /// RadRibbonTab Key.
        /// </summary>
        public const string RadRibbonTab = "radribbontab";

        /// <summary>
        /// RadRibbonView Key.
        /// </summary>
        public const string RadRibbonView = "radribbonview";

        /// <summary>
        /// RibbonToggleButton RadControl Key.
        /// </summary>
        public const string RibbonToggleButtonKey = "radribbontogglebutton";

        /// <summary>
        /// RibbonGallery RadControl Key.
        /// </summary>
        public const string RibbonGalleryKey = "radribbongallery";

        /// <summary>
        /// The standard group tray name.
        /// </summary>
        public const string GroupTrayName = "Tray";

        /// <summary>
        /// RibbonSplitButton Key.
        /// </summary>
        public const string RadRibbonSplitButton = "radribbonsplitbutton";

        /// <summary>
        /// RibbonButton Key.
        /// </summary>
        public const string RadRibbonButton = "radribbonbutton";

        /// <summary>
        /// Button Image Name.
        /// </summary>
        public const string ButtonImageName = "Image";

        /// <summary>
        /// Button TextRow1 Name.
        /// </summary>
        public const string ButtonTextRow1Name = "textRow1";

        /// <summary>
        /// Button TextRow2 Name.
        /// </summary>
        public const string ButtonTextRow2Name = "textRow2";

        /// <summary>
        /// RibbonViewGroup RadControl Key.
        /// </summary>
        public const string RibbonViewGroupKey = "radribbongroup";

        /// <summary>
        /// RadButtonGroup RadControl Key.
        /// </summary>
        public const string ButtonGroupKey = "radbuttongroup";

        /// <summary>
        /// RadRibbonComboBox Key
        /// </summary>
        public const string RadRibbonComboBox = "radribboncombobox";

        /// <summary>
        /// RadRibbonComboBoxItem Key
        /// </summary>
        public const string RadRibbonComboBoxItem = "radribboncomboboxitem";

        /// <summary>
        /// RadButtonGroupItem Key
        /// </summary>
        public const string RadButtonGroupItem = "radbuttongroupitem";

        /// <summary>
        /// ButtonEditableTextBox Name.
        /// </summary>
        public const string ButtonEditableTextBoxName = "PART_EditableTextBox";



        /// <summary>
        /// RadRibbonViewGallery Key
        /// </summary>
        public const string RadRibbonViewGallery = "radribbongallery";

        /// <summary>
        /// RadGalleryItem Key.
        /// </summary>
        public const string RadGalleryItemKey = "radgalleryitem";

        /// <summary>
        /// RadRibbonBackstageKey RadControl Key.
        /// </summary>
        public const string RadRibbonBackstageKey = "radribbonbackstage";

        /// <summary>
        /// RadRibbonComboBoxItemKey RadControl Key.
        /// </summary>
        public const string RadRibbonComboBoxItemKey = "radribboncomboboxitem";

        /// <summary>
        /// Represents the ContextualRadRibbonGroup RadControl key.
        /// </summary>
        public const string RadRibbonContextualGroup = "RadRibbonContextualGroup";
		#endregion
        #endregion
    }
}
