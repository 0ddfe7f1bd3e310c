/*
 * Builds a recorded action that steps an HTML number input up or down by a configured amount.
 * Execute at run time and the source emitted by ToCode follow the same rule: when the input's
 * ValueAsNumber is a number, call StepUp or StepDown with NumberUpDownStep, otherwise set the
 * value attribute to the input's Min. Every lookup of the target element uses the fixed key
 * "inputNumber", which PrimaryTargetKey also returns. The action type and the step are serialized
 * under the names "ActionType" and "Step".
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using CD = System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Automation descriptor for number input element
    /// </summary>
    [Serializable]
    [DataContract( Namespace = "http://designschemas.example/schemas/WebAiiDesignCanvas/1.0.0" )]
    [SupportsImageCapture( true )]
    internal class InputNumberActionDescriptor : HtmlActionDescriptor
    {
        // Fields...
        private InputNumberActionType _inputNumberActionType;
        /// <summary>
        /// Defaults to 1 when the parameterless constructor is used; the other constructor always
        /// overwrites it with the given step, without any range check.
        /// </summary>
        private int _numberUpDownStep = 1;

        #region " CTor "

        /// <summary>
        /// Constructor required for serialization
        /// </summary>
        public InputNumberActionDescriptor()
        {
        }

        /// <summary>
        /// Constructs a new InputNumberActionDescriptor.
        /// </summary>
        /// <param name="target">Target html element</param>
        /// <param name="actionType">Element increment or decrement type</param>
        /// <param name="step">Step to increment or decrement</param>
        public InputNumberActionDescriptor( Element target, InputNumberActionType actionType, int step )
            : base( target )
        {
            _inputNumberActionType = actionType;
            _numberUpDownStep = step;
        }

        #endregion

        #region " Properties "

        /// <summary>
        /// Gets and sets the input number action type.
        /// </summary>
        [DataMember( Name = "ActionType" )]
        [Description( "Increment or decrement the input number value." )]
        [System.ComponentModel.Category( "Behavior" )]
        public InputNumberActionType InputNumberActionType
        {
            get { return _inputNumberActionType; }
            set
            {
                _inputNumberActionType = value;
                OnPropertyChanged( "InputNumberActionType" );
            }
        }

        /// <summary>
        /// Gets and sets number change step.
        /// </summary>
        [DataMember( Name = "Step" )]
        [Description( "Step to increment or decrement the input number value." )]
        [System.ComponentModel.Category( "Behavior" )]
        public int NumberUpDownStep
        {
            get { return _numberUpDownStep; }
            set
            {
                _numberUpDownStep = value;
                OnPropertyChanged( "NumberUpDownStep" );
            }
        }

        /// <summary>
        /// Override PrimaryTargetKey to return the designed key of the primary element.
        /// </summary>
        public override string PrimaryTargetKey
        {
            // This literal is also written directly in ElementDescriptors, Targets and
            // CreateElementReference calls below, so all of them must stay in step.
            get { return "inputNumber"; }
        }

        /// <summary>
        /// Gets a FriendlyDescription to be shown to the User.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // An action type other than StepUp or StepDown yields an empty description.
                switch( _inputNumberActionType )
                {
                    case InputNumberActionType.StepUp:
                        // For example, StepUp with step 5 on an element named 'qty' reads "Step up
                        // on 'qty' with step'5'".
                        return string.Format( "Step up on '{0}' with step'{1}'", ElementDescriptors["inputNumber"].FindExpressionInfo.FriendlyName,
                            _numberUpDownStep.ToString() );
                    case InputNumberActionType.StepDown:
                        return string.Format( "Step down on '{0}' with step'{1}'", ElementDescriptors["inputNumber"].FindExpressionInfo.FriendlyName,
                            _numberUpDownStep.ToString() );
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

        #region " Overrides "

        /// <summary>
        /// Executes Automation on the control
        /// </summary>
        /// <param name="browser">Browser upon which to execute automation on the target element</param>
        public override void Execute( Browser browser )
        {
            // Converts the stored target to HtmlInputNumber to reach its numeric value and its
            // stepping methods.
            HtmlInputNumber target = ( (Element)Targets["inputNumber"] ).As<HtmlInputNumber>();
            // A NaN ValueAsNumber, which an empty number input reports, skips stepping and instead
            // seeds the value with the input's Min.
            if( !double.IsNaN( target.ValueAsNumber ) )
            {
                // An action type other than the two handled cases leaves the value unchanged.
                switch( _inputNumberActionType )
                {
                    case InputNumberActionType.StepUp:
                        target.StepUp( _numberUpDownStep );
                        break;
                    case InputNumberActionType.StepDown:
                        target.StepDown( _numberUpDownStep );
                        break;
                }
            }
            else
            {
                // Set default value.
                target.SetValue( "value", target.Min );
            }
        }

        /// <summary>
        /// Code DOM
        /// </summary>
        public override void ToCode()
        {
            // add comment
            TestMethod.Statements.Add( new CD.CodeCommentStatement(
                CustomOrFriendlyDescription ) );

            // The element reference is built once and reused in the condition and in both branches
            // of the emitted if statement.
            CD.CodeExpression inputNumberExpression = CreateElementReference( "inputNumber" );
            CD.CodePropertyReferenceExpression numberExpression =  new CD.CodePropertyReferenceExpression( inputNumberExpression, "ValueAsNumber" );

            // The snippet "!Double" with IsNaN renders in C# as
            // !Double.IsNaN(element.ValueAsNumber), so the true branch runs when the value is a
            // number, matching Execute.
            CD.CodeMethodInvokeExpression isNaNExpression = new CD.CodeMethodInvokeExpression( new CD.CodeSnippetExpression( "!Double" ), "IsNaN", numberExpression);
            CD.CodeConditionStatement conStatement =new CD.CodeConditionStatement();
            conStatement.Condition = isNaNExpression;

            // For StepUp with step 2 the true branch becomes element.StepUp(2); any other action
            // type leaves the true branch empty.
            switch( _inputNumberActionType )
            {
                case InputNumberActionType.StepUp:
                    conStatement.TrueStatements.Add( new CD.CodeMethodInvokeExpression( inputNumberExpression, "StepUp",
                        new CD.CodePrimitiveExpression( _numberUpDownStep ) ) );
                    break;
                case InputNumberActionType.StepDown:
                    conStatement.TrueStatements.Add( new CD.CodeMethodInvokeExpression( inputNumberExpression, "StepDown",
                        new CD.CodePrimitiveExpression( _numberUpDownStep ) ) );
                    break;
            }


            // The false branch mirrors the fallback in Execute: SetValue("value", element.Min).
            conStatement.FalseStatements.Add( new CD.CodeMethodInvokeExpression( inputNumberExpression, "SetValue",
                        new CD.CodePrimitiveExpression( "value" ),
                        new CD.CodePropertyReferenceExpression( inputNumberExpression, "Min" ) ) );

            // Added after the description comment, so the generated test shows the comment
            // directly above this step.
            TestMethod.Statements.Add( conStatement );
        }

        #endregion
    }
}
