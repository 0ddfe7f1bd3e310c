/*
 * Records and replays selecting a Silverlight radio button as a test step whose element is stored
 * under "target". Execute casts the target to a toggle button and checks it, passing
 * SimulateRealUser through. ToCode emits the same Check call with that flag as a literal, so
 * playback and generated code behave alike.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using System.CodeDom;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class RadioButtonSelectActionDescriptor: ArtOfTest.WebAii.Design.Extensibility.XamlActionDescriptor
    {
        public RadioButtonSelectActionDescriptor() { }

        public RadioButtonSelectActionDescriptor(FrameworkElement target)
            : base("target", target)
        {

        }

        public override string PrimaryTargetKey
        {
            get { return "target"; }
        }

        public override string FriendlyDescription
        {
            get 
            {
                // The wording follows SimulateRealUser so it matches the kind of playback Execute
                // performs.
                if (SimulateRealUser)
                {
                    return string.Format("Click on {0}", base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName);
                }
                else
                {
                    return string.Format("Select {0}", base.ElementDescriptors["target"].FindExpressionInfo.FriendlyName);
                }
            }
        }

        public override void Execute(IApplication hostApp)
        {
            // When the cast yields null, the step ends without acting or throwing.
            IToggleButton radio = ((IFrameworkElement)Targets["target"]).CastAs<IToggleButton>();
            if (radio != null)
            {
                radio.Check(SimulateRealUser);
            }
        }

        public override void ToCode()
        {
            //button
            CodeExpression targetObjectExpression = CreateElementReference("target");

            // The step's custom or friendly description is written first, so the generated Check
            // call is preceded by the text the designer shows.
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            //check(simulaterealuser)
            TestMethod.Statements.Add(new CodeMethodInvokeExpression(targetObjectExpression, "Check",
                new CodePrimitiveExpression(SimulateRealUser)));
        }
    }
}
