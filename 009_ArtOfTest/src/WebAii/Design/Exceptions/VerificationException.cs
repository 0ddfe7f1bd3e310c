using System;
using System.Text;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using System.Runtime.Serialization;


namespace ArtOfTest.WebAii.Design.Exceptions
{
    /// <summary>
    /// Represents a failed verification (or wait).
    /// </summary>
    [Serializable]
    public class VerificationException : ExecutionException
    {
        #region Fields
        private VerificationDescriptor _verification;
        private string _expectedValue;
        private string _actualValue;
        private bool _messageContainsInfo = false;
        private bool _actingAsWait = false;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public VerificationException(Browser targetBrowser, VerificationDescriptor verification,  string message, string expectedValue, string actualValue)
            : base(targetBrowser, message)
        {
            _verification = verification;
            _expectedValue = expectedValue;
            _actualValue = actualValue;
        }//VerificationException

        /// <summary>
        /// Constructor
        /// </summary>
        public VerificationException(Browser targetBrowser, VerificationDescriptor descriptor, AssertException assertEx)
            : this(targetBrowser, descriptor, assertEx.Message, assertEx.ExpectedValue, assertEx.ActualValue)
        {
            // The assert message already contains the expected and actual values, so Message must
            // not append them a second time.
            _messageContainsInfo = true;
        }//VerificationException
        #endregion

        #region Deserialization Constructor
        /// <summary>
        /// Ctor used by remoing framework and serialization infrastructure to serialize an exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public VerificationException(SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            // On machines with only the redistributable, the descriptor type can be missing; it is
            // then deserialized as null.
            try
            {
                // This value is not available in a test machine environment, that only requires redistributable.
                _verification = (VerificationDescriptor)info.GetValue("verificationDescriptor", typeof(VerificationDescriptor));
            }
            catch (InvalidCastException)
            {
                _verification = null;
            }

            // These keys must match those written in GetObjectData or deserialization fails.
            _actualValue = info.GetString("actualValue");
            _expectedValue = info.GetString("expectedValue");
            _messageContainsInfo = info.GetBoolean("messageInfo");
            _actingAsWait = info.GetBoolean("actAsWait");

        }//Deserialization Constructor
        #endregion

        #region GetObjectData
        /// <summary>
        /// This protected method is called if the object is serialised. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Every field is written, including the wait flag, so it survives being passed across
            // a remoting boundary.
            info.AddValue("verificationDescriptor", _verification);
            info.AddValue("actualValue", _actualValue);
            info.AddValue("expectedValue", _expectedValue);
            info.AddValue("messageInfo", _messageContainsInfo);
            info.AddValue("actAsWait", _actingAsWait);
        }
        #endregion GetObjectData

        #region Public
        #region Properties

        #region Verification
        /// <summary>
        /// Returns the descriptor of the failed verification (or wait).
        /// </summary>
        public VerificationDescriptor Verification
        {
            get { return _verification; }
        } 
        #endregion

        #region ExpectedValue
        /// <summary>
        /// Return the value expected in the failed verification.
        /// </summary>
        public string ExpectedValue
        {
            get { return _expectedValue; }
        } 
        #endregion

        #region ActualValue
        /// <summary>
        /// Returns the actual value found in a failed verification.
        /// </summary>
        public string ActualValue
        {
            get { return _actualValue; }
        } 
        #endregion

        #region Message
        /// <summary>
        /// Returns the message of the exception.
        /// </summary>
        public override string Message
        {
            get 
            {
                string innerMessage = string.Empty;
                // The wait prefix is added to both message formats.
                if (_actingAsWait)
                    innerMessage = "(WaitFor):";

                if (!_messageContainsInfo)
                {
                    // Example: base message "Check title" with expected "A" and actual "B" gives
                    // "'Check title' - Expected:'A', Actual 'B'.".
                    return innerMessage + string.Format("'{0}' - Expected:'{1}', Actual '{2}'.",
                        base.Message, _expectedValue, _actualValue);
                }
                else
                {
                    return innerMessage + base.Message;
                }
            }
        } 
        #endregion
        #endregion

        #region Utility Methods
        /// <summary>
        /// Marks this verification exception as being used as a wait.
        /// </summary>
        public void SetAsWait()
        {
            // Affects only the Message prefix; it has no effect on the verification itself.
            _actingAsWait = true;
        }//SetAsWait()
        #endregion

        #endregion
    }

}
