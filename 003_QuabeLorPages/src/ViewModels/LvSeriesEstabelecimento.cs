/*
 * Flat row model for the document series of an establishment, joining the series fields with the
 * school and document names. Almost every column is nullable, so missing values stay null instead
 * of taking type defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.Enums;

namespace QuabeLor.Pages.ViewModels
{
    public class LvSeriesEstabelecimento
    {
        /// <summary>
        /// TipoDocumentoSerieID is the only non-nullable identifier, and refTipoDocumento may be
        /// null.
        /// </summary>
        public long TipoDocumentoSerieID { get; set; }
        public long? refTipoDocumento { get; set; }

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Sigla { get; set; }
        public bool? Demo { get; set; }
        public bool? Activa { get; set; }
        public long? refEstablecimento { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public long? FimActivo { get; set; }
        public long? refSerieNaoSimplificada { get; set; }
        public int? Copias { get; set; }
        public long? refEntidade { get; set; }
        public string CodigoValidacao { get; set; }
        public string Escola { get; set; }
        public string NomeDocumento { get; set; }
    }
}
