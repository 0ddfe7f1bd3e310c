using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Represents the result of a wait operation with an underlying 
	/// verification.
	/// </summary>
	[Serializable]
	[JsonObject(MemberSerialization.OptIn)]
	public class VerificationWaitResult : IXmlPersistable, IVerificationResult
	{

		#region Fields
		private ArtOfTest.Common.WaitResult _waitResult;
		private VerificationResult _verificationOutcome;
		private bool _passed;
		private string _errorMessage;
		private DescriptorValueStore _valueStore;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the VerificationWaitResult class.
		/// </summary>
		public VerificationWaitResult()
		{

		}

		/// <summary>
		/// This constructors builds the logic of the result.
		/// </summary>
		/// <param name="waitResult"></param>
		/// <param name="verificationOutcome"></param>
		/// <param name="valueStore"></param>
		public VerificationWaitResult(ArtOfTest.Common.WaitResult waitResult, VerificationResult verificationOutcome, DescriptorValueStore valueStore)
		{
			_waitResult = waitResult;
			_valueStore = valueStore;
			_verificationOutcome = verificationOutcome;

			// Must run after all three fields are assigned, because it reads both the wait result
			// and the verification outcome.
			InitializeResult();
		}
		#endregion

		# region Properties

		/// <summary>
		/// Gets the WaitResult.
		/// </summary>
		[JsonProperty]
		public ArtOfTest.Common.WaitResult WaitResult
		{
			get { return _waitResult; }
			private set { _waitResult = value; }
		}
		/// <summary>
		/// Gets the verification's Outcome.
		/// </summary>
		[JsonProperty]
		public VerificationResult VerificationOutcome
		{
			get { return _verificationOutcome; }
			private set { _verificationOutcome = value; }
		}
		/// <summary>
		/// Gets if the verification passed. Will return true only when the 
		/// verification and the Wait passed.
		/// </summary>
		[JsonProperty]
		public bool Passed
		{
			get { return _passed; }
			private set { _passed = value; }
		}
		/// <summary>
		/// Returns the value store associated with this verification execution.
		/// </summary>
		[JsonProperty]
		public DescriptorValueStore ValueStore
		{
			get { return _valueStore; }
			private set { _valueStore = value; }
		}
		/// <summary>
		/// Gets the message associated with the result. The message returned depends 
		/// on the result the verification/Wait pair. If the verification passes but the 
		/// Wait Fails the message will be the message associated with the wait result. 
		/// If the Wait passed but the verification fails the message of the verification's
		/// result will be returned. Otherwise if both fail the message returned will be an 
		/// aggregation of these error messages.
		/// </summary>
		[JsonProperty]
		public string ErrorMessage
		{
			get { return _errorMessage; }
			private set { _errorMessage = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the Pass status and error messages for this pair.
		/// </summary>
		private void InitializeResult()
		{
			// Passed is computed once, here, from the two outcomes; changing WaitResult or
			// VerificationOutcome later does not recompute Passed or ErrorMessage. A null wait
			// result or verification outcome throws a NullReferenceException here.
			if (_waitResult.ResultType != WaitResultType.ConditionMet)
			{
				// get the wait's error message.
				_passed = false;

				// Only the ErrorAbort and TimedOut states get specific messages; any other non-pass
				// state fails with a message naming the state and both error texts.
				if (_waitResult.ResultType == WaitResultType.ErrorAbort)
					_errorMessage = @"Exception thrown during the wait. Exception: " + _waitResult.Error;
				else if (_waitResult.ResultType == WaitResultType.TimedOut)
				{
					// Don't report a timeout if the verification itself passed.
					if (_verificationOutcome.Passed)
					{
						// A timeout whose verification passed is treated as a pass, so the result
						// matches a wait that succeeded: Passed is true and the message is empty.
						_passed = true;
						_errorMessage = String.Empty;
					}
					else
						_errorMessage = String.Format("{0}. Cause: {1}", _waitResult.Error, _verificationOutcome.ErrorMessage);
				}
				else
					_errorMessage = String.Format("Unknown result state '{0}'. More details: '{1}','{2}'.",
						_waitResult.ResultType.ToString(), _waitResult.Error, _verificationOutcome.ErrorMessage);
			}
			else
			{
				// When the wait passes, the verification outcome decides Passed and the message.
				_passed = _verificationOutcome.Passed;
				_errorMessage = _passed ? String.Empty : _verificationOutcome.ErrorMessage;
			}
		}
		#endregion

		#region IXmlPersistable Members

		/// <summary>
		/// Returns an string representing the root where the class is being persisted.
		/// </summary>
		public string RootName
		{
			get { return @"VerificationWaitResult"; }
		}
		/// <summary>
		/// Returns the fixed version for the class.
		/// </summary>
		public Version CurrentVersion
		{
			// A new Version object is built on each read.
			get { return new Version(VersionConstants.DesignerVersion); }
		}
		/// <summary>
		/// Not supported; this class is serialized via DCS or JSON.net.
		/// </summary>
		/// <param name="store">XmlStoreNode where the data would be saved to</param>
		public void SaveTo(XmlStoreNode store)
		{
			// XML saving always throws, so a caller must persist this type through the data
			// contract serializer or JSON.net; only loading from XML works.
			throw new SerializationException("This class should be serialized via DCS or JSON.net");
		}
		/// <summary>
		/// Loads the state of this result from the given store node.
		/// </summary>
		/// <param name="store">Xml store where the data is being read from</param>
		public void LoadFrom(XmlStoreNode store)
		{
			// Loading sets the stored Passed and ErrorMessage directly and does not call
			// InitializeResult, so stored values are kept even if they disagree with the stored
			// outcomes.
			_waitResult = store.GetValue<WaitResult>(@"WaitResult");
			_verificationOutcome = store.GetValue<VerificationResult>(@"VerificationResult");
			// The Passed flag is stored under the key "Result", not "Passed"; these keys must
			// match the ones in XmlDataKeys.
			_passed = store.GetValue<bool>(@"Result");
			_errorMessage = store.GetValue<string>(@"ErrorMessage");
			_valueStore = store.GetValue<DescriptorValueStore>(@"ValueStore");
		}

		#endregion

		#region private class XmlDataKeys
		/// <summary>
		/// These constants repeat the literal key strings used in LoadFrom; a rename must change
		/// both places.
		/// </summary>
		private class XmlDataKeys
		{
			public const string WaitResult = @"WaitResult";
			public const string VerificationResult = @"VerificationResult";
			public const string Result = @"Result";
			public const string ErrorMessage = @"ErrorMessage";
			public const string ValueStore = @"ValueStore";
		}
		#endregion


		public ArtOfTest.Common.Serialization.XmlBlob XmlBlob { get; set; }
	}
}
