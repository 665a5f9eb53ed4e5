/*
 * How a button acts: by URL or by JavaScript.
 */
namespace QuabeLor.Pages.DynamicForms
{
    public enum ButtonType
    {
        Url,
        JavaScript
    }
}
