/*
 * Combines a wait outcome with a verification outcome into one Passed flag and error message. The
 * three-argument constructor keeps both inputs plus a value store, then derives Passed and
 * ErrorMessage once in InitializeResult. The parameterless constructor leaves everything empty and
 * is filled by LoadFrom, which reads the saved Passed and ErrorMessage back directly instead of
 * deriving them again. Both objects are exposed afterwards, so callers can look at either outcome
 * as well as the merged one.
 */
namespace ArtOfTest.Common.Design.Extensibility
{
    using System;
    using System.Linq;

    using ArtOfTest.Common.Serialization;
    
    /// <summary>
    /// Represents a combination from the <see cref="VerificationResult"/> and <see cref="WaitResult"/>
    /// in one place.
    /// </summary>
    [Serializable]
    public class VerificationWaitResult : IXmlPersistable, IVerificationResult
    {
        private WaitResult _waitResult;
        private VerificationResult _verificationOutcome;
        private bool _passed;
        private string _errorMessage;
        /// <summary>
        /// Stored and persisted only; nothing here reads its contents.
        /// </summary>
        private DescriptorValueStore _valueStore;


        /// <summary>
        /// Leaves all fields null or false; used before LoadFrom fills the object.
        /// </summary>
        public VerificationWaitResult()
        {

        }

        /// <summary>
        /// InitializeResult reads waitResult on every path and verificationOutcome on every path
        /// except the Exception case, so they must not be null where they are read.
        /// </summary>
        public VerificationWaitResult(WaitResult waitResult, VerificationResult verificationOutcome, DescriptorValueStore valueStore)
        {
            _waitResult = waitResult;
            _valueStore = valueStore;
            _verificationOutcome = verificationOutcome;
            InitializeResult();
        }

        public WaitResult WaitResult
        {
            get
            {
                return _waitResult;
            }
        }

        public VerificationResult VerificationOutcome
        {
            get
            {
                return _verificationOutcome;
            }
        }

        public bool Passed
        {
            get
            {
                return _passed;
            }
        }

        public DescriptorValueStore ValueStore
        {
            get
            {
                return _valueStore;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
        }

        /// <summary>
        /// Runs once, from the constructor. Success passes through the verification verdict;
        /// Exception always fails; Timeout passes only if the last verification passed; any other
        /// ResultType fails with a diagnostic message.
        /// </summary>
        private void InitializeResult()
        {
            // On success the verification outcome decides Passed and the message.
            if (_waitResult.ResultType == WaitResultType.Success)
            {
                _passed = _verificationOutcome.Passed;
                // A passing result always gets an empty message, even if the verification carried
                // text.
                _errorMessage = _passed ? string.Empty : _verificationOutcome.ErrorMessage;
                return;
            }
            else
            {
                // Default verdict for every non-success path; only the Timeout branch below can
                // turn it back to true.
                _passed = false;

                if (_waitResult.ResultType == WaitResultType.Exception)
                {
                    _errorMessage = "Exception thrown during the wait. Exception: " + _waitResult.Error;
                    return;
                }
                if (_waitResult.ResultType == WaitResultType.Timeout)
                {
                    // A timed-out wait whose verification still passed counts as a pass with no
                    // message.
                    if (_verificationOutcome.Passed == true)
                    {
                        _passed = true;
                        _errorMessage = string.Empty;
                        return;
                    }
                    else
                    {
                        // For example, wait Error "Timed out" and verification message "Value
                        // mismatch" give "Timed out. Cause: Value mismatch".
                        _errorMessage= string.Format("{0}. Cause: {1}", _waitResult.Error, _verificationOutcome.ErrorMessage);
                        return;
                    }
                }

                _errorMessage = string.Format("Unknown result state '{0}'. More details: '{1}','{2}'.", _waitResult.ResultType.ToString(), _waitResult.Error, _verificationOutcome.ErrorMessage);
            }
        }

        #region IXmlPersistable Members

        public string RootName
        {
            get { return "VerificationWaitResult"; }
        }

        public System.Version CurrentVersion
        {
            get { return new System.Version("2011.1.502.0"); }
        }

        /// <summary>
        /// Saves the derived Passed and message along with their sources, so a reload reproduces
        /// them without running InitializeResult.
        /// </summary>
        public void SaveTo(XmlStoreNode store)
        {
          store.AddValue(XmlDataKeys.WaitResult, _waitResult);
          store.AddValue(XmlDataKeys.VerificationResult, _verificationOutcome);
          store.AddValue(XmlDataKeys.Result, _passed);
          store.AddValue(XmlDataKeys.ErrorMessage, _errorMessage);
          store.AddValue(XmlDataKeys.ValueStore, _valueStore);
        }

        public void LoadFrom(XmlStoreNode store)
        {
          _waitResult = store.GetValue<WaitResult>(XmlDataKeys.WaitResult);
          _verificationOutcome = store.GetValue<VerificationResult>(XmlDataKeys.VerificationResult);
          _passed = store.GetValue<bool>(XmlDataKeys.Result);
          _errorMessage = store.GetValue<string>(XmlDataKeys.ErrorMessage);
          _valueStore = store.GetValue<DescriptorValueStore>(XmlDataKeys.ValueStore);
        }

        public XmlBlob XmlBlob { get; set; }

        
        #endregion

        /// <summary>
        /// Key names shared by SaveTo and LoadFrom; renaming one breaks reading results that were
        /// already saved.
        /// </summary>
        class XmlDataKeys
        {
          public const string WaitResult = "WaitResult";
          public const string VerificationResult = "VerificationResult";
          public const string Result = "Result";
          public const string ErrorMessage = "ErrorMessage";
          public const string ValueStore = "ValueStore";
        }
    }
}
