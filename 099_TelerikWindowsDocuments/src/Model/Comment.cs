using System;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A comment on a range of a document; its text is a document of its own, the body.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Body")]
    public class Comment : ChildDocumentContainer
    {
        private RadDocument body;

        public Comment()
        {
        }

        public Comment(RadDocument body)
        {
            this.Body = body;
        }

        [XamlSerializable]
        public override RadDocument Body
        {
            get
            {
                return this.body;
            }
            set
            {
                if (this.body != value)
                {
                    this.OnBodyChanging();
                    this.body = value;
                    this.OnBodyChanged();
                }
            }
        }

        /// <summary>
        /// How the comment is shown in the given presenter, as the presenter's handlers decide.
        /// </summary>
        internal CommentAppearanceSettings InitializeCommentSettingsFromPresenter(IDocumentEditorPresenterContainer presenter)
        {
            return presenter.GetApperanceSettingsForComment(this);
        }

        public Comment CreateDeepCopy()
        {
            return new Comment(this.Body != null ? this.Body.CreateDeepCopy(true) : null);
        }
    }

    /// <summary>
    /// The start of a commented range.
    /// </summary>
    public class CommentRangeStart : AnnotationRangeStart
    {
        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new CommentRangeStart();
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }
    }

    /// <summary>
    /// The end of a commented range; it holds the comment, whose body belongs to the document the marker is in.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Comment")]
    public class CommentRangeEnd : AnnotationRangeEnd, IContainChildDocument
    {
        private Comment comment;

        [XamlSerializable]
        public Comment Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                if (this.comment == value)
                {
                    return;
                }

                if (this.comment != null)
                {
                    ((IContainChildDocument)this).OnChildDocumentContainerChanging();
                }

                this.comment = value;
                if (this.comment != null)
                {
                    ((IContainChildDocument)this).OnChildDocumentContainerChanged();
                    RadDocument document = this.GetRootDocument();
                    if (document != null)
                    {
                        ((IContainChildDocument)this).SetMainDocument(document);
                    }
                }
            }
        }

        public override bool SkipPositionBefore
        {
            get
            {
                return true;
            }
        }

        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new CommentRangeStart();
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new CommentRangeEnd();
        }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            CommentRangeEnd fromEnd = (CommentRangeEnd)fromElement;
            if (fromEnd.Comment != null)
            {
                this.Comment = fromEnd.Comment.CreateDeepCopy();
            }
        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
        }

        void IContainChildDocument.SetMainDocument(RadDocument document)
        {
            if (this.Comment != null && this.Comment.Body != null && this.Comment.Body.MainDocument != document)
            {
                this.Comment.Body.MainDocument = document;
                this.Comment.Body.AssociatedLayoutBoxInMainDocument = document != null ? this.FirstLayoutBox : null;
            }
        }

        void IContainChildDocument.OnChildDocumentContainerChanging()
        {
            this.Comment.BodyChanged -= this.Comment_BodyChanged;
        }

        void IContainChildDocument.OnChildDocumentContainerChanged()
        {
            this.Comment.BodyChanged += this.Comment_BodyChanged;
        }

        private void Comment_BodyChanged(object sender, EventArgs e)
        {
            RadDocument document = this.GetRootDocument();
            if (document != null)
            {
                ((IContainChildDocument)this).SetMainDocument(document);
            }
        }
    }
}
