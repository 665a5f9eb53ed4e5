/*
 * The edit form for a Produto. Save converts the view model to the entity with ConvertToDBObject
 * and stores it through the shared context, returning that call's Result<long>.
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages.MVC;

namespace QuabeLor.Example
{
    /// <summary>
    /// O formulário de edição de um produto.
    /// </summary>
    public class ProdutoViewModel : ItemViewModelBase<Produto, ProdutoViewModel>
    {
        [Key]
        public long ID { get; set; }
        public string Nome { get; set; }
        public decimal Preco { get; set; }

        public override Result<long> Save() => CommonServices.GetObjectContext().Save(ConvertToDBObject());
    }
}
