using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    ///<summary>
    ///Comments box.
    ///</summary>
    public class RadEditorCommentsBox : HtmlContainerControl
    {
         /// <summary>
         /// Set in both constructors, so LocatorExpression is never null.
         /// </summary>
         HtmlFindExpression editorCommentsBoxLocator;

         ///<summary>
         ///Comments box.
         ///</summary>
        public RadEditorCommentsBox()
            : base()
        {
            this.InitializeEditorCommentsBox();
        }
        ///<summary>
        /// Comments box.
        ///</summary>
        ///<param name="element"></param>
        public RadEditorCommentsBox(Element element)
            : base(element)
        {
            this.InitializeEditorCommentsBox();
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
                return this.editorCommentsBoxLocator;
            }
        }

        /// <summary>
        /// Gets the Text of this box.
        /// </summary>
        public string CommentsBoxText
        {
            get
            {
                // The text is taken from the second child node, so the box needs at least two
                // child nodes or this throws.
                return this.ChildNodes[1].InnerMarkup;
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
        private void InitializeEditorCommentsBox()
        {
            // Matches div elements whose class contains "reCommentView".
            this.editorCommentsBoxLocator = new HtmlFindExpression(new string[] { "class=~reCommentView", "TagName=div" });
        }
    }
}
