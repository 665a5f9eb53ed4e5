/*
 * Declares two data holders. UserConsoleViewModel gives a console its container id and width, and
 * embeds a UserPersonalDetailsViewModel as InfoPanel next to ExtraInfo and a ButtonBuilder.
 * UserPersonalDetailsViewModel carries the details themselves, all as strings except ShowButtons
 * and TipoConta.
 */
namespace QuabeLor.Pages.ViewModels
{
    public class UserConsoleViewModel
    {
        public string ContainerId { get; set; }

        public string Width { get; set; }

        public UserPersonalDetailsViewModel InfoPanel { get; set; }

        public string ExtraInfo { get; set; }

        public ButtonBuilder ButtonList { get; set; }
    }

    public class UserPersonalDetailsViewModel
    {
        public UserPersonalDetailsViewModel()
        {
            // ShowButtons is the only member that starts with a value other than its default.
            ShowButtons = true;
        }
        public string Nome { get; set; }

        public string Grupo { get; set; }

        public string Turma { get; set; }

        public string TipoDeConta { get; set; }

        public string Saldo { get; set; }

        public string Escalao { get; set; }

        public string ImageUrl { get; set; }

        public string SaldoSiga { get; set; }

        public string SaldoNormal { get; set; }

        public bool ShowButtons { get; set; }

        /// <summary>
        /// TipoConta is an int kept apart from the string TipoDeConta, and nothing here keeps the
        /// two in step.
        /// </summary>
        public int TipoConta { get; set; }
    }
}
