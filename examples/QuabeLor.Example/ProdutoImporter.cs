/*
 * One imported row. Validate gathers every problem with the row instead of stopping at the first,
 * and Save inserts a new Produto carrying only its name and price through the shared context.
 */
using System.Collections.Generic;
using QuabeLor.Core;
using QuabeLor.Core.Types;
using QuabeLor.Pages.DataImport;

namespace QuabeLor.Example
{
    /// <summary>
    /// Uma linha importada de produtos.
    /// </summary>
    public class ProdutoImporter : DataImporter<Produto>
    {
        public string Nome { get; set; }
        public decimal Preco { get; set; }

        public override Result<List<string>> Validate()
        {
            var erros = new List<string>();
            if (string.IsNullOrWhiteSpace(Nome))
                erros.Add("Produto sem nome");
            // A zero price passes; for example, -1 with Nome «Chá» adds «Preço negativo: Chá».
            if (Preco < 0)
                erros.Add("Preço negativo: " + Nome);
            return erros.Count == 0 ? Result.NewOk(erros) : Result.Error(erros, "Linha inválida");
        }

        public override Result Save() => CommonServices.GetObjectContext().Insert(new Produto { Nome = Nome, Preco = Preco }).ToResult();
    }
}
