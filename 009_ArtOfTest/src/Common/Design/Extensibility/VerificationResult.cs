using System;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;
using System.Diagnostics;

namespace ArtOfTest.Common.Design.Extensibility
{
	/// <summary>
	/// Represents the result of an assertion.
	/// </summary>
	[Serializable]
	[JsonObject( MemberSerialization.OptIn )]
	[DebuggerDisplay( "Passed={Passed}, ErrorMessage={ErrorMessage}" )]
	public class VerificationResult : IXmlPersistable, IVerificationResult
	{
		/// <summary>
		/// Element names read by LoadFrom; SaveTo never writes them.
		/// </summary>
		private static class XmlDataKeys
		{
			public const string Result = "Result";
			public const string ErrorMessage = "ErrorMessage";
		}

		private bool passed;
		private string errorMessage;

		/// <summary>
		/// Defaults to Passed false with a null message.
		/// </summary>
		public VerificationResult()
		{
		}

		/// <summary>
		/// Returns a <see cref="T:AssertResult"/> object.
		/// </summary>
		/// <param name="assert">Whether the assertion passed.</param>
		/// <param name="errorMessage">The error message when the assertion fails. Note that you don't need to specify any message if it passes.</param>
		public VerificationResult( bool assert, string errorMessage )
		{
			passed = assert;
			this.errorMessage = errorMessage;
		}

		/// <summary>
		/// Property to check whether assertion passed.
		/// </summary>
		[JsonProperty]
		public bool Passed
		{
			get { return passed; }
			private set { passed = value; }
		}

		/// <summary>
		/// If the assertion failed, this property retrieve the assertion error.
		/// </summary>
		[JsonProperty]
		public string ErrorMessage
		{
			get { return errorMessage; }
			private set { errorMessage = value; }
		}

		#region IXmlPersistable Members

		public string RootName
		{
			get { return "VerificationResult"; }
		}

		public Version CurrentVersion
		{
			// Built from a constant on each call, so a malformed constant throws here.
			get { return new Version( VersionConstants.DesignerVersion ); }
		}

		public void SaveTo( XmlStoreNode store )
		{
			// Saving to XML always throws; only loading from XML is supported. Serialize through
			// DCS or JSON.net instead.
			throw new System.Runtime.Serialization.SerializationException( "This class should be serialized via DCS or JSON.net" );
		}

		public void LoadFrom( XmlStoreNode store )
		{
			// Reads the "Result" element into Passed, for compatibility with XML written
			// elsewhere.
			passed = store.GetValue<bool>( XmlDataKeys.Result );
			errorMessage = store.GetValue<string>( XmlDataKeys.ErrorMessage );
		}

		/// <summary>
		/// Xml is used to persist the Blobs.
		/// </summary>
		public XmlBlob XmlBlob
		{
			get;
			set;
		}

		#endregion
	}
}
