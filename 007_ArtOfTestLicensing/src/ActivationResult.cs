/*
 * Holds the outcome of one activation attempt: whether it succeeded, an error text, an activation
 * id and a key. The constructor sets all four in the order error, id, succeeded, key.
 */
namespace ArtOfTest.Licensing
{
    internal class ActivationResult
    {
        internal ActivationResult(string error, string activationID, bool succeeded,string activationKey)
        {
            ErrorString = error;
            ActivationID = activationID;
            Succeeded = succeeded;
            ActivationKey = activationKey;
        }

        internal string ErrorString
        {
            get;
            set;
        }

        internal string ActivationID
        {
            get;
            set;
        }

        internal bool Succeeded
        {
            get;
            set;
        }

        internal string ActivationKey
        {
            get;
            set;
        }
    }
}
