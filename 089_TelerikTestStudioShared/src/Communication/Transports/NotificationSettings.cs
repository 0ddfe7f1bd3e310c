namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// Who is mailed about a scheduled run, and when.
    /// </summary>
    public class NotificationSettings
    {
        public NotifyCondition Notify { get; set; }

        public string[] EmailsList { get; set; }
    }
}
