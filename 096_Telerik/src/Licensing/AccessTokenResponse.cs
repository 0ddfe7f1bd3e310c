namespace Telerik.Licensing
{
    /// <summary>
    /// The property name mirrors the access_token field of the token response.
    /// </summary>
    internal class AccessTokenResponse
    {
        public string Access_Token
        {
            get;
            set;
        }
    }
}
