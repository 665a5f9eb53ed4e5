/*
 * Row model for a list of candidatura applications. It carries stored fields plus two read-only
 * text properties that translate the Estado and EscalaoAbono enums through the Strings resources.
 * Any enum value without a case translates to the empty string.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Enums;
using MioResources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace QuabeLor.Pages.ViewModels
{
    public class LvAAAFCandidaturasASECentral
    {
        public long ID { get; set; }

        public EstadoCandidaturaTipos Estado { get; set; }

        /// <summary>
        /// Recomputed from Estado on each read, and it has no setter.
        /// </summary>
        [NotMapped]
        public string Estado_Translated => TranslateEstado(Estado);
        public long Processo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Display labels are looked up by key in the Strings resource type.
        /// </summary>
        [Display(Name = "AnoLectivo", ResourceType = typeof(Strings))]
        public string AnoLetivo { get; set; }
        public long refCandidaturaFicha { get; set; }

        [Display(Name = "EscalaoAbono", ResourceType = typeof(Strings))]
        public EscaloesAbonoFamilia? EscalaoAbono { get; set; }

        /// <summary>
        /// A null EscalaoAbono is passed on as the enum's default value. That yields an empty
        /// string unless the default value matches one of the five listed cases.
        /// </summary>
        [NotMapped]
        public string EscalaoAbono_Translated => TranslateEscalaoAbono(EscalaoAbono.GetValueOrDefault());

        [Display(Name = "Escalao", ResourceType = typeof(Strings))]
        public string Escalao { get; set; }

        
        
        #region [ Funções Utilitarias ]
        /// <summary>
        /// Maps the five escalão members to their localized names, and anything else returns the
        /// empty string.
        /// </summary>
        private string TranslateEscalaoAbono(EscaloesAbonoFamilia escalao)
        {
            switch (escalao)
            {
                case EscaloesAbonoFamilia.PrimeiroEscalao:
                    return Strings.PrimeiroEscalao;
                case EscaloesAbonoFamilia.SegundoEscalao:
                    return Strings.SegundoEscalao;
                case EscaloesAbonoFamilia.TerceiroEscalao:
                    return Strings.TerceiroEscalao;
                case EscaloesAbonoFamilia.QuartoEscalao:
                    return Strings.QuartoEscalao;
                case EscaloesAbonoFamilia.QuintoEscalao:
                    return Strings.QuintoEscalao;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps four states to localized text, and any other state gives the empty string.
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
