using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Base of the verifications of XAML elements: their data is extracted from the XAML
    /// application (IApplication) that the execution engine passes as the host.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class XamlVerificationDescriptor : VerificationDescriptor
    {
        private bool _waitForNoMotion;

        public XamlVerificationDescriptor()
        {
        }

        public XamlVerificationDescriptor(ITargetElement target)
            : base(target)
        {
        }

        public XamlVerificationDescriptor(string name, ITargetElement target)
            : base(name, target)
        {
        }

        /// <summary>
        /// The host of a XAML verification is the application that holds its elements.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            ExtractData((IApplication)targetHost, dataStore);
        }

        /// <summary>
        /// Reads the values to verify from the application into the store.
        /// </summary>
        public abstract void ExtractData(IApplication hostApp, DescriptorValueStore dataStore);

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Xaml; }
        }

        /// <summary>
        /// Whether the step waits for its element to stop moving (a no-motion wait sets it and locks it).
        /// </summary>
        [Category("Execution")]
        [DataMember(Name = "WaitForNoMotion")]
        [Description("When set, the step waits for its element to stop moving.")]
        public virtual bool WaitForNoMotion
        {
            get { return _waitForNoMotion; }
            set
            {
                _waitForNoMotion = value;
                OnPropertyChanged("WaitForNoMotion");
            }
        }

        /// <summary>
        /// The wait of a XAML step in the generated test: Wait.For(lambda, element, invert, Timeout), the
        /// framework's wait for a predicate on the element (WaitSync.For), the lambda's result inverted
        /// when invert is true.
        /// </summary>
        public CodeExpression GenerateWaitFor(CodeExpression target, CodeExpression lambda, CodeExpression invert)
        {
            return new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(new CodeSnippetExpression("Wait"), "For"),
                lambda, target, invert, new CodePrimitiveExpression(Timeout));
        }
    }
}
