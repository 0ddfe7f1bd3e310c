using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xaml;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using CD = System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Automation descriptor for checking if the video player was properly loaded
    /// </summary>
    [Serializable]
    [DataContract( Namespace = "http://designschemas.example/schemas/WebAiiDesignCanvas/1.0.0" )]
    [SupportsImageCapture( true )]
    [Sentence( "VideoInError", "Verify InError is {InError}", false )]
    internal class VideoInErrorVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        // Fields...
        private bool _expectedValue;

        #region " CTor "

        /// <summary>
        /// Constructor required for serialization
        /// </summary>
        public VideoInErrorVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructs a new VideoInErrorVerificationDescriptor.
        /// </summary>
        /// <param name="videoElement">Video element to verify</param>
        /// <param name="inError">Expected error state</param>
        public VideoInErrorVerificationDescriptor( Element videoElement, bool inError )
            : base( videoElement )
        {
            _expectedValue = inError;
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// Gets a FriendlyDescription to be shown to the User.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                return string.Format( "{0} error state of '{1}' = '{2}'",
                    GetDescriptionPrefix(),
                    PrimaryTarget.FindExpressionInfo.FriendlyName,
                    _expectedValue.ToString() );
            }
        }

        [Description( "Whether the video player encountered an error while loading" )]
        [System.ComponentModel.Category( "Verification" )]
        [SentenceParam( "error?" )]
        [DataMember( Name = "InError" )]
        public bool InError
        {
            get { return _expectedValue; }
            set
            {
                _expectedValue = value;
                OnPropertyChanged( "InError" );
            }

        }

        #endregion

        #region " Overrides "

        /// <summary>
        /// Code DOM
        /// </summary>
        public override void ToCode()
        {
            // add comment
            TestMethod.Statements.Add( new CD.CodeCommentStatement( CustomOrFriendlyDescription ) );

            // Only Verification and Wait emit a check. Any other step type produces just the
            // comment line.
            if( StepType == AutomationDescriptorType.Verification )
            {
                CD.CodeMethodReferenceExpression methodCall;
                // The expected value picks Assert.IsTrue or Assert.IsFalse, so the generated test
                // asserts the InError property directly instead of comparing it.
                if( _expectedValue )
                {
                    methodCall = new CD.CodeMethodReferenceExpression(
                         new CD.CodeVariableReferenceExpression( "Assert" ), "IsTrue" );
                }
                else
                {
                    methodCall = new CD.CodeMethodReferenceExpression(
                         new CD.CodeVariableReferenceExpression( "Assert" ), "IsFalse" );
                }
                // No failure message is passed, so the assertion takes one argument.
                var errorValueAccess = new CD.CodePropertyReferenceExpression( CreateElementReference( PrimaryTargetKey ), "InError" );
                var statement = new CD.CodeMethodInvokeExpression( methodCall, errorValueAccess );

                TestMethod.Statements.Add( statement );
            }
            else if( StepType == AutomationDescriptorType.Wait )
            {
                CD.CodeExpression element = CreateElementReference( PrimaryTargetKey );
                // The same lambda variable is used for the parameter and the InError access inside
                // the condition. Both must refer to it.
                CD.CodeVariableReferenceExpression x = GenerateLambdaVariableRef();

                var condition = new CD.CodeBinaryOperatorExpression(
                       new CD.CodePropertyReferenceExpression( x, "InError" ),
                       CD.CodeBinaryOperatorType.ValueEquality,
                       new CD.CodePrimitiveExpression( _expectedValue ) );

                var lambda = GenerateLambdaExpression( x, condition, true );

                // This emits Wait.For<HtmlVideo>(x => x.InError == expected, element, Timeout).
                // The wait ends when InError reaches the expected state or Timeout runs out.
                var assertInvokeExpression = new CD.CodeMethodInvokeExpression(
                    new CD.CodeMethodReferenceExpression( new CD.CodeVariableReferenceExpression( "Wait" ), "For", new CD.CodeTypeReference( typeof( HtmlVideo ) ) ),
                    lambda, element,
                    new CD.CodePrimitiveExpression( Timeout ) );

                TestMethod.Statements.Add( assertInvokeExpression );

            }
        }

        /// <summary>
        /// Extract inError value.
        /// </summary>
        /// <param name="targetBrowser">Target browser to use for retrieving the data.</param>
        /// <param name="dataStore">Data store to store retrieved values in.</param>
        public override void ExtractData( IAutomationHost targetBrowser, DescriptorValueStore dataStore )
        {
            // The key "InError" must match the key read in Verify.
            bool inError = PrimaryHtmlTarget.As<HtmlVideo>().InError;
            dataStore.Add( "InError", inError );
        }

        /// <summary>
        /// Verifies error state.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            bool inError = dataStore.GetValue<bool>( "InError" );
            // The step passes only when the live state equals the expected state. For example,
            // expecting false passes while the video has loaded properly.
            return new VerificationResult( inError == _expectedValue, "Error state values don't match." );
        }

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new VideoIsInErrorQuickTask() };
        }

        #endregion

        #region Private class

        /// <summary>
        /// The quick task takes its expected value from the element's state when it is offered.
        /// That way, a designed step first passes against the page it was recorded on.
        /// </summary>
        [SupportsImageCapture( true )]
        private class VideoIsInErrorQuickTask : IQuickTask
        {
            private Element _target;
            private bool _inError;

            #region IQuickTask Members

            public QuickTaskRole Role
            {
                get { return QuickTaskRole.Verification; }
            }

            public bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
            {
                // A direct cast throws if the current element is not an Element.
                _target = (Element)currentElement;
                var htmlVideo = _target.As<HtmlVideo>();

                // When the element cannot be treated as an video element, the task is not offered.
                if( htmlVideo == null ) return false;

                _inError = htmlVideo.InError;

                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new VideoInErrorVerificationDescriptor( _target, _inError );
            }

            public string GetDisplayText()
            {
                // The wording follows the state captured in Initialize, not the state when the
                // task is chosen.
                return _inError ? "video failed to load" : "video loaded properly";
            }

            #endregion
        }
    }
    #endregion
}
