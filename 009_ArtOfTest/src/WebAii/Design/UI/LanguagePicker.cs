// LanguagePicker is declared in no file of the first commit (neither code nor page): written from its callers, the code
// service's DisplayLanguageSelector (part 010) and the IDE's Visual Studio project builder (part 078), which show it in a
// modal window when a project has no code language yet and take the language chosen (NotSet when the user cancels).
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.UI;
using Forms = System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The dialog that asks for the language of a project's code (C# or Visual Basic).
    /// </summary>
    public class LanguagePicker : UserControl, IModalUIContent
    {
        private readonly RadioButton _csharp = new RadioButton { Content = "C#", IsChecked = true, Margin = new Thickness(4) };
        private readonly RadioButton _visualBasic = new RadioButton { Content = "Visual Basic", Margin = new Thickness(4) };

        public LanguagePicker()
        {
            Language = CodeGenerationLanguage.NotSet;
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = "Choose the language of the project's code:", Margin = new Thickness(4) });
            panel.Children.Add(_csharp);
            panel.Children.Add(_visualBasic);
            Content = panel;
        }

        /// <summary>
        /// The language chosen with OK; NotSet until then (and after Cancel).
        /// </summary>
        public CodeGenerationLanguage Language { get; private set; }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public bool OnPrePrompt(Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(Forms.DialogResult prompt, bool closeCancelled)
        {
            if (prompt == Forms.DialogResult.OK && !closeCancelled)
            {
                Language = _visualBasic.IsChecked == true ? CodeGenerationLanguage.VisualBasic : CodeGenerationLanguage.CSharp;
            }
        }

        public string Title
        {
            get { return "Project Language"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public Forms.DialogResult[] GetButtons()
        {
            return new[] { Forms.DialogResult.Cancel, Forms.DialogResult.OK };
        }

        public string OverrideButtonText(Forms.DialogResult button)
        {
            return null;
        }

        public void InitializeButtonStates()
        {
            ButtonStateChanged?.Invoke(this, new ButtonStateChangedEventArgs(Forms.DialogResult.OK, true));
        }
    }
}
