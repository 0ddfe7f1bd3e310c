namespace ArtOfTest.Common
{
    using ArtOfTest.Common.Serialization;
    using System;
    using ArtOfTest.Common.Exceptions;

    /// <summary>
    /// Holds the result of what happened during the Wait for condition.
    /// </summary>
    [Serializable]
    public class WaitResult : IXmlPersistable
    {
        /// <summary>
        /// The parameterless constructor leaves this at the enum default until LoadFrom is called.
        /// </summary>
        private WaitResultType _resultType;
        private string _error;

        /// <summary>
        /// Serialize/deserialize key names
        /// </summary>
        private class XmlDataKeys
        {
            public const string Result = "WaitResultType";
            public const string Error = "Error";
        }

        public WaitResult()
        { }

        /// <summary>
        /// Constructor for the WaitResult
        /// </summary>
        public WaitResult(WaitResultType resultType, string error)
        {
            _resultType = resultType;
            _error = error;
        }

        /// <summary>
        /// Gets the result type of this wait
        /// </summary>
        public WaitResultType ResultType
        {
            get { return _resultType; }
        }

        /// <summary>
        /// Gets any error information if the wait resulted in error or timeout.
        /// </summary>
        public string Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Perform a toString for the wait result
        /// </summary>
        public override string ToString()
        {
            // For example, this gives "{WaitResult ConditionMet}"; an ErrorAbort result appends ":
            // " and the error text.
            string details = "{WaitResult " + this.ResultType.ToString();

            // only show an error if one occurred
            if (this.ResultType == WaitResultType.ErrorAbort)
            {
                details += ": " + Error;
            }

            details += "}";
            return details;
        }

        /// <summary>
        /// Throws exceptions that reflect the error types. Returns silently if Condition met
        /// </summary>
        public void ThrowExceptionIfInError()
        {
            // NotSet and any other value fall to the default case and return without throwing, the
            // same as ConditionMet.
            switch (_resultType)
            {
                case WaitResultType.ConditionMet:
                    return;
                case WaitResultType.TimedOut:
                    throw new TimeoutException(_error);
                case WaitResultType.ErrorAbort:
                    // A plain Exception carrying the worker's message, which already holds the
                    // original exception's text.
                    throw new Exception(_error);
                case WaitResultType.ElementNotFound:
                    throw new FindElementException(_error);
                default:
                    break;
            }
        }

        #region IXmlPersistable Members

        #region Data
        /// <summary>
        /// XML element name for this object; changing it breaks loading of data saved earlier.
        /// </summary>
        public string RootName
        {
            get { return "WaitResult"; }
        }

        public Version CurrentVersion
        {
            // This is the XML version of this class. Please update this version if 
            // anything changes in this class affecting XML serialization.
            get { return new Version("2010.3.1615.0"); }
        }
        #endregion

        #region Save/Load
        /// <summary>
        /// The key names written here must match the ones LoadFrom reads.
        /// </summary>
        public void SaveTo(XmlStoreNode store)
        {
            store.AddValue(XmlDataKeys.Result, _resultType);
            store.AddValue(XmlDataKeys.Error, _error);
        }

        public void LoadFrom(XmlStoreNode store)
        {
            _resultType = store.GetValue<WaitResultType>(XmlDataKeys.Result);
            _error = store.GetValue<string>(XmlDataKeys.Error);
        }

        public XmlBlob XmlBlob
        {
            get;
            set;
        }
        #endregion

        #endregion
    }
}
