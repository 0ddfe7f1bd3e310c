/*
 * Records and replays pressing and holding a Silverlight repeat button for a number of
 * milliseconds. During recording the mouse-down time is kept, and OnBeforeConfirmRecording turns
 * the time elapsed since then into HoldTime when none was set. At playback Execute calls UserPress
 * with the possibly data-bound hold time, and ToCode emits the same call. SimulateRealUser is
 * fixed at true whatever is assigned to it.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.CodeDom;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class RepeatButtonPressActionDescriptor : ArtOfTest.WebAii.Design.Extensibility.XamlActionDescriptor
    {
        private DateTime? _mouseDownTime;
        /// <summary>
        /// Hold duration in milliseconds; zero means not yet measured, and OnBeforeConfirmRecording
        /// replaces it with the measured time.
        /// </summary>
        private int _holdTime;

        /// <summary>
        /// This property is private but still a data member, so the mouse-down time survives
        /// serialization until confirmation; EmitDefaultValue false leaves it out once it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        private DateTime? MouseDownTime
        {
            get { return _mouseDownTime; }
            set { _mouseDownTime = value; }
        }

        public RepeatButtonPressActionDescriptor() { }

        public RepeatButtonPressActionDescriptor(FrameworkElement target, int holdTime, DateTime? mouseDownTime)
            : base("target", target)
        {
            _holdTime = holdTime;
            _mouseDownTime = mouseDownTime;
        }

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        [DataDriven]
        [Category("Behavior")]
        [DisplayName("Hold Time")]
        [Description("How many milliseconds to hold the button down for (timing is approximate)")]
        [DataMember(Name = "HoldTime")]
        public int HoldTime
        {
            get { return _holdTime; }
            set 
            {
                if (_holdTime != value)
                {
                    _holdTime = value;
                    OnPropertyChanged("HoldTime");
                }
            }
        }

        public override string FriendlyDescription
        {
            get 
            {
                // Uses the stored hold time, so a data-bound step still describes its recorded
                // value.
                return string.Format("Press {0} for {1} msec",
                    base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName,
                    _holdTime.ToString());
            }
        }

        [Browsable(false)]
        [DataMember(IsRequired = false, Name="SimulateRealUser")]
        public override bool SimulateRealUser
        {
            //This must be true, always
            get 
            { 
                // The setter discards its value, so neither deserialization nor editing can turn
                // real-user simulation off.
                return true;
            }
            set 
            {
            }
        }

        public override void OnBeforeConfirmRecording(object data)
        {
            // Example: a mouse-down 1.25 seconds before confirmation gives 1250, with fractional
            // milliseconds dropped by the int cast. A nonzero hold time set beforehand is kept.
            if (_holdTime == 0 &&
                _mouseDownTime != null)
            {
                _holdTime = (int)(DateTime.Now - _mouseDownTime.Value).TotalMilliseconds;
            }
            // Cleared in every case, so the timestamp is not reused or serialized afterward.
            _mouseDownTime = null;
        }

        public override void Execute(IApplication hostApp)
        {
            IRepeatButton b = ((IFrameworkElement)Targets["target"]).CastAs<IRepeatButton>();
            if (b != null)
            {
                // HoldTime is resolved through BindData because the property is marked DataDriven;
                // ToCode mirrors this with IsDataBound.
                b.UserPress(BindData<int>("HoldTime"));
            }
        }

        public override void ToCode()
        {
            //button
            CodeExpression targetObjectExpression = CreateElementReference("target");
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeExpression holdTimeExpression = null;

            // A bound HoldTime becomes the binding's data statement in the project's language;
            // otherwise the recorded number is emitted as a literal.
            if (IsDataBound("HoldTime"))
            {
                //use bound data
                holdTimeExpression = ((DataBound)BindDataCode("HoldTime")).GetDataStatement(CodeGenMode, this.GetProjectLanguage());
            }
            else
            {
                holdTimeExpression = new CodePrimitiveExpression(_holdTime);
            }

            CodeMethodInvokeExpression expr = new CodeMethodInvokeExpression(targetObjectExpression, "UserPress",
                holdTimeExpression);


            TestMethod.Statements.Add(expr);
        }
    }
}
