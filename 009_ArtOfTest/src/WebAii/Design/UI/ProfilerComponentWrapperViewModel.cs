/*
 * Wraps one IProfilerComponent together with the PerformanceMainViewModel that owns it, so that UI
 * bindings can read the component's name, icon and view flags as ordinary properties. The
 * constructor rejects a null for either argument, and both fields are set only there, so every
 * getter and Create method can read them without checks. The Create methods pass each call
 * straight through to the component. The view factories take a view model, which the matching
 * parameterless factory can supply first.
 */
using System;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.TestingFramework;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ProfilerComponentWrapperViewModel : ViewModelBase<ProfilerComponentWrapperViewModel>
    {
        #region Fields

        private PerformanceMainViewModel _mainViewModel;
        private IProfilerComponent _component;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once per type. It passes Component and the four properties read from it to the base
        /// class's AddPropertyDependencies.
        /// </summary>
        static ProfilerComponentWrapperViewModel()
        {
            AddPropertyDependencies(vm => vm.Component, vm => vm.Title, vm => vm.Icon16x16, vm => vm.HasConfigurationView, vm => vm.HasSampleView);
        }

        public ProfilerComponentWrapperViewModel(PerformanceMainViewModel mainViewModel, IProfilerComponent component)
        {
            // The component is checked before the main view model, so when both are null the
            // exception names "component".
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            if (mainViewModel == null)
            {
                throw new ArgumentNullException("mainViewModel");
            }

            _component = component;
            _mainViewModel = mainViewModel;
        }

        #endregion

        #region Properties

        public PerformanceMainViewModel MainViewModel
        {
            get { return _mainViewModel; }
        }

        public IProfilerComponent Component
        {
            get { return _component; }
        }

        public string Title
        {
            get { return _component.FriendlyName; }
        }

        public ImageSource Icon16x16
        {
            get { return _component.Icon16x16; }
        }

        public bool HasConfigurationView
        {
            get { return _component.HasConfigurationView; }
        }

        public bool HasSampleView
        {
            get { return _component.HasSampleView; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The view is built from the view model passed in, so a caller normally calls
        /// CreateSampleViewModel first and hands its result here.
        /// </summary>
        public IProfilerSampleView CreateSampleView(IProfilerSampleViewModel viewModel)
        {
            return _component.CreateSampleView(viewModel);
        }


        public IProfilerSampleViewModel CreateSampleViewModel()
        {
            return _component.CreateSampleViewModel();
        }

        /// <summary>
        /// The configuration pair follows the same order: call CreateConfigurationViewModel, then
        /// pass its result here.
        /// </summary>
        public IProfilerConfigurationView CreateConfigurationView(IProfilerConfigurationViewModel viewModel)
        {
            return _component.CreateConfigurationView(viewModel);
        }

        public IProfilerConfigurationViewModel CreateConfigurationViewModel()
        {
            return _component.CreateConfigurationViewModel();
        }

        #endregion
    }
}
