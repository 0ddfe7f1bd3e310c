/*
 * Wraps a reporting Prompt for handlers; ChosenOption reads and writes the prompt's Option
 * directly, so a handler's choice is stored on the wrapped prompt itself.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class PromptReportingArgs
    {
        private readonly Prompt _prompt;

        public bool Handled
        {
            get;
            set;
        }

        public string Message
        {
            get { return _prompt.Message; }
        }
        public InteractionOptions ChosenOption
        {
            get { return _prompt.Option; }
            set { _prompt.Option = value; }
        }

        public PromptReportingArgs(Prompt prompt)
        {
            _prompt = prompt;
        }        
    }
}
