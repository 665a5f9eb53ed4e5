namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// A keypad for numbers: the currency keypad's options plus how the number is typed.
    /// </summary>
    public class NumericKeypadViewModel : CurrencyKeypadViewModel
    {
        /// <summary>The numeric keypad's own template (_NumericKeypadTouch).</summary>
        public NumericKeypadViewModel()
        {
            KeypadTemplateId = "numeric-keypad-templateId";
        }

        public bool IsCurrency { get; set; }

        public bool IsNumberWithDecimals { get; set; }

        /// <summary>The decimal separator is a comma.</summary>
        public bool ComVirgula { get; set; }
    }
}
