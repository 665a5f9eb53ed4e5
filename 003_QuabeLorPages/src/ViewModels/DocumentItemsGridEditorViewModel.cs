#pragma warning disable CS1591

namespace QuabeLor.Pages.ViewModels
{
    public class DocumentItemsGridEditorViewModel<T> : GridAjaxViewModel<T> where T : class
    {
        public DocumentItemsGridEditorViewModel()
        {
            // Default grid controller recalculate service controller
            RecalculateLineController = "DocumentItemGridEditor";
            
            // The defaults suit in-cell editing of document lines: no save or cancel buttons, no
            // saved state, no paging or filter row, and a page size of 400 so all lines fit on one
            // page.
            ShowSaveCancelButtons = false;
            SaveState = false;
            IsInCellEditing = true;
            IsReadOnly = false;
            RenderValidationSummary = false;
            Pageable = false;
            SendAllGridItems = false;
            PageSize = 400;
            GridFilter = f => f.Enabled(false);

            
            // These columns cannot change once a line counts as saved, which is judged by the
            // property named in PropertyToCheckIfDataItemIsSaved, ID by default.
            ColumnsThatCannotChangeAfterSaved = new[] { "CodigoProdutoComponente", "DescricaoProdutoComponente" };

            PropertyToCheckIfDataItemIsSaved = "ID";

            HeightContent = "350px";
        }

        /// <summary>
        /// Pagina que faz o tratamento do serviço para o grid de documento de venda: Plafonds, Saldos de Caixa, Disponibilidades, Adicionar produtos por código de barras e descrição, calcular Total por Linha, etc.
        /// Permite assim a substituição deste controller de serviço por novos controllers compatíveis.
        /// E desta forma estamos a lidar com documentos publicos (Vendas e Compras, etc) em vez de documentos internos (transferências, + etc).
        /// </summary>
        /// <value>The recalculate line action.</value>
        public string RecalculateLineAction { get; set; }
        
        /// <summary>
        /// Pagina que faz o tratamento do serviço para o grid de documento de venda: Plafonds, Saldos de Caixa, Disponibilidades, Adicionar produtos por código de barras e descrição, calcular Total por Linha, etc.
        /// Permite assim a substituição deste controller de serviço por novos controllers compatíveis.
        /// E desta forma estamos a lidar com documentos publicos (Vendas e Compras, etc) em vez de documentos internos (transferências, + etc).
        /// </summary>
        /// <value>The recalculate line controller.</value>
        public string RecalculateLineController { get; set; }
        
        public string CallbackAfterRecalculationCompletes { get; set; }

        public string PropertyToCheckIfDataItemIsSaved { get; set; }

        public string GetUserIDFunction { get; set; }

        public string[] ColumnsThatCannotChangeAfterSaved { get; set; }

        public bool FromVendaManual { get; set; } = false;

        public long? refFornecedor { get; set; }

        public long? refUtilizador { get; set; }
    }
}
