using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    ///<summary>
    ///Comments text box.
    ///</summary>
    public class RadEditorCommentsTextBox : HtmlContainerControl
    {
         /// <summary>
         /// Set in both constructors, so LocatorExpression is never null.
         /// </summary>
         HtmlFindExpression editorCommentsTextBoxLocator;

         ///<summary>
         ///Comments text box.
         ///</summary>
        public RadEditorCommentsTextBox()
            : base()
        {
            this.InitializeEditorCommentsTextBox();
        }
        ///<summary>
        /// Comments text box.
        ///</summary>
        ///<param name="element"></param>
        public RadEditorCommentsTextBox(Element element)
            : base(element)
        {
            this.InitializeEditorCommentsTextBox();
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
                return this.editorCommentsTextBoxLocator;
            }
        }

        /// <summary>
        /// Gets the visibility state.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Visibility is read from the element on every call and is not cached.
                return this.IsVisible();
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
        private void InitializeEditorCommentsTextBox()
        {
            // Matches textarea elements whose class contains "reCommentTextArea".
            this.editorCommentsTextBoxLocator = new HtmlFindExpression(new string[] { "class=~reCommentTextArea", "TagName=textarea" });
        }
    }
}
