using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Object representing the result of a status wait
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class WaitResult : IXmlPersistable
    {
        #region XmlData
        const string PersistRootName = "WaitResult";
        /// <summary>
        /// Keys read by LoadFrom.
        /// </summary>
        private class XmlDataKeys
        {
            public const string Result = "WaitResultType";
            public const string Error = "Error";
        }
        #endregion

        #region Class Members

        private WaitResultType _resultType;	// Result Type (see WaitResultType) from wait
		private string _error;				// Error information if result type is error

		#endregion

        #region Constructor(s)
        /// <summary>
        /// Default Constructor
        /// </summary>
        public WaitResult() : base() { }

		/// <summary>
		/// Convenience constructor
		/// </summary>
		/// <param name="resultType">Representing the result of the wait</param>
		/// <param name="error">String representing the error info</param>
		public WaitResult(WaitResultType resultType, string error)
		{
			_resultType = resultType;
			_error = error;
		}
        #endregion

		/// <summary>
		/// The type starus specific to waiting for a condition
		/// </summary>
		[JsonProperty]
		public WaitResultType ResultType
		{
			get {return _resultType;}
			//Used in web services JSON serialization 
			private set { _resultType = value; }
		}

		/// <summary>
		/// The error message associated with the failed wait
		/// </summary>
		[JsonProperty]
		public string Error
		{
			get 
			{
				return _error;
			}
			//Used in web services JSON serialization 
			private set { _error = value; }
		}

        /// <summary>
        /// Returns String representing this result
        /// </summary>
        public override string ToString()
        {
            // Only ErrorAbort shows the error text, for example "{WaitResult ErrorAbort: msg}".
            string toReturn = "{WaitResult " + ResultType.ToString();
            if (ResultType == WaitResultType.ErrorAbort)
            {
                toReturn = toReturn + ": " + Error;
            }
            toReturn += "}";

            return toReturn;
        }

		/// <summary>
		/// Throw exception that represents the error in this wait result. 
		/// This method does nothing if the resultType is ConditionMet
		/// </summary>
		public void ThrowExceptionIfInError()
		{
			// NotSet falls through without throwing, just as ConditionMet does.
			switch(_resultType)
			{
				case WaitResultType.ConditionMet:
					//Don't throw
					break;
				case WaitResultType.ElementNotFound:
					throw new ArtOfTest.Common.Exceptions.FindElementException(_error);
				case WaitResultType.ErrorAbort:
					throw new Exception(_error);
				case WaitResultType.TimedOut:
					throw new System.TimeoutException(_error);
			}
		}
		

        #region IXmlPersistable members
        public string RootName { get { return PersistRootName; } }

        public Version CurrentVersion
        {
            get { return new Version(VersionConstants.DesignerVersion); }
        }

        /// <summary>
        /// No longer implemented by WebAii OM classes. 
        /// Please Use DCS serialization along with DCS knowntype attribute if you need 
        /// to pass custom extension data to core components (such as actions, FindExpression and so on).
        /// </summary>
        /// <param name="store">unused</param>
        public void SaveTo(XmlStoreNode store)
        {
            // Saving always throws, but LoadFrom still reads the older XML form.
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public void LoadFrom(XmlStoreNode store)
        {
            _resultType = store.GetValue<WaitResultType>(XmlDataKeys.Result);
            _error = store.GetValue<string>(XmlDataKeys.Error);
        }

        public XmlBlob XmlBlob { get; set; }

        #endregion
    }
}
