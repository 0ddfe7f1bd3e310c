namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    using System;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Execution;

    /// <summary>
    /// Verifies (or waits) that an element exists, or that it does not: the element is looked for
    /// by its find expression in the host each time, so the step's targets are not refreshed (they
    /// may not be there). The quick tasks "element exists" and "element does not exist" create it;
    /// the translator groups of every technology offer it, so its technology is the element's.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class ExistsVerificationDescriptor : VerificationDescriptor, IQuickTasks
    {
        private const string ExistsKey = "Exists";

        private bool _doesNotExist;

        public ExistsVerificationDescriptor()
        {
        }

        public ExistsVerificationDescriptor(ITargetElement target, bool doesNotExist)
            : base(target)
        {
            _doesNotExist = doesNotExist;
        }

        /// <summary>
        /// Whether the step expects the element to be absent.
        /// </summary>
        [DataMember(Name = "DoesNotExist")]
        public bool DoesNotExist
        {
            get { return _doesNotExist; }
            set
            {
                if (_doesNotExist != value)
                {
                    _doesNotExist = value;
                    OnPropertyChanged("DoesNotExist");
                }
            }
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                return ElementDescriptors.ContainsKey(PrimaryTargetKey)
                    ? ElementDescriptors[PrimaryTargetKey].TechnologyType
                    : TechnologyType.Html;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                string name = ElementDescriptors.ContainsKey(PrimaryTargetKey)
                    ? ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName
                    : string.Empty;
                return string.Format("{0} '{1}' {2}", GetDescriptionPrefix(), name, _doesNotExist ? "does not exist" : "exists");
            }
        }

        /// <summary>
        /// The targets are found anew by ExtractData; an absent element is no error here.
        /// </summary>
        public override void EnsureTargetsAreCurrent()
        {
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add(ExistsKey, ExecutionUtils.FindTargets(targetHost, this).Found);
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ElementExistsQuickTask(), new ElementExistsNotQuickTask() };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool exists = dataStore.GetValue<bool>(ExistsKey);
            return new VerificationResult(exists != _doesNotExist, _doesNotExist
                ? "The element exists but was expected not to."
                : "The element does not exist.");
        }
    }
}
