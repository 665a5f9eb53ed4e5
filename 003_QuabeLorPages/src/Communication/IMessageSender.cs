/*
 * Contract for sending a message to a recipient, with a SendCompleted event.
 */
using System.Net.Mail;

namespace QuabeLor.Pages.Communication
{
    public interface IMessageSender {
        void Send(string to, string assunto, string message);
        event SendCompletedEventHandler SendCompleted;
    }
}
