namespace Telerik.Licensing
{
    /// <summary>
    /// Serializes to {"Grant_Type":"client_credentials"}. The property name is used as the JSON
    /// field name.
    /// </summary>
    internal class AccessTokenPayload
    {
        public string Grant_Type
        {
            get
            {
                return this.grantType;
            }
        }

        private readonly string grantType = "client_credentials";
    }
}
