/*
 * Saves an uploaded product file to a temporary path, runs an ImportProcessor of ProdutoImporter
 * rows over it and answers with the processor's result as JSON. The static constructor registers
 * the shared context before any action runs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Pages.DataImport;

namespace QuabeLor.Example
{
    /// <summary>
    /// Importa produtos de um ficheiro CSV, XLS ou XLSX com as colunas «nome» e «preco».
    /// </summary>
    [Export(typeof(IController))]
    public class ImportacaoController : Controller
    {
        static ImportacaoController()
        {
            LojaContext.Registar();
        }

        [HttpPost]
        public ActionResult Produtos(HttpPostedFileBase ficheiro)
        {
            // A random name keeps concurrent uploads from overwriting each other, while the
            // upload's own extension stays on the copy.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Path.GetExtension(ficheiro.FileName));
            ficheiro.SaveAs(path);
            try
            {
                var processor = new ImportProcessor<ProdutoImporter>
                {
                    FileName = path,
                    Mapper = new ImportMapper(new List<string> { "Nome", "Preco" }, new List<string> { "nome", "preco" })
                };
                return Json(processor.Run());
            }
            finally
            {
                // Runs whether Run returns or throws, so the temporary copy is removed either way.
                System.IO.File.Delete(path);
            }
        }
    }
}
