/*
 * Captcha theme and type enums; Dark and Audio are the zero-valued defaults.
 */
namespace QuabeLor.Pages.ReCaptcha
{
    public enum CaptchaTheme
    {
        Dark,
        Light,
    }

    public enum CaptchaType
    {
        Audio,
        Image
    }
} 
