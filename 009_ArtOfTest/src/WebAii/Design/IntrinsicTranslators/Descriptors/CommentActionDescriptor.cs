using System;
using System.CodeDom;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// This class represents a Comment Action Descriptor
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class CommentActionDescriptor : ActionDescriptor
    {
        #region Fields
        private string _comment;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public CommentActionDescriptor() { }

        /// <summary>
        /// Overload constructor
        /// </summary>
        /// <param name="comment"></param>
        public CommentActionDescriptor(string comment)
            : this()
        {
            _comment = comment;
        }
        #endregion

        /// <summary>
        /// FriendlyDescription
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // A null comment still formats, because string.Format renders null as empty,
                // giving "Comment: ".
                return string.Format("Comment: {0}", _comment);
            }
        }

        /// <summary>
        /// Comment
        /// </summary>
        [DataMember(Name = "Comment")]
        [Category("Comment")]
        [PrimaryProperty]
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// When implemented it will return a code representation of this object
        /// </summary>
        public override void ToCode()
        {
            // The comment statement carries the custom or friendly description, while the
            // Log.WriteLine call below writes the raw Comment text. The generated test therefore
            // both documents the step and logs it when run.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeMethodInvokeExpression method1 = new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Log"), "WriteLine"),
                new CodePrimitiveExpression(this.Comment));

            this.TestMethod.Statements.Add(method1);
        }

        /// <summary>
        /// When implemented, this emthod will execute the logic in this descriptor.
        /// 
        /// this method is called by the execution engine.
        /// </summary>
        /// <param name="autoHost"></param>
        public override void Execute(IAutomationHost autoHost)
        {
            //// Nothing to do here since this is just a comment
        }

        /// <summary>
        /// Playback can run this step without a host; Execute does nothing, so there is nothing for
        /// a host to do.
        /// </summary>
        internal override bool RequiresHostToExecute
        {
            get { return false; }
        }

        /// <summary>
        /// TechnologyType
        /// </summary>
        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        /// <summary>
        /// SupportsConvertToCode
        /// </summary>
        public override bool SupportsConvertToCode
        {
            get { return true; }
        }



        #region Hide Base Properties

        /// <summary>
        /// Hide this property since it is not relevant for this type
        /// </summary>
        [Browsable(false)]
        public override int WaitOnElementsTimeout { get { return 0; } }

        /// <summary>
        /// Hide this property since it is not relevant for this derivedType
        /// </summary>
        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst { get { return SearchElementOrderType.False; } }

        /// <summary>
        /// UseStepWaitOnElementsTimout
        /// </summary>
        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout
        {
            get { return false; }
        }

        /// <summary>
        /// WaitOnElements
        /// </summary>
        [Browsable(false)]
        public override bool WaitOnElements
        {
            get { return false; }
        }

        #endregion

        public override bool HasRequiredValue(string propertyName)
        {
            // Only a null or empty Comment fails the required-value check. Every other property
            // name is reported as satisfied.
            if (propertyName == "Comment")
            {
                return !string.IsNullOrEmpty(this._comment);
            }

            return true;
        }

    }
}
