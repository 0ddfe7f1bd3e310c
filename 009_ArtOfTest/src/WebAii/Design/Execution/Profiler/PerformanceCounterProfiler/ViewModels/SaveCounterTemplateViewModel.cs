using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler.ViewModels
{
    /// <summary>
    /// The name of a new counter template (SaveCounterTemplateView), which SaveSelectedCountersAsTemplateCommand
    /// stores the selected counters under. The view stays open on OK while Error is not empty. Declared nowhere:
    /// written from the view and the command.
    /// </summary>
    public class SaveCounterTemplateViewModel : ViewModelBase<SaveCounterTemplateViewModel>
    {
        private string _newTemplateName;

        public string NewTemplateName
        {
            get { return _newTemplateName; }
            set
            {
                if (SetProperty(ref _newTemplateName, value, () => NewTemplateName))
                {
                    OnPropertyChanged(() => Error);
                }
            }
        }

        /// <summary>
        /// Why the name can't be saved; null when it can.
        /// </summary>
        public string Error
        {
            get { return ValidateProperties("NewTemplateName"); }
        }

        public override string ValidateProperties(string strPropertyName)
        {
            if (strPropertyName == "NewTemplateName" && string.IsNullOrWhiteSpace(_newTemplateName))
            {
                return "Enter a name for the template.";
            }

            return null;
        }
    }
}
