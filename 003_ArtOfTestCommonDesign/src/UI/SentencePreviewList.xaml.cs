/*
 * User control that loads verification sentences for a target element on a background worker and
 * shows them in one of two lists. It raises SentenceAdded and SentenceRemoved as the user selects
 * and deselects them. InitializeList stores the manager, target and mode and starts the worker,
 * DoWork builds the sentences, and the completion handler fills a list and swaps the busy
 * animation for the main UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.UI
{
	/// <summary>
	/// Interaction logic for SentencePreviewList.xaml
	/// </summary>
    public partial class SentencePreviewList : UserControl
	{
        public event EventHandler<SentenceEventArgs> SentenceAdded;
        public event EventHandler<SentenceEventArgs> SentenceRemoved;

		private bool _singleSelectMode;
		private BackgroundWorker _worker;
        private TranslationManager _manager;
        private ITargetElement _target;

		public SentencePreviewList()
		{
			this.InitializeComponent();

			_worker = new BackgroundWorker();
			_worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
		}

        internal void InitializeList(TranslationManager manager, ITargetElement target, bool singleSelectMode)
		{
            this._manager = manager;
            this._target = target;
			_singleSelectMode = singleSelectMode;
			MainUI.Visibility = Visibility.Collapsed;
			busyAnimation.Visibility = Visibility.Visible;

			// If a load is already running, no second one starts, and that run's completion
			// handler fills the list.
			if (!_worker.IsBusy)
			{
				_worker.RunWorkerAsync();
			}
		}


		void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Result is read only when there is no error, since reading it after a failure throws;
			// a failed load shows an empty list.
			Sentence[] sentences = e.Error == null ? (Sentence[])e.Result : new Sentence[0];
			// Single-select mode shows the read-only list; in each mode the other list is hidden.
			if (_singleSelectMode)
			{
				SentenceListReadOnly.ItemsSource = sentences;
				SentenceList.Visibility = Visibility.Collapsed;
			}
			else
			{
				SentenceList.ItemsSource = sentences;
				SentenceListReadOnly.Visibility = Visibility.Collapsed;
			}
			busyAnimation.Visibility = Visibility.Hidden;
			MainUI.Visibility = Visibility.Visible;
		}

		void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = GetSentencesList();
		}

		/// <summary>
		/// Runs on the worker thread. Types come from the matched translator's verification
		/// provider first, then its group's; with no match the list is empty. Each type is created
		/// with its parameterless constructor, must derive from AutomationDescriptor for the cast,
		/// and gets the target under its PrimaryTargetKey.
		/// </summary>
		private Sentence[] GetSentencesList()
		{
            TranslatorMatch result = _manager.MatchTranslator(_target, TranslatorSupportTypes.Verification);
			List<Type> sentenceTypes = new List<Type>();

			List<Sentence> previews = new List<Sentence>();

			if (result != null)
			{
				if (result.Translator.HasVerificationProvider)
				{
					sentenceTypes.AddRange(result.Translator.VerificationProvider.GetVerifications());
				}

				if (result.Group.HasVerificationProvider)
				{
					sentenceTypes.AddRange(result.Group.VerificationProvider.GetVerifications());
				}
			}
			foreach (Type sentenceType in sentenceTypes)
			{
				AutomationDescriptor descriptor = (AutomationDescriptor)Activator.
						CreateInstance(sentenceType);

				descriptor.Targets.Add(descriptor.PrimaryTargetKey, _target);

				// Descriptors for which CreateNew returns null add nothing.
				Sentence previewer = Sentence.CreateNew(descriptor, false, false);

				if (previewer != null)
				{
					// this may return multiple automations per descriptor, for instance - recorder
					previews.AddRange(previewer.GeneratePreviewList());
				}
			}

			return previews.ToArray();
		}

        private void OnSentenceAdded(Sentence addedSentence)
		{
			if (SentenceAdded != null)
			{
				SentenceAdded(this, new SentenceEventArgs(addedSentence));
			}
		}

        private void OnSentenceRemoved(Sentence removedSentence)
		{
			if (SentenceRemoved != null)
			{
				SentenceRemoved(this, new SentenceEventArgs(removedSentence));
			}
		}

		/// <summary>
		/// Each added item raises SentenceAdded before any removed item raises SentenceRemoved;
		/// every item must be a Sentence or the cast throws.
		/// </summary>
		private void SentenceList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				foreach (var item in e.AddedItems)
				{
                    OnSentenceAdded((Sentence)item);
				}
			}
			if (e.RemovedItems.Count > 0)
			{
				foreach (var item in e.RemovedItems)
				{
                    OnSentenceRemoved((Sentence)item);
				}
			}

		}
	}
}
