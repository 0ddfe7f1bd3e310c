using System;
using System.CodeDom;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Verification descriptor for loop controls.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    class LoopCountVerificationDescriptor : HtmlVerificationDescriptor
    {
        private int _current;  // keep track of current number of iteratios
        /// <summary>
        /// A descriptor built without a count loops once by default.
        /// </summary>
        private int _count = 1;

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public LoopCountVerificationDescriptor() { }

        /// <summary>
        /// Overload constructor
        /// </summary>
        /// <param name="count"></param>
        public LoopCountVerificationDescriptor(int count)
            : this()
        {
            _count = count;
        }
        #endregion

        /// <summary>
        /// Friendly Description
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                return _count.ToString();
            }
        }

        /// <summary>
        /// Loop count
        /// </summary>
        [DataMember(Name = "LoopCount")]
        [Category("Loop")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [Description("Loop Count")]
        [Browsable(false)]
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                if (_count != value)
                {
                    _count = value;
                    OnPropertyChanged("Count");
                    // A real change also marks the owning test as changed, but only when the
                    // descriptor is attached to a test.
                    if (OwnerTest != null)
                    {
                        OwnerTest.OnTestChanged();
                    }
                }
            }
        }


        /// <summary>
        /// No down level action descriptor will call this method.
        /// Only loop controls will call this method to keep track of current count.
        /// </summary>
        /// <param name="current"></param>
        public void SetActualCount(int current)
        {
            // The value set here is what ExtractData stores. If it is never called, the stored
            // count is 0.
            _current = current;
        }

        #region Hide Base Properties

        /// <summary>
        /// UseStepWaitOnElementsTimout
        /// </summary>
        [Browsable(false)]
        public override bool UseStepWaitOnElementsTimout { get { return false; } }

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



        #endregion


        #region Abstraction Implementation
        /// <summary>
        /// Store 
        /// </summary>
        /// <param name="targetBrowser"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // The current iteration, not the target count, goes into the store under "Count".
            dataStore.Add("Count", _current);
        }

        /// <summary>
        /// Verify the data saved in the data store
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns>Whether loop has completed the desired number of iterations.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The result passes while the stored iteration is below the bound Count, and the loop
            // continues while it passes. With Count 3, iterations 0, 1 and 2 pass and 3 fails. The
            // bound comes from BindData rather than _count directly.
            return new VerificationResult(dataStore.GetValue<int>("Count") < this.BindData<int>("Count"), "Desired Count Reached");
        }

        #endregion
    }
}
