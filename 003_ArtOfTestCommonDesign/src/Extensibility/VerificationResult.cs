/*
 * Carries the pass/fail flag and error text of one verification run, readable through
 * IVerificationResult. Both values are set only by the two-argument constructor or by LoadFrom,
 * and SaveTo and LoadFrom round-trip them under the same two keys.
 */
namespace ArtOfTest.Common.Design.Extensibility
{
   using System;
 
    using ArtOfTest.Common.Serialization;
    
    /// <summary>
   /// Represents the result returned by executing a verification.
   /// </summary>
   [Serializable]
   [System.Diagnostics.DebuggerDisplay("Passed={Passed}, ErrorMessage={ErrorMessage}")]
   public class VerificationResult : IXmlPersistable, IVerificationResult
    {
        #region Fields

        /// <summary>
        /// Stays false when the parameterless constructor is used, so an empty result reports
        /// failure with a null ErrorMessage until LoadFrom fills it.
        /// </summary>
        bool passed;
        string errorMessage;

        #endregion

        #region Ctors
        
        /// <summary>
        /// Default ctor that creates an empty result.
        /// </summary>
        public VerificationResult()
        {
        }

        /// <summary>
        /// The assert flag becomes Passed as given; errorMessage is kept even when assert is true.
        /// </summary>
        public VerificationResult(bool assert, string errorMessage)
        {
            this.passed = assert;
            this.errorMessage = errorMessage;
        }
        #endregion

        #region Properties
        public bool Passed
        {
            get { return passed; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        #endregion
        

        #region IXmlPersistable Members

        public string RootName
        {
            get { return "VerificationResult"; }
        }

        public System.Version CurrentVersion
        {
            get { return new System.Version("2011.1.502.0"); }
        }

        /// <summary>
        /// Keys must stay identical to those read in LoadFrom, or reloaded results lose their
        /// values.
        /// </summary>
        public void SaveTo(XmlStoreNode store)
        {
            store.AddValue(XmlDataKeys.Result, passed);
            store.AddValue(XmlDataKeys.ErrorMessage, errorMessage);
        }

        public void LoadFrom(XmlStoreNode store)
        {
            passed = store.GetValue<bool>(XmlDataKeys.Result);
            errorMessage = store.GetValue<string>(XmlDataKeys.ErrorMessage);
        }

        public XmlBlob XmlBlob { get; set; }
        
        #endregion

        /// <summary>
        /// Shared key names used by both SaveTo and LoadFrom.
        /// </summary>
        static class XmlDataKeys
        {
            public const string Result = "Result";
            public const string ErrorMessage = "ErrorMessage";
        }
    }
}
