/*
 * Builds chart-ready view models that combine a profile's sampled performance counters with its
 * HTTP traffic events for a single viewing time range. The profile's counter tree is turned once,
 * lazily, into servers, channels and points, and each channel gets a power-of-ten scaling factor.
 * Setting ViewingTimeRange chooses which channels are shown and sets each of their points' X
 * values to seconds since the test start. HTTP events are filtered lazily against the same range
 * and discarded whenever it changes. Four grid column widths feed a derived chart margin that
 * places the chart beside the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.HttpTrafficProfiler;
using ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI {
	public class PerformanceBlendedSampleDataViewModel : ViewModelBase<PerformanceBlendedSampleDataViewModel>, IProfilerSampleViewModel {
		/// <summary>
		/// The profile view model must be non-null before any lazy getter runs, because those
		/// getters read its samples, events and test start time without checking.
		/// </summary>
		public PerformanceBlendedSampleDataViewModel(PerformanceProfileViewModel profileViewModel) {
			_profileViewModel = profileViewModel;
		}

		private PerformanceProfileViewModel _profileViewModel;
		public PerformanceProfileViewModel ProfileViewModel {
			get { return _profileViewModel; }

			set { SetProperty(ref _profileViewModel, value, () => ProfileViewModel); }
		}


		private FreezableCollection<PerformanceCounterChartServerViewModel> _performanceCounterServers;
		public FreezableCollection<PerformanceCounterChartServerViewModel> PerformanceCounterServers {
			get {
				// The tree is built only on first read and then cached, so later changes to the
				// profile's samples are not picked up. Setting null through the protected setter
				// makes the next read rebuild it.
				if(_performanceCounterServers == null) {
					int totalPerfCounters = 0;
					_performanceCounterServers = new FreezableCollection<PerformanceCounterChartServerViewModel>();

					if(!ProfileViewModel.PerformanceCounterSamples.IsNullOrEmpty()) {
						foreach(KeyValuePair<string, PerformanceCounterConfigurationSettings> serverEntry in ProfileViewModel.PerformanceCounterSamples) {
							// Each server key gets one server view model. The nested loops then
							// walk object, instance and counter, so each counter becomes exactly
							// one channel, including counters with no samples.
							PerformanceCounterChartServerViewModel serverViewModel = new PerformanceCounterChartServerViewModel(this, serverEntry.Key);

							foreach(KeyValuePair<string, SampledPerformanceObject> objectEntry in serverEntry.Value) {
								foreach(SampledPerformanceObjectInstance instance in objectEntry.Value.Instances.Values) {
									foreach(SampledPerformanceCounter counter in instance.Counters.Values) {
										// The channel name is the full counter path built from the
										// object, instance and counter names.
										PerformanceCounterChartChannelViewModel channelViewModel = new PerformanceCounterChartChannelViewModel(serverViewModel) {
											Name = PDH.PdhMakeCounterPath(objectEntry.Value.Name, instance.Name, counter.Name)
										};

										IList<PerformanceCounterSample> samples = counter.Samples;
										if(samples.Count > 0) {
											foreach(PerformanceCounterSample sample in samples) {
												// Each point keeps its raw timestamp and value.
												// XValue is left unset here and is filled in later
												// by GenerateVisiblePerformanceCounterSamples.
												PerformanceCounterChartPointViewModel pointViewModel = new PerformanceCounterChartPointViewModel(channelViewModel) {
													OriginalTimestamp = sample.Timestamp,
													OriginalYValue = sample.Value,
													YValue = sample.Value //No scaling initially
												};

												channelViewModel.Points.Add(pointViewModel);
											}
										}
										channelViewModel.MinOriginalYValue = samples.MinKeyOrDefault(s => s.Value);
										channelViewModel.MaxOriginalYValue = samples.MaxKeyOrDefault(s => s.Value);

										//Apply a scaling factor to keep similarly-scaled series together.
										if(channelViewModel.MaxOriginalYValue > 0) {
											// Channels whose maximum is zero or negative skip this
											// block and keep their initial ScalingFactor. The
											// factor is only stored on the channel, and YValue
											// stays the raw value.
											decimal scalingFactor = 1;
											double currentMaxY = channelViewModel.MaxOriginalYValue;
											// Example: a maximum of 0.5 becomes 5 and then 50,
											// giving a factor of 100. A maximum of exactly 10
											// still takes this branch and gives a factor of 10.
											if(channelViewModel.MaxOriginalYValue <= 10) {
												//Scale up to a value greater than 10 or so
												while(currentMaxY <= 10) {
													scalingFactor *= 10;
													currentMaxY *= 10;
												}
												channelViewModel.ScalingFactor = scalingFactor;
											}
											else {
												//Scale down to a value less than 100 or so
												while(currentMaxY > 100) {
													scalingFactor /= 10;
													currentMaxY /= 10;
												}
												channelViewModel.ScalingFactor = scalingFactor;
											}
										}

										serverViewModel.Channels.Add(channelViewModel);
									}
								}
							}

							_performanceCounterServers.Add(serverViewModel);
							// The running total is used only for the trace message below.
							totalPerfCounters += serverViewModel.Channels.Count;
						}
					}

					TraceInfo.Performance.WriteLine("{0} channels generated from source data.", totalPerfCounters);
				}
				return _performanceCounterServers;
			}

			protected set { SetProperty(ref _performanceCounterServers, value, () => PerformanceCounterServers); }
		}

		private ObservableCollection<PerformanceCounterChartChannelViewModel> _visiblePerformanceCounterSamples;
		public ObservableCollection<PerformanceCounterChartChannelViewModel> VisiblePerformanceCounterSamples {
			get { return _visiblePerformanceCounterSamples; }

			internal set { SetProperty(ref _visiblePerformanceCounterSamples, value, () => VisiblePerformanceCounterSamples); }
		}

		/// <summary>
		/// Returns null when no viewing range is set. Otherwise it returns a new list of the
		/// channels that have at least one point in the profile's viewing range, in server order
		/// and then channel order.
		/// </summary>
		private ObservableCollection<PerformanceCounterChartChannelViewModel> GenerateVisiblePerformanceCounterSamples() {
			ObservableCollection<PerformanceCounterChartChannelViewModel> series = null;

			// Reading PerformanceCounterServers here forces the lazy build, so
			// _performanceCounterServers is populated for the loop below.
			if(PerformanceCounterServers != null && ViewingTimeRange != null) {
				series = new ObservableCollection<PerformanceCounterChartChannelViewModel>();

				foreach(PerformanceCounterChartServerViewModel serverViewModel in _performanceCounterServers) {
					foreach(PerformanceCounterChartChannelViewModel channelViewModel in serverViewModel.Channels) {
						IEnumerable<PerformanceCounterChartPointViewModel> samples = channelViewModel.Points;
						if(ProfileViewModel.ViewingTimeRange != null) {
							samples = samples.Where(s => s.OriginalTimestamp.InRange(ProfileViewModel.ViewingTimeRange.StartTime, ProfileViewModel.ViewingTimeRange.StopTime));
						}

						if(samples.ToList().Count > 0) {
							// X values are set on every point of a matching channel, not just the
							// points in range, as seconds after the test start. A point 12.5 s
							// after start gets 12.5. TestStartTime must have a value here.
							channelViewModel.Points.ForEach(p => p.XValue = (p.OriginalTimestamp - ProfileViewModel.TestStartTime.Value).TotalSeconds);

							series.Add(channelViewModel);
						}
					}
				}

				// The second number is the total channel count across all servers.
				TraceInfo.Performance.WriteLine("{0} out of {1} series mappings were generated for the performance counter graph in the visible time range.", 
					series.Count, _performanceCounterServers.Select(s => s.Channels.Count).Sum());
			}

			return series;
		}

		/// <summary>
		/// Default column widths. Together they set the chart's left margin through ChartMargin.
		/// </summary>
		private GridViewLength _requestColumnWidth = 140;

		public GridViewLength RequestColumnWidth {
			get { return _requestColumnWidth; }

			set { SetProperty(ref _requestColumnWidth, value, () => RequestColumnWidth); }
		}

		private GridViewLength _responseColumnWidth = 90;

		public GridViewLength ResponseColumnWidth {
			get { return _responseColumnWidth; }

			set { SetProperty(ref _responseColumnWidth, value, () => ResponseColumnWidth); }
		}

		private GridViewLength _sizeColumnWidth = 70;

		public GridViewLength SizeColumnWidth {
			get { return _sizeColumnWidth; }

			set { SetProperty(ref _sizeColumnWidth, value, () => SizeColumnWidth); }
		}

		private GridViewLength _timeColumnWidth = 70;

		public GridViewLength TimeColumnWidth {
			get { return _timeColumnWidth; }

			set { SetProperty(ref _timeColumnWidth, value, () => TimeColumnWidth); }
		}

		static PerformanceBlendedSampleDataViewModel() {
			// Links each column width to ChartMargin, which has no stored field and is recomputed
			// from all four widths.
			AddPropertyDependencies<PerformanceBlendedSampleDataViewModel>(vm => vm.RequestColumnWidth, vm => vm.ChartMargin);
			AddPropertyDependencies<PerformanceBlendedSampleDataViewModel>(vm => vm.ResponseColumnWidth, vm => vm.ChartMargin);
			AddPropertyDependencies<PerformanceBlendedSampleDataViewModel>(vm => vm.SizeColumnWidth, vm => vm.ChartMargin);
			AddPropertyDependencies<PerformanceBlendedSampleDataViewModel>(vm => vm.TimeColumnWidth, vm => vm.ChartMargin);
		}

		/// <summary>
		/// With the default widths the left margin is 140 + 90 + 70 + 70 − 5 = 365, so the chart
		/// starts just to the right of the grid columns. The top, right and bottom margins are
		/// fixed.
		/// </summary>
		public Thickness ChartMargin => new Thickness(RequestColumnWidth.Value + ResponseColumnWidth.Value + SizeColumnWidth.Value + TimeColumnWidth.Value - 5, 27, 12, 14);

		private double _visibleAreaBottom;
		public double VisibleAreaBottom {
			get { return _visibleAreaBottom; }
			set { SetProperty(ref _visibleAreaBottom, value, () => VisibleAreaBottom); }
		}

		private double _chartXPosition;
			public double ChartXPosition {
			get { return _chartXPosition; }
			set { SetProperty(ref _chartXPosition, value, () => ChartXPosition); }
		}

		private ObservableCollection<HttpTrafficEventViewModel> _visibleHttpTrafficEventViewModels;
		public ObservableCollection<HttpTrafficEventViewModel> VisibleHttpTrafficEventViewModels {
			get {
				// The list is built on first read for the current range. It stays null while there
				// are no events or no range, and the build is tried again on the next read.
				if(_visibleHttpTrafficEventViewModels == null) {
					if(ProfileViewModel.HttpTrafficEventViewModels != null && ViewingTimeRange != null) {
						// Keeps events that overlap the range: the request arrived before the
						// range stops and the response finished after it starts. For a range of
						// 10–20 s, an event from 5–12 s is kept, but one starting exactly at 20 s
						// is not.
						_visibleHttpTrafficEventViewModels = ProfileViewModel.HttpTrafficEventViewModels.Where(vm => vm.HttpTrafficEvent._serverGotRequest < ViewingTimeRange.StopTime && vm.HttpTrafficEvent._serverDoneResponse > ViewingTimeRange.StartTime).AsObservableCollection();
						TraceInfo.Performance.WriteLine("{0} out of {1} HTTP events now fall within the visible time range.", _visibleHttpTrafficEventViewModels.Count,
							ProfileViewModel.HttpTrafficEventViewModels.Count);
					}
				}
				return _visibleHttpTrafficEventViewModels;
			}

			internal set { SetProperty(ref _visibleHttpTrafficEventViewModels, value, () => VisibleHttpTrafficEventViewModels); }
		}

		#region IProfilerSampleViewModel Members

		public IProfilerComponent SourceComponent {
			get { throw new NotSupportedException(); }
		}
		
		private IPerformanceDataRange _viewingTimeRange;
		public IPerformanceDataRange ViewingTimeRange {
			get { return _viewingTimeRange; }
			set {
				if(value != _viewingTimeRange) {
					// The bound channel list is emptied before the range changes.
					VisiblePerformanceCounterSamples = new ObservableCollection<PerformanceCounterChartChannelViewModel>();
					AssignProperty(ref _viewingTimeRange, value, () => ViewingTimeRange);
					// Clearing this makes the next read refilter the HTTP events against the new
					// range.
					VisibleHttpTrafficEventViewModels = null;
					// This must come after the assignment, because the generator returns null
					// unless a viewing range is already set.
					VisiblePerformanceCounterSamples = GenerateVisiblePerformanceCounterSamples();
				}
			}
		}

		private IPerformanceDataRange _testTimeRange;
		public IPerformanceDataRange TestTimeRange {
			get { return _testTimeRange; }
			set {
				// The test range becomes the initial viewing range only when it actually changed
				// and no viewing range exists yet, which also builds the visible lists. Later test
				// range changes leave an existing viewing range unchanged.
				if(SetProperty(ref _testTimeRange, value, () => TestTimeRange)) {
					if(ViewingTimeRange == null) {
						ViewingTimeRange = value;
					}
				}
			}
		}

		public string Title {
			get { return "Blended View"; }
		}

		private ImageSource _icon16x16;
		public ImageSource Icon16x16 {
			get {
				// The icon is converted once from an application resource URI and then cached for
				// later reads.
				if(_icon16x16 == null) {
					ImageSourceConverter converter = new ImageSourceConverter();
					_icon16x16 = (ImageSource)converter.ConvertFromString("pack://application:,,,/ArtOfTest.WebAii.Design;component/Resources/Performance/httpTraffic_16.png");
				}

				return _icon16x16;
			}
		}

		#endregion
	}
}
