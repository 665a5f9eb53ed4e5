/*
 * Output kinds for a notification: text 0, report 1, Excel 2.
 */
namespace QuabeLor.Core.Enums
{
    public enum NotificationOutputType
    {
        Text = 0,
        Report = 1,
        Excel = 2
    }
}
