/*
 * View models for a performance-counter chart: a server holds an observable list of channels, each
 * channel holds a freezable collection of points, and each point keeps its raw reading beside the
 * Y value that is drawn. Visibility forms a tree: the server's IsVisible node takes its channels'
 * IsVisible nodes as children, and each channel's node names the server's node as parent. A
 * channel's color is made lazily from one shared random generator and then frozen. Changing a
 * channel's ScalingFactor rewrites the drawn YValue of each of its points from their
 * OriginalYValue.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;

#pragma warning disable 108
namespace ArtOfTest.WebAii.Design.UI
{
    [DebuggerDisplay("Name={Name}")]
    public class PerformanceCounterChartServerViewModel : ViewModelBase<PerformanceCounterChartServerViewModel>
    {
        #region Fields (4)

        /// <summary>
        /// Readonly, so the Select query handed to the visibility node always reads this same
        /// collection instance.
        /// </summary>
        private readonly ObservableCollection<PerformanceCounterChartChannelViewModel> _channels = new ObservableCollection<PerformanceCounterChartChannelViewModel>();
        private PerformanceBlendedSampleDataViewModel _blendedViewModel;

        /// <summary>
        /// Made on first read of IsVisible, not in the constructor.
        /// </summary>
        private HierarchicalNullableBooleanViewModel _isVisible;
        private string _strName;

        #endregion Fields

        #region Constructors (1)

        public PerformanceCounterChartServerViewModel(PerformanceBlendedSampleDataViewModel blendedViewModel, string strName)
        {
            _blendedViewModel = blendedViewModel;
            _strName = strName;
        }

        #endregion Constructors
        public PerformanceBlendedSampleDataViewModel BlendedViewModel {
            get {return _blendedViewModel;}
        }

        public HierarchicalNullableBooleanViewModel IsVisible
        {
            get
            {
                if (null == _isVisible)
                {
                    // The Children query is deferred: it reads _channels and each channel's
                    // IsVisible only when enumerated, not when this node is built.
                    _isVisible = new HierarchicalNullableBooleanViewModel(null, false)
                                     {
                                         Children =
                                             _channels.Select(c => c.IsVisible)
                                     };
                }
                return _isVisible;
            }
        }

        public string Name
        {
            get { return _strName; }
        }

        public ObservableCollection<PerformanceCounterChartChannelViewModel> Channels
        {
            get { return _channels; }
        }
    }

    [DebuggerDisplay("Name={Name} Min={MinOriginalYValue} Max={MaxOriginalYValue}")]
    public class PerformanceCounterChartChannelViewModel : ViewModelBase<PerformanceCounterChartChannelViewModel>
    {
        #region Fields (9)

        /// <summary>
        /// A read-only dependency property, so outside code can read Points but can only replace it
        /// through this key.
        /// </summary>
        public static readonly DependencyPropertyKey PointsPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "Points",
                typeof(FreezableCollection<PerformanceCounterChartPointViewModel>),
                typeof(PerformanceCounterChartChannelViewModel),
                new PropertyMetadata());

        private PerformanceCounterChartServerViewModel _serverViewModel;
        private Brush _brush;
        private HierarchicalNullableBooleanViewModel _isVisible;

        /// <summary>
        /// Both bounds start at Double.MaxValue; this class only stores them and never computes
        /// them from Points.
        /// </summary>
        private double _minOriginalYValue = Double.MaxValue;
        private double _maxOriginalYValue = Double.MaxValue;

        /// <summary>
        /// Starts at 1, so drawn values equal raw values until a factor is set.
        /// </summary>
        private decimal _scalingFactor = 1M;

        /// <summary>
        /// Static and seeded from the tick count, so all channels draw their colors from one shared
        /// sequence.
        /// </summary>
        private static Random s_random = new Random(Environment.TickCount);

        private string _strName;

        #endregion Fields

        #region Constructors (1)

        public PerformanceCounterChartChannelViewModel(PerformanceCounterChartServerViewModel serverViewModel)
        {
            _serverViewModel = serverViewModel;
            // Starts each channel with an empty collection, so Points is never null after
            // construction.
            Points = new FreezableCollection<PerformanceCounterChartPointViewModel>();
        }

        #endregion Constructors
        public FreezableCollection<PerformanceCounterChartPointViewModel> Points
        {
            get { return (FreezableCollection<PerformanceCounterChartPointViewModel>)GetValue(PointsPropertyKey.DependencyProperty); }
            protected set { SetValue(PointsPropertyKey, value); }
        }

        public PerformanceCounterChartServerViewModel ServerViewModel
        {
            get { return _serverViewModel; }
            protected set { SetProperty(ref _serverViewModel, value, () => ServerViewModel); }
        }

        public HierarchicalNullableBooleanViewModel IsVisible
        {
            get
            {
                if (null == _isVisible)
                {
                    // Reading this first builds the server's node if needed; it throws if the
                    // channel was built with a null server.
                    _isVisible = new HierarchicalNullableBooleanViewModel(ServerViewModel.IsVisible, false);
                }
                return _isVisible;
            }
        }

        public string Name
        {
            get { return _strName; }
            set { SetProperty(ref _strName, value, () => Name); }
        }

        public decimal ScalingFactor
        {
            get { return _scalingFactor; }
            set
            {
                // Points are rescaled only when SetProperty reports a change, so setting the same
                // factor again does no work.
                if (SetProperty(ref _scalingFactor, value, () => ScalingFactor))
                {
                    double scalingFactor = (double)value;
                    // Each drawn value is rebuilt from the raw one, so factors do not compound:
                    // factor 2.5 with OriginalYValue 40 gives YValue 100, and a later factor of 1
                    // brings it back to 40.
                    Points.ForEach(p => p.YValue = scalingFactor * p.OriginalYValue);
                }
            }
        }

        public double MinOriginalYValue
        {
            get { return _minOriginalYValue; }
            set { SetProperty(ref _minOriginalYValue, value, () => MinOriginalYValue); }
        }

        public double MaxOriginalYValue
        {
            get { return _maxOriginalYValue; }
            set { SetProperty(ref _maxOriginalYValue, value, () => MaxOriginalYValue); }
        }

        public Brush Brush
        {
            get
            {
                if (null == _brush)
                {
                    // Random is not thread-safe, so the lock keeps channels that make their
                    // brushes at once from sharing its state.
                    lock (s_random)
                    {
                        // Don't generate colors too close too the background 
                        _brush = new SolidColorBrush()
                                     {
                                         Opacity = 1,
                                         Color =
                                             new System.Windows.Media.Color()
                                                 {
                                                     R = (byte)s_random.NextInt32(0, 200),
                                                     G = (byte)s_random.NextInt32(0, 200),
                                                     B = (byte)s_random.NextInt32(0, 200),
                                                     A = 255
                                                 }
                                     };
                    }
                    // Frozen so the brush is immutable and can be read from any thread.
                    _brush.Freeze();
                }
                return _brush;
            }
            // Because the getter replaces null, setting null here makes the next read generate a
            // new random color.
            set { SetProperty(ref _brush, value, () => Brush); }
        }
    }

    [DebuggerDisplay("({XValue}, {YValue})")]
    public class ChartPointViewModel : ViewModelBase<ChartPointViewModel>
    {
        #region Fields (2)

        private double _xvalue;
        private double _yvalue;

        #endregion Fields

        #region Properties (2)

        /// <summary>
        /// Plain change-notifying coordinates that carry no rule of their own.
        /// </summary>
        public double XValue
        {
            get { return _xvalue; }
            set { SetProperty(ref _xvalue, value, () => XValue); }
        }

        public double YValue
        {
            get { return _yvalue; }
            set { SetProperty(ref _yvalue, value, () => YValue); }
        }

        #endregion Properties
    }

    [DebuggerDisplay("({XValue}, {YValue})")]
    public class PerformanceCounterChartPointViewModel : ChartPointViewModel
    {
        #region Fields (3)

        /// <summary>
        /// Set only in the constructor; no setter is shown, so a point stays tied to one channel.
        /// </summary>
        private PerformanceCounterChartChannelViewModel _channel;
        /// <summary>
        /// Setting this alone does not update YValue; the drawn value is recomputed only when the
        /// channel's ScalingFactor changes.
        /// </summary>
        private double _originalYValue;
        /// <summary>
        /// Stored with change notification but not read by any code in these classes.
        /// </summary>
        private DateTime _originalTimestamp;

        #endregion Fields

        #region Constructors (1)

        public PerformanceCounterChartPointViewModel(PerformanceCounterChartChannelViewModel channel)
        {
            _channel = channel;
        }        

        #endregion Constructors

        #region Properties (3)

        public PerformanceCounterChartChannelViewModel Channel
        {
            get { return _channel; }
        }

        public double OriginalYValue
        {
            get { return _originalYValue; }
            set { SetProperty(ref _originalYValue, value, () => OriginalYValue); }
        }

        public DateTime OriginalTimestamp
        {
            get { return _originalTimestamp; }
            set { SetProperty(ref _originalTimestamp, value, () => OriginalTimestamp); }
        }

        #endregion Properties
    }
}
