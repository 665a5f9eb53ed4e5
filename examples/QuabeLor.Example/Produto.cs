using System;
using System.ComponentModel;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Validation;

namespace QuabeLor.Example
{
    /// <summary>
    /// A entidade do exemplo (tabela loja_produto). DisplayName indica a coluna das listas de nomes.
    /// </summary>
    [Table("loja_produto")]
    [DisplayName("Nome")]
    public class Produto : Entity, IEntitySige
    {
        [Key]
        public override long ID { get; set; }

        [StringMinLength(2)]
        public string Nome { get; set; }

        public decimal Preco { get; set; }

        public bool Promocao { get; set; }

        /// <summary>Obrigatório quando o produto está em promoção.</summary>
        [RequiredIfEqual("Promocao", true)]
        public decimal? Desconto { get; set; }

        public bool deleted { get; set; }
        public long? USR { get; set; }
        public long? PC { get; set; }
        public DateTime? UPD { get; set; }

        public override Result IsValid() => string.IsNullOrEmpty(Nome) ? Result.Error("O nome é obrigatório") : Result.NewOk("");

        protected override GenericObjectContext GetContext() => CommonServices.GetObjectContext();
    }
}
