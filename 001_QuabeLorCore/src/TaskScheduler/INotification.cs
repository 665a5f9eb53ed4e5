/*
 * Notification contract: CanRun returns a bool and Eval a string, alongside ID and Name.
 */
namespace QuabeLor.Core.TaskScheduler
{
    public interface INotification
    {
        bool CanRun();
        string Eval();
        long ID { get; set; }
        string Name { get; set; }
    }
}
