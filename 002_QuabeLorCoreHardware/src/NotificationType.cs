/*
 * Notification kinds are numbered from 1, so the default value 0 names no kind.
 */
namespace QuabeLor.Core.Hardware
{
    public enum NotificationType
    {
        Message = 1,
        Stoped = 2,
        Started = 3,
    }
}
