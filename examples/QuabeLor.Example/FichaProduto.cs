/*
 * Declares the model bound by a product edit form, plus two enums its fields use. Most properties
 * choose their editor through a custom attribute or through UIHint. The UIHint ones pass what the
 * editor needs through AdditionalMetadata entries keyed by string. These entries give the type
 * whose values or rows fill a list, the property shown for each row, or the action and controller
 * to read from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using QuabeLor.Pages.MVC;

namespace QuabeLor.Example
{
    public enum TipoProduto
    {
        [Description("Bem")] Bem = 0,
        /// <summary>
        /// Description carries the text shown for the value, which here differs from the
        /// identifier.
        /// </summary>
        [Description("Serviço")] Servico = 1,
    }

    /// <summary>
    /// Neither value is 0, so a new FichaProduto starts with Unidade at 0, which names no member;
    /// code converting stored numbers must use the declared values 1 and 12.
    /// </summary>
    public enum UnidadeStock : long { Unidade = 1, Caixa = 12 }

    /// <summary>
    /// A ficha de edição de um produto: os campos de Produto e um campo por cada editor (template) das páginas.
    /// As listas são os produtos da base de dados.
    /// </summary>
    public class FichaProduto
    {
        public long ID { get; set; }

        public string Nome { get; set; }

        public decimal Preco { get; set; }

        public bool Promocao { get; set; }

        [CCurrency]
        public decimal? Desconto { get; set; }

        [CTextArea, HtmlAttribute("placeholder", "Notas")]
        public string Observacoes { get; set; }

        [DataType(DataType.Password)]
        public string Senha { get; set; }

        [CEmail]
        public string Email { get; set; }

        [DataType(DataType.Url)]
        public string Site { get; set; }

        public int Quantidade { get; set; }

        public long Stock { get; set; }

        [UIHint("Integer")]
        public int? Minimo { get; set; }

        [CDouble]
        public double? Peso { get; set; }

        [CPercentage]
        public double? Margem { get; set; }

        [CPercentageInt]
        public int? Iva { get; set; }

        [UIHint("YesOrNo")]
        public bool Disponivel { get; set; }

        [UIHint("RadioButtons"), AdditionalMetadata("Type", typeof(TipoProduto))]
        public TipoProduto Tipo { get; set; }

        [CDate]
        public DateTime? Validade { get; set; }

        public DateTime? Criado { get; set; }

        [CTime]
        public DateTime? Abertura { get; set; }

        /// <summary>
        /// displayProperty and the other property names passed as strings, here and below, are not
        /// checked against Produto by the compiler.
        /// </summary>
        [CDropDownList(typeof(Produto), displayProperty: "Nome")]
        public long? IDSubstituto { get; set; }

        [CComboBox(typeof(Produto), displayProperty: "Nome")]
        public long? IDAlternativo { get; set; }

        [UIHint("MultiSelect"), AdditionalMetadata("Type", typeof(Produto)), AdditionalMetadata("DisplayProperty", "Nome")]
        public List<long> Complementos { get; set; }

        /// <summary>
        /// The first argument is the name of IDSubstituto, so renaming that property means changing
        /// this string too.
        /// </summary>
        [CDropDownListCascade("IDSubstituto", "Outros", "Ficha")]
        public long? IDSegundoSubstituto { get; set; }

        [UIHint("MultiSelectCascade"), AdditionalMetadata("Type", typeof(Produto)), AdditionalMetadata("DisplayProperty", "Nome")]
        public List<long> Incompativeis { get; set; }

        [CTextEditor]
        public string Descricao { get; set; }

        [CCodigoPostal]
        public string CodigoPostal { get; set; }

        [UIHint("GridForeignKey")]
        public long? IDFornecido { get; set; }

        /// <summary>
        /// ReadAction and ReadController hold the same pair of names that CComboBoxAjax and
        /// CMultiSelectAjax take below.
        /// </summary>
        [UIHint("AutoComplete"), AdditionalMetadata("ReadAction", "Produtos"), AdditionalMetadata("ReadController", "Ficha")]
        public long? IDProcura { get; set; }

        [CComboBoxAjax(typeof(Produto), "Produtos", "Ficha")]
        public long? IDAjax { get; set; }

        [CMultiSelectAjax(typeof(Produto), "Produtos", "Ficha")]
        public List<long> ComplementosAjax { get; set; }

        [UIHint("DropDownList"), AdditionalMetadata("Type", typeof(UnidadeStock))]
        public UnidadeStock Unidade { get; set; }

        public TipoProduto TipoDinamico { get; set; }

        public int[] ComplementosDinamicos { get; set; }
    }
}
