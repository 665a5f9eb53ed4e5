namespace QuabeLor.Pages.Notifications
{
    /// <summary>
    /// Uma notificação da lista do editor de notificações (Views/NotificationEditor/_IndexNotification).
    /// </summary>
    public class Notification
    {
        public long ID { get; set; }
        public string FileName { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }
    }
}
