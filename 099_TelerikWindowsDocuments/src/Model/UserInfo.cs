namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The user who edits a document: the name the track-changes colours are chosen by and the real name written as
    /// the author of a revision.
    /// </summary>
    public class UserInfo
    {
        public UserInfo(string username, string realName)
        {
            this.Username = username;
            this.RealName = realName;
        }

        public string Username { get; private set; }

        public string RealName { get; private set; }
    }
}
