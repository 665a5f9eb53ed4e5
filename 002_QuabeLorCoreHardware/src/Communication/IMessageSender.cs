using QuabeLor.Core.Types;

namespace QuabeLor.Core.Hardware.Communication
{
    /// <summary>
    /// Sends a notification with recipient, subject and body, reporting the outcome as a Result.
    /// </summary>
    public interface IMessageSender
    {
        /// <summary>
        /// Sends the notification.
        /// </summary>
        Result Send(string to, string assunto, string message);
    }
}
