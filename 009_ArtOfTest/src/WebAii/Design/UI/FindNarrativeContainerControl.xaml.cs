/*
 * Holds one group of find-expression sentences in the find narrative, or a single italic separator
 * line between groups. Sentences are kept both in the visual FindNarrativeContainer and in
 * _findSentences, and the add and remove methods update the two together. Whenever the sentence
 * list changes, the ending word and prefix of every sentence are rewritten so the group reads as
 * one sentence. Deleting or editing a sentence raises NarrativeGroupModified, and clicking the
 * group raises NarrativeGroupClicked. Separator groups ignore adding, selection, dash display and
 * clicks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class FindNarrativeContainerControl : UserControl
    {

        #region Events

        public event EventHandler<EventArgs> NarrativeGroupClicked;

        public event EventHandler<EventArgs> NarrativeGroupModified;

        #endregion
        #region Member Fields

        /// <summary>
        /// The sentences in display order. In a separator group it holds only the separator
        /// sentence.
        /// </summary>
        List<SentenceControl> _findSentences;
        bool _isSeparator;
        
        #endregion
        #region Constructor(s)

        public FindNarrativeContainerControl(bool isSeparator)
        {
            // Required to initialize variables
            InitializeComponent();

            _findSentences = new List<SentenceControl>();

            // A separator holds a single sentence from the start, so CleanUp in the list never
            // treats it as an empty group.
            if (isSeparator == true)
            {
                _isSeparator = true;

                SentenceControl separatorSentence = new SentenceControl("And then look for a nested element where...");

                separatorSentence.FontSize = 11;
                separatorSentence.FontStyle = FontStyles.Italic;

                _findSentences.Add(separatorSentence);
                FindNarrativeContainer.Children.Add(separatorSentence);
                
            }
        }

        #endregion
        #region Properties

        public List<SentenceControl> FindSentences
        {
            get { return _findSentences; }
            set { _findSentences = value; }
        }

        public bool IsSeparator
        {
            get { return _isSeparator; }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// A sentence is marked when its clause text equals the Clause of any key. It is then
        /// struck through, and FixValue is set to that key's string. Separator sentences are
        /// skipped.
        /// </summary>
        public void MarkSentencesInError(Dictionary<ArtOfTest.Common.FindClause, string> errorClauses)
        {
            foreach (SentenceControl control in _findSentences)
            {
                if (control.IsSeparator == false)
                {
                    foreach (ArtOfTest.Common.FindClause errorKey in errorClauses.Keys)
                    {
                        if (control.FindClauseSentence.FindClause.Clause == errorKey.Clause)
                        {
                            control.AddStrikethrough();
                            control.FixValue = errorClauses[errorKey];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs over every sentence, separators included, and resets the strikethrough and the fix
        /// text.
        /// </summary>
        public void ClearErrorSentences()
        {
            foreach (SentenceControl control in _findSentences)
            {
                control.RemoveStrikethrough();
                control.FixValue = String.Empty;
            }
        }

        /// <summary>
        /// Uses list position for the wording. With three sentences the result is "The element's X
        /// and", "the element's Y and", "the element's Z.". A single sentence gets "The element's
        /// X.".
        /// </summary>
        public void ArrangeSentences()
        {
            if (_isSeparator == true)
            {
                return;
            }

            foreach (SentenceControl control in _findSentences)
            {
                if (_findSentences.IndexOf(control) == _findSentences.Count - 1)
                {
                    control.End.Text = ".";
                }
                else
                {
                    control.End.Text = " and";
                    control.UpdateLayout();
                }
                if (_findSentences.IndexOf(control) == 0)
                {
                    control.Prefix.Text = "The element's ";
                }
                else
                {
                    control.Prefix.Text = "the element's ";
                }
            }
        }

        /// <summary>
        /// The sentence is subscribed so that its own delete button removes it and so that edits to
        /// it are reported as group changes.
        /// </summary>
        public void AddSentence(SentenceControl sentence)
        {
            if (_isSeparator == true)
            {
                return;
            }

            FindNarrativeContainer.Children.Add(sentence);
            _findSentences.Add(sentence);

            sentence.DeleteClicked += new EventHandler<EventArgs>(sentence_DeleteClicked);
            sentence.SentenceModified += new EventHandler<EventArgs>(sentence_SentenceModified);
            ArrangeSentences();
        }

        /// <summary>
        /// Re-running ArrangeSentences moves the "." to the new last sentence and the capital
        /// prefix to the new first one.
        /// </summary>
        public void RemoveSentence(SentenceControl sentence)
        {
            FindNarrativeContainer.Children.Remove(sentence);
            _findSentences.Remove(sentence);
            sentence.DeleteClicked -= new EventHandler<EventArgs>(sentence_DeleteClicked);
            ArrangeSentences();
        }

        public void Select()
        {
            if (_isSeparator == true)
            {
                return;
            }

            // A light gray fill marks the selected group. UnSelect restores a transparent fill.
            this.dashRect.Fill = new SolidColorBrush(Color.FromRgb(219, 219, 219));
        }

        public void UnSelect()
        {
            if (_isSeparator == true)
            {
                return;
            }

            this.dashRect.Fill = new SolidColorBrush(System.Windows.Media.Colors.Transparent);
        }

        public void ShowDash()
        {
            if (_isSeparator == true)
            {
                return;
            }

            this.dashRect.Visibility = Visibility.Visible;
        }

        public void HideDash()
        {
            if (_isSeparator == true)
            {
                return;
            }

            this.dashRect.Visibility = Visibility.Collapsed;
        }

        #endregion
        #region Protected Methods

        protected void OnNarrativeGroupClicked(EventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot make the call fail.
            EventHandler<EventArgs> handler = NarrativeGroupClicked;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnNarrativeGroupModified(EventArgs e)
        {
            EventHandler<EventArgs> handler = NarrativeGroupModified;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
        #region Private Methods

        void sentence_SentenceModified(object sender, EventArgs e)
        {
            OnNarrativeGroupModified(new EventArgs());
        }

        /// <summary>
        /// A delete click removes the sending sentence first and then reports the group as
        /// modified.
        /// </summary>
        void sentence_DeleteClicked(object sender, EventArgs e)
        {
            RemoveSentence((SentenceControl)sender);
            OnNarrativeGroupModified(new EventArgs());
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isSeparator == true)
            {
                return;
            }

            OnNarrativeGroupClicked(new EventArgs());
        }
        #endregion

    }
}
