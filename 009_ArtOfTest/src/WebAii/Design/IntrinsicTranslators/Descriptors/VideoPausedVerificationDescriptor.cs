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
    /// Automation descriptor for checking if the video player is paused
    /// </summary>
    [Serializable]
    [DataContract( Namespace = "http://designschemas.example/schemas/WebAiiDesignCanvas/1.0.0" )]
    [SupportsImageCapture( true )]
    [Sentence( "VideoPaused", "Verify paused state is {Paused}", false )]
    internal class VideoPausedVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        // Fields...
        private bool _expectedValue;

        #region " CTor "

        /// <summary>
        /// Constructor required for serialization
        /// </summary>
        public VideoPausedVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructs a new VideoPausedVerificationDescriptor.
        /// </summary>
        /// <param name="videoElement">Video element to verify</param>
        /// <param name="paused">Expected paused state</param>
        public VideoPausedVerificationDescriptor( Element videoElement, bool paused )
            : base( videoElement )
        {
            _expectedValue = paused;
        }

        #endregion

        #region " Code Gen "

        /// <summary>
        /// Code DOM
        /// </summary>
        public override void ToCode()
        {
            // add comment
            TestMethod.Statements.Add( new CD.CodeCommentStatement( CustomOrFriendlyDescription ) );

            // Only Verification and Wait emit a check. Any other step type, including Extraction,
            // produces just the comment line.
            if( StepType == AutomationDescriptorType.Verification )
            {
                // The expression under test is the element's Paused property. Its expected value
                // comes from IsTrue or IsFalse below.
                var expected = new CD.CodePropertyReferenceExpression( CreateElementReference( PrimaryTargetKey ), "Paused" );

                CD.CodeMethodReferenceExpression methodCall;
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


                // Unlike the InError step, the generated assertion carries a failure message as
                // its second argument.
                var statement = new CD.CodeMethodInvokeExpression( methodCall, expected,
                    new CD.CodePrimitiveExpression( "video paused state did not match expected value" ) );

                TestMethod.Statements.Add( statement );
            }
            else if( StepType == AutomationDescriptorType.Wait )
            {
                CD.CodeVariableReferenceExpression x = GenerateLambdaVariableRef();


                // The generated wait compares x.Paused with the expected value, so waiting for
                // "playing" means waiting for Paused == false.
                var condition = new CD.CodeBinaryOperatorExpression(
                        new CD.CodePropertyReferenceExpression( x, "Paused" ),
                        CD.CodeBinaryOperatorType.ValueEquality,
                        new CD.CodePrimitiveExpression( _expectedValue ) );

                var assert = new CD.CodeMethodReferenceExpression(
                   new CD.CodeVariableReferenceExpression( "Wait" ), "For", new CD.CodeTypeReference( typeof( HtmlVideo ) ) );

                var lambda = GenerateLambdaExpression( x, condition, true );
                var element = CreateElementReference( PrimaryTargetKey );
                // This emits Wait.For<HtmlVideo>(lambda, element, Timeout), the same shape as the
                // InError wait.
                var assertInvokeExpression = new CD.CodeMethodInvokeExpression( assert, lambda, element, new CD.CodePrimitiveExpression( Timeout ) );
                TestMethod.Statements.Add( assertInvokeExpression );
            }
        }

        #endregion

        #region " Design "

        /// <summary>
        /// Gets a FriendlyDescription to be shown to the User.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps describe the data-bind variable instead of an expected value.
                // In that mode _expectedValue is not the point of the step.
                if( StepType == AutomationDescriptorType.Extraction )
                    return string.Format( "{0} paused state of '{1}' into DataBindVariable $({2})",
                        GetDescriptionPrefix(),
                        PrimaryTarget.FindExpressionInfo.FriendlyName, DataBindVariableName );
                else
                    return string.Format( "{0} paused state of '{1}' = '{2}'",
                        GetDescriptionPrefix(),
                        PrimaryTarget.FindExpressionInfo.FriendlyName,
                        _expectedValue.ToString() );
            }
        }

        /// <summary>
        /// The sentence parameter marks Paused as the extracted value for Extraction steps. In
        /// other modes it is the expected state.
        /// </summary>
        [Description( "Whether the video is paused" )]
        [System.ComponentModel.Category( "Verification" )]
        [SentenceParam( "paused?", AutomationDescriptorType.Extraction, IsExtractedValue = true )]
        [DataMember( Name = "Paused" )]
        public bool Paused
        {
            get { return _expectedValue; }
            set
            {
                _expectedValue = value;
                OnPropertyChanged( "Paused" );
            }
        }

        #endregion

        #region " Overrides "

        /// <summary>
        /// Extracts is video playing value.
        /// </summary>
        /// <param name="targetBrowser">Target browser to use for retrieving the data.</param>
        /// <param name="dataStore">Data store to store retrieved values in.</param>
        public override void ExtractData( IAutomationHost targetBrowser, DescriptorValueStore dataStore )
        {
            // The key "Paused" must match the key read in Verify.
            bool paused = PrimaryHtmlTarget.As<HtmlVideo>().Paused;
            dataStore.Add( "Paused", paused );
        }

        /// <summary>
        /// Verifies paused state.
        /// </summary>
        public override VerificationResult Verify( DescriptorValueStore dataStore )
        {
            bool paused = dataStore.GetValue<bool>( "Paused" );
            // The step passes only when the live paused state equals the expected one.
            return new VerificationResult( paused == _expectedValue, "Paused state values don't match." );
        }

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new VideoIsPlayingQuickTask() };
        }

        #endregion

        #region Private class

        [SupportsImageCapture( true )]
        private class VideoIsPlayingQuickTask : IQuickTask
        {
            private bool _paused;
            private Element _element;

            #region IQuickTask Members

            public QuickTaskRole Role
            {
                // A single task is offered for both verification and extraction roles.
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            public bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
            {
                // With "as", a non-Element target becomes null rather than throwing a cast
                // exception.
                _element = currentElement as Element;
                var htmlVideo = _element.As<HtmlVideo>();

                if( htmlVideo == null ) return false;

                // This captures the state at the moment the task is offered. The generated step
                // expects that state.
                _paused = htmlVideo.Paused;

                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new VideoPausedVerificationDescriptor( _element, _paused );
            }

            public string GetDisplayText()
            {
                // The text reads "video is paused" or "video is playing". "Playing" here means
                // only that Paused was false.
                return string.Format( "video is {0}", _paused ? "paused" : "playing" );
            }

            #endregion
        }
        #endregion Private class
    }
}
