namespace QuabeLor.Pages.Models
{
    using QuabeLor.Pages.Resources;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    /// <summary>
    /// Only the current password and the first new password are required. The confirmation is
    /// checked solely by Compare, which shows the mismatch message from QuabeLorPages whenever it
    /// differs from PasswordNova1.
    /// </summary>
    public class PasswordChangeModel
    {
        /// <summary>
        /// Gets or sets the password antiga.
        /// </summary>
        /// <value>
        /// The password antiga.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string PasswordAntiga { get; set; }
        /// <summary>
        /// Gets or sets the password nova1.
        /// </summary>
        /// <value>
        /// The password nova1.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(QuabeLorPages), ErrorMessageResourceName = "CampoObrigatorio")]
        public string PasswordNova1 { get; set; }
        /// <summary>
        /// Gets or sets the password nova2.
        /// </summary>
        /// <value>
        /// The password nova2.
        /// </value>
        [System.Web.Mvc.Compare("PasswordNova1", ErrorMessageResourceType = typeof(QuabeLorPages), ErrorMessageResourceName = "Os_pins_nao_coincidem")]
        public string PasswordNova2 { get; set; }
    }
}
