using System.Web;
using System.Web.Mvc;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class CurrencyKeypadViewModel.
    /// </summary>
    public class CurrencyKeypadViewModel
    {
        /// <summary>
        /// Gets or sets the container identifier.
        /// </summary>
        /// <value>The container identifier.</value>
        public string ContainerId { get; set; }
        /// <summary>
        /// Gets or sets the width of the container.
        /// </summary>
        /// <value>The width of the container.</value>
        public string ContainerWidth { get; set; }
        /// <summary>
        /// Gets or sets the length of the maximum.
        /// </summary>
        /// <value>The length of the maximum.</value>
        public int MaxLength { get; set; }
        /// <summary>
        /// Should the keypad always be open
        /// </summary>
        /// <value><c>true</c> if [always open]; otherwise, <c>false</c>.</value>
        public bool AlwaysOpen { get; set; }
        /// <summary>
        /// Gets or sets the class extra.
        /// </summary>
        /// <value>The class extra.</value>
        public string ClassExtra { get; set; }   //classe extra css para ser adicionada
        /// <summary>
        /// Gets or sets the initial value.
        /// </summary>
        /// <value>The start value.</value>
        public double StartValue { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [to client template].
        /// </summary>
        /// <value><c>true</c> if [to client template]; otherwise, <c>false</c>.</value>
        public bool ToClientTemplate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CurrencyKeypadViewModel"/> is macau numkeypad.
        /// </summary>
        /// <value><c>true</c> if this instance is macau numkeypad; otherwise, <c>false</c>.</value>
        public bool IsMacauNumkeypad { get; set; }

        /// <summary>
        /// Gets or sets the NumKeypad template identifier.
        /// </summary>
        /// <value>The currency keypad template identifier.</value>
        public string KeypadTemplateId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyKeypadViewModel"/> class.
        /// </summary>
        public CurrencyKeypadViewModel()
        {
            // The parameterless defaults keep the keypad always open, while the parameterised
            // constructor defaults AlwaysOpen to false; a caller switching between them changes
            // that behaviour.
            ContainerId = "generic-currency-keypad";
            ContainerWidth = "100%";
            // Ten is the default maximum input length.
            MaxLength = 10;
            AlwaysOpen = true;
            ClassExtra = "";
            StartValue = 0;
            ToClientTemplate = false;
            IsMacauNumkeypad = false;
            // This template id is also the default of the parameterised constructor, so both paths
            // render with the same template unless one is given.
            KeypadTemplateId = "currency-keypad-templateId";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyKeypadViewModel"/> class.
        /// </summary>
        /// <param name="containerId">The container identifier.</param>
        /// <param name="width">The width.</param>
        /// <param name="maxLength">Length of the maximum.</param>
        /// <param name="startValue">The start value.</param>
        /// <param name="alwaysOpen">if set to <c>true</c> [always open].</param>
        /// <param name="classExtraCss">The class extra CSS.</param>
        /// <param name="toClientTemplate">if set to <c>true</c> [to client template].</param>
        /// <param name="keypadTemplateId">The currency keypad template identifier.</param>
        /// <param name="isMacauNumkeypad">if set to <c>true</c> [is macau numkeypad].</param>
        public CurrencyKeypadViewModel(string containerId, string width, int maxLength, double startValue = 0, bool alwaysOpen = false, string classExtraCss = "", bool toClientTemplate = false, string keypadTemplateId = "currency-keypad-templateId", bool isMacauNumkeypad = false)
        {
            // Every value is copied as given, with no checks; a null width or container id passes
            // straight through, unlike the parameterless constructor, which always sets non-null
            // strings.
            ContainerId = containerId;
            ContainerWidth = width;
            MaxLength = maxLength;
            AlwaysOpen = alwaysOpen;
            ClassExtra = classExtraCss;
            StartValue = startValue;
            ToClientTemplate = toClientTemplate;
            IsMacauNumkeypad = isMacauNumkeypad;
            KeypadTemplateId = keypadTemplateId;
        }


    }
}
