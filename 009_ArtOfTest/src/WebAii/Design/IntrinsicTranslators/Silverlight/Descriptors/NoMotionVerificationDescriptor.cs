using System;
using System.CodeDom;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Descriptor used to wait until a target element is no longer moving.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Sentence("NoMotion", "Wait for element to be stationary", false)]
    public class NoMotionVerificationDescriptor : XamlVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoMotionVerificationDescriptor"/> class.
        /// </summary>
        public NoMotionVerificationDescriptor()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoMotionVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="target">The target.</param>
        public NoMotionVerificationDescriptor(FrameworkElement target)
            : base(target)
        {
            this.Initialize();
        }


        /// <summary>
        /// The initialize function required by the (De)serialization.
        /// </summary>
        private void Initialize()
        {
            // always wait and set the type
            this._type = AutomationDescriptorType.Wait;
            this.WaitOnElements = true;
            this.WaitForNoMotion = true;

            // These wait flags are locked in the editor because the step needs them. Timeout stays
            // editable and is passed through to ForNoMotion.
            this.DynamicReadOnlyProperties["WaitOnElements"] = true;
            this.DynamicReadOnlyProperties["WaitForNoMotion"] = true;
            this.DynamicReadOnlyProperties["WaitOnElementsTimeout"] = true;
            this.DynamicReadOnlyProperties["Timeout"] = false;
        }

        /// <summary>
        /// Gets a friendly description of this descriptor.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                return string.Format("Wait for {0} to be stationary",
                    this.ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName
                    );
            }
        }

        /// <summary>
        /// Specifies whether this descriptor supports wait only functionality.
        /// </summary>
        public override bool IsWaitOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// No data is extracted by this descriptor.
        /// </summary>
        /// <param name="hostApp">The host application instance.</param>
        /// <param name="dataStore">The store where extracted data should be placed.</param>
        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            // Do nothing
        }

        /// <summary>
        /// Not supported; this descriptor only waits.
        /// </summary>
        /// <param name="dataStore">The data store which has extracted information.</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Descriptor is not capable of verification
            throw new NotSupportedException();
        }

        /// <summary>
        /// Overriding perform wait in order to allow performing a wait.
        /// </summary>
        /// <param name="host">Host</param>
        /// <returns>Result of the wait wrapped in an object containing a dictionary of extracted variables</returns>
        public override VerificationWaitResult PerformWait(IAutomationHost host)
        {
            // Host and target state are refreshed before the wait so the motion check polls the
            // current element and not a stale snapshot.
            host.EnsureStateIsCurrent();

            // Ensure current state for all referenced elements
            EnsureTargetsAreCurrent();

            // Get the target and wait for motion
            FrameworkElement element = (FrameworkElement)Targets[PrimaryTargetKey];
            try
            {
                // 250 is passed to ForNoMotion with the step's Timeout. Generated code uses the
                // same 250, so recorded and exported runs behave alike.
                element.Wait.ForNoMotion(250, Timeout);
                return new VerificationWaitResult(new WaitResult(WaitResultType.ConditionMet, "Success"), new VerificationResult(true, "Success"), new DescriptorValueStore());
            }
            catch (TimeoutException)
            {
                // A timeout becomes a failed result instead of an exception, and both results
                // carry an empty value store because nothing is extracted.
                return new VerificationWaitResult(new WaitResult(WaitResultType.TimedOut, "Element not stationary"), new VerificationResult(false, "Element not stationary"), new DescriptorValueStore());
            }
        }

        /// <summary>
        /// Translates this automation descriptor to a code-dom equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Add comment for this step
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));
            CodeMethodInvokeExpression codeWaitMethod = new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(
                    new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "Wait"),
                    "ForNoMotion"),
                    new CodePrimitiveExpression(250), new CodePrimitiveExpression(this.Timeout));

            TestMethod.Statements.Add(codeWaitMethod);
        }

        /// <summary>
        /// Gets the implemenation of IQuickTasks.GetQuickTasks
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new WaitForNoMotionQuickTask()
            };
        }

        public class WaitForNoMotionQuickTask : IQuickTask
        {
            FrameworkElement _target;

            public QuickTaskRole Role { get { return QuickTaskRole.Wait; } }

            /// <summary>
            /// Returns true for any element, so the quick task is offered even when the cast yields
            /// null and _target is null.
            /// </summary>
            public bool Initialize(ITargetElement currentElement)
            {
                _target = currentElement as FrameworkElement;
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new NoMotionVerificationDescriptor(_target);
            }

            public string GetDisplayText()
            {
                return "element is stationary";
            }
        }
    }
}
