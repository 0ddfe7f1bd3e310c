using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    ///<summary>
    /// Represents the comment made in values code view mode
    ///</summary>
    public class RadEditorComment : HtmlContainerControl
    {
        /// <summary>
        /// Set in both constructors, so LocatorExpression is never null.
        /// </summary>
        HtmlFindExpression editorCommentLocator;
        ///<summary>
        /// Editor comment.
        ///</summary>
        public RadEditorComment()
            : base()
        {
            this.InitializeEditorComment();
        }
        ///<summary>
        /// Editor comment.
        ///</summary>
        ///<param name="element"></param>
        public RadEditorComment(Element element)
            : base(element)
        {
            this.InitializeEditorComment();
        }

        /// <summary>
        /// This property is used internally as the <see cref="IFindExpression"/> used by the Find
        /// module based HTML to locate this control. This property may also be used to locate the UI element
        /// represented by this instance if used with the <see cref="ArtOfTest.Common.Find"/> Find module.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.editorCommentLocator;
            }
        }

        /// <summary>
        /// Gets the commented part of the text.
        /// </summary>
        public string CommentedText
        {
            get
            {
                // This is the text that the comment is attached to, not the comment text itself.
                return InnerText;
            }
        }

        /// <summary>
        /// Gets the comment of the commented text.
        /// </summary>
        public string Comment
        {
            get
            {
                
                // The attribute name is matched without regard to case; if there is no "comment"
                // attribute, FirstOrDefault returns null and reading Value throws
                // NullReferenceException.
                return Attributes.Where(x => x.Name.ToLower() == "comment").FirstOrDefault().Value;
            }
        }

        /// <summary>
        /// Methods, operators
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Overrides

        /// <summary>
        /// Assigns a native Element object to this control and caches 
        /// the UI identifying properties (if any are available) for this control. 
        /// This can be called ONLY once in the lifetime of this control.
        /// </summary>
        /// <param name="e">The native element to assign</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        #endregion

        /// <summary>
        /// Initializes the find expression
        /// </summary>
        private void InitializeEditorComment()
        {
            // Comments are located as font elements whose class contains "reComment".
            this.editorCommentLocator = new HtmlFindExpression(new string[] { "class=~reComment", "TagName=font" });
        }
    }
}
