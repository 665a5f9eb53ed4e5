/*
 * Row model for a list of candidatura applications, holding the services requested and the meal
 * details. It adds a translated Estado text taken from the Strings resources.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Enums;
using MioResources;
using System.ComponentModel.DataAnnotations;

namespace QuabeLor.Pages.ViewModels
{
    public class LvAAAFCandidaturasMAFCentral
    {
        public long ID { get; set; }

        [Display(Name = "Estado", ResourceType = typeof(Strings))]
        public EstadoCandidaturaTipos Estado { get; set; }

        /// <summary>
        /// Read-only and recomputed from Estado on each access, and states without a case give the
        /// empty string.
        /// </summary>
        [NotMapped]
        public string Estado_Translated => TranslateEstado(Estado);
        public long Processo { get; set; }
        public string Nome { get; set; }

        [Display(Name = "AnoLectivo", ResourceType = typeof(Strings))]
        public string AnoLetivo { get; set; }
        public long refCandidaturaFicha { get; set; }
        /// <summary>
        /// Nullable, so an unanswered count stays distinct from zero.
        /// </summary>
        public int? NumeroElementosAgregadoFamiliar { get; set; }

        [Display(Name = "ServicoRefeicao", ResourceType = typeof(Strings))]
        public bool ServicoRefeicao { get; set; }
        /// <summary>
        /// The flag and its text field are independent properties, and nothing here keeps them
        /// consistent.
        /// </summary>
        public bool RefeicaoTemAlergias { get; set; }
        public string RefeicaoAlergias { get; set; }

        public bool RefeicaoTemDietaAlimentar { get; set; }
        public string RefeicaoDietaAlimentar { get; set; }

        [Display(Name = "ProlongamentoHorario", ResourceType = typeof(Strings))]
        public bool ServicoProlongamentoHorario { get; set; }
        /// <summary>
        /// These period flags stand apart from ServicoProlongamentoHorario, and no rule here ties
        /// them together.
        /// </summary>
        public bool ProlongamentoManha { get; set; }
        public bool ProlongamentoTarde { get; set; }
        public bool ProlongamentoExtra { get; set; }

        /// <summary>
        /// AEC and ATL use literal display names, with no resource lookup.
        /// </summary>
        [Display(Name = "AEC")]
        public bool ServicoAEC { get; set; }

        [Display(Name = "ATL")]
        public bool ServicoATL { get; set; }

        public bool IrmaoFrequentarMesmoServico { get; set; }
        public bool SubsidioFichasEscolares { get; set; }

        #region [ Funções Utilitarias ]
        /// <summary>
        /// Same mapping as the other candidatura list model: four states to localized text, and
        /// anything else to the empty string.
        /// </summary>
        private string TranslateEstado(EstadoCandidaturaTipos estado)
        {
            switch (estado)
            {
                case EstadoCandidaturaTipos.EmAnalise:
                    return Strings.EmAnalise;
                case EstadoCandidaturaTipos.Submetida:
                    return Strings.Submetida;
                case EstadoCandidaturaTipos.Aprovada:
                    return Strings.Aprovada;
                case EstadoCandidaturaTipos.Rejeitada:
                    return Strings.Rejeitada;
                default:
                    return "";
            }
        }
        #endregion
    }
}
