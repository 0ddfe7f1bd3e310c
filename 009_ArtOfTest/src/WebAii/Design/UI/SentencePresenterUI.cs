using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Surface;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The sentence (verification) editor the recording surfaces' managers show for an element in a modal window
    /// (declared nowhere in the first commit; written from its callers). It holds the built SentenceList of the
    /// element's verification sentences and adds the ticked ones to the test, as the verification builder does.
    /// Initialize must come before HasSentences is read.
    /// </summary>
    internal class SentencePresenterUI : UserControl
    {
        private readonly SentenceList _sentenceList;
        private TranslationManager _manager;
        private ITargetElement _element;

        public SentencePresenterUI(string hostId)
        {
            _sentenceList = new SentenceList();

            Button addButton = new Button { Content = "Add to test", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            addButton.Click += AddButton_Click;
            Button closeButton = new Button { Content = "Close", Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            closeButton.Click += (s, e) => CloseWindow();

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(addButton);
            buttons.Children.Add(closeButton);

            DockPanel root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(_sentenceList);
            Content = root;
        }

        /// <summary>
        /// Set when the editor is opened from the recorder (not from a test step).
        /// </summary>
        public bool IsRecorderContext { get; set; }

        /// <summary>
        /// Whether the element's translator or its group offers verifications.
        /// </summary>
        public bool HasSentences
        {
            get
            {
                if (_manager == null || _element == null)
                {
                    return false;
                }
                TranslatorMatch match = _manager.MatchTranslator(_element, TranslatorSupportTypes.Verification);
                return match != null
                    && ((match.Translator.HasVerificationProvider && match.Translator.VerificationProvider.GetVerifications().Length > 0)
                        || (match.Group.HasVerificationProvider && match.Group.VerificationProvider.GetVerifications().Length > 0));
            }
        }

        public void Initialize(ITargetElement element, IAutomationHost host, TranslationManager manager)
        {
            _element = element;
            _manager = manager;
            // The list needs no recording manager here: it is only used to locate the element in the DOM.
            _sentenceList.Initialize(manager, element, null);
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            List<Sentence> sentences = _sentenceList.GetSelectedSentences();
            if (sentences.Count == 0)
            {
                MessageBoxes.ShowErrorDialog("Please put a check in the check box next to the verifications you want to add to the project.");
                return;
            }

            foreach (Sentence sentence in sentences)
            {
                sentence.PersistToDescriptor();
                _manager.InvokeRecordDescriptors(new AutomationDescriptor[] { sentence.Descriptor.Clone() });
            }
            CloseWindow();
        }

        private void CloseWindow()
        {
            System.Windows.Window window = System.Windows.Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
