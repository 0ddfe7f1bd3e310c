// TestStepSelectorModel, SelectorTestModel and SelectorStepModel are declared in no file of the first commit: written from
// the test step selector (TestStepSelector: its page and code), which the project explorer, the element explorer and the
// find expression builder show to pick the steps that use an element or the steps that run a test as a step.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels
{
    /// <summary>
    /// Base of the selector's models: property change notification.
    /// </summary>
    public abstract class SelectorModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The selector's tree: tests with their steps; the steps are checked (check boxes) or one is selected.
    /// </summary>
    public class TestStepSelectorModel : SelectorModelBase
    {
        private bool allowCheckBoxSelection;

        public TestStepSelectorModel()
        {
            TestModels = new ObservableCollection<SelectorTestModel>();
        }

        public ObservableCollection<SelectorTestModel> TestModels { get; private set; }

        /// <summary>
        /// Steps are chosen by their check boxes (several), else by selecting one.
        /// </summary>
        public bool AllowCheckBoxSelection
        {
            get { return allowCheckBoxSelection; }
            set
            {
                allowCheckBoxSelection = value;
                OnPropertyChanged("AllowCheckBoxSelection");
            }
        }

        private IEnumerable<SelectorStepModel> ChosenSteps
        {
            get
            {
                return TestModels.SelectMany(t => t.StepModels).Where(s => AllowCheckBoxSelection ? s.IsChecked : s.IsSelected);
            }
        }

        /// <summary>
        /// The element descriptor of the chosen step (the first checked one with check boxes).
        /// </summary>
        public ElementDescriptor SelectedDescriptor
        {
            get
            {
                var step = ChosenSteps.FirstOrDefault();
                return step == null ? null : step.Descriptor;
            }
        }

        public List<ElementDescriptor> SelectedDescriptors
        {
            get { return ChosenSteps.Where(s => s.Descriptor != null).Select(s => s.Descriptor).ToList(); }
        }

        /// <summary>
        /// The chosen steps' descriptors (null for a step that runs a test) with the test each is in (its file).
        /// </summary>
        public List<KeyValuePair<ElementDescriptor, string>> SelectedDescriptorsMap
        {
            get { return ChosenSteps.Select(s => new KeyValuePair<ElementDescriptor, string>(s.Descriptor, s.Test.TestPath)).ToList(); }
        }

        /// <summary>
        /// The steps that use the descriptors, under their tests.
        /// </summary>
        public void LoadForDescriptors(List<ElementDescriptor> descriptors)
        {
            TestModels.Clear();
            foreach (var group in descriptors.GroupBy(d => d.OwnerTest))
            {
                Test test = group.Key;
                var testModel = new SelectorTestModel(test == null ? "(no test)" : test.Name, test == null ? null : test.Path, test);
                foreach (ElementDescriptor descriptor in group)
                {
                    AutomationStepBaseInfo(descriptor, testModel);
                }
                TestModels.Add(testModel);
            }
        }

        private static void AutomationStepBaseInfo(ElementDescriptor descriptor, SelectorTestModel testModel)
        {
            var step = descriptor.OwnerStep;
            string name = step != null ? step.Description : (descriptor.OwnerStepDescription ?? descriptor.Name);
            testModel.StepModels.Add(new SelectorStepModel(testModel, descriptor, name, step != null ? step.Order : 0));
        }

        /// <summary>
        /// The steps that run a test as a step, under the tests they are in.
        /// </summary>
        public void LoadForTestAsStepReferences(List<LightTestAsStepReference> references)
        {
            TestModels.Clear();
            foreach (var group in references.GroupBy(r => r.ExtractedFrom))
            {
                var testModel = new SelectorTestModel(Path.GetFileNameWithoutExtension(group.Key), group.Key, null);
                foreach (LightTestAsStepReference reference in group.OrderBy(r => r.StepOrder))
                {
                    testModel.StepModels.Add(new SelectorStepModel(testModel, null,
                        string.Format("Step {0}: Execute test '{1}'", reference.StepOrder, reference.RefName), reference.StepOrder));
                }
                TestModels.Add(testModel);
            }
        }

        /// <summary>
        /// The step of the descriptor is checked and stays so (the user can't uncheck it).
        /// </summary>
        public void SetForcedCheckSelection(ElementDescriptor descriptor)
        {
            foreach (SelectorStepModel step in TestModels.SelectMany(t => t.StepModels).Where(s => s.Descriptor == descriptor))
            {
                step.IsChecked = true;
                step.IsEnabled = false;
            }
        }

        /// <summary>
        /// Keeps only the tests bound to the named data source.
        /// </summary>
        public void ApplyDataSourceFilter(string dataSourceName)
        {
            foreach (SelectorTestModel test in TestModels.ToList())
            {
                if (test.Test == null || !string.Equals(test.Test.DataInfo.DataProvider, dataSourceName, StringComparison.OrdinalIgnoreCase))
                {
                    TestModels.Remove(test);
                }
            }
        }
    }

    /// <summary>
    /// A test of the selector's tree: checked when all its steps are, unchecked when none is, else neither (null).
    /// </summary>
    public class SelectorTestModel : SelectorModelBase
    {
        public SelectorTestModel(string friendlyName, string testPath, Test test)
        {
            FriendlyName = friendlyName;
            TestPath = testPath;
            Test = test;
            StepModels = new ObservableCollection<SelectorStepModel>();
        }

        public string FriendlyName { get; private set; }

        /// <summary>
        /// The test's file.
        /// </summary>
        public string TestPath { get; private set; }

        public Test Test { get; private set; }

        public ObservableCollection<SelectorStepModel> StepModels { get; private set; }

        /// <summary>
        /// Checking or unchecking the test checks or unchecks its steps that can be changed.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                if (StepModels.Count > 0 && StepModels.All(s => s.IsChecked))
                {
                    return true;
                }
                return StepModels.Any(s => s.IsChecked) ? (bool?)null : false;
            }
            set
            {
                foreach (SelectorStepModel step in StepModels.Where(s => s.IsEnabled))
                {
                    step.IsChecked = value == true;
                }
                OnPropertyChanged("IsChecked");
            }
        }

        internal void StepCheckChanged()
        {
            OnPropertyChanged("IsChecked");
        }
    }

    /// <summary>
    /// A step of the selector's tree.
    /// </summary>
    public class SelectorStepModel : SelectorModelBase
    {
        private bool isChecked;
        private bool isSelected;
        private bool isEnabled = true;

        public SelectorStepModel(SelectorTestModel test, ElementDescriptor descriptor, string friendlyName, int stepOrder)
        {
            Test = test;
            Descriptor = descriptor;
            FriendlyName = friendlyName;
            StepOrder = stepOrder;
        }

        public SelectorTestModel Test { get; private set; }

        /// <summary>
        /// The element descriptor the step uses (null for a step that runs a test).
        /// </summary>
        public ElementDescriptor Descriptor { get; private set; }

        public string FriendlyName { get; private set; }

        public int StepOrder { get; private set; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
                Test.StepCheckChanged();
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
    }
}
