using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Definição de estrutura e controladores que vai servir para construir um groupEditor no lado do cliente!
	/// Escolher uma listagem, uma selecção, tudo baseado em uma tabela com id na base de dados!
    /// </summary>
    public class GroupEditorViewModel<T> where T : class
    {
		/// <summary>
		/// Defaults use localised resource strings; FilterValuesAction points to GetNamedItemList
		/// unless overridden, and selection defaults to multiple.
		/// </summary>
		public GroupEditorViewModel()
		{
			this.ModelIdLabel = "ID";
			this.SourceTitle = QuabeLorPages.Disponiveis;
			this.DestinationTitle = QuabeLorPages.Atribuidos;
			this.FilterValuesAction = "GetNamedItemList";
			this.DropDownFilterOptionLabel = QuabeLorPages.Filtro + "...";
			this.SearchboxFitlerPlaceholder = QuabeLorPages.Procurar + "...";
			this.SelectionMode = GridSelectionMode.Multiple;
		}
		
		 /// <summary>
		 /// Columns shared by both grids, the available (source) one and the assigned (destination)
		 /// one.
		 /// </summary>
		 public Action<GridColumnFactory<T>> Columns { get; set; }
		public string ModelIdLabel { get; set; }
		public string SourceTitle { get; set; }
		public string DestinationTitle { get; set; }
		
		/// <summary>
		/// Name of the parent model property that holds the assigned items.
		/// </summary>
		public string ParentViewModelPropertyName { get; set; }

		/// <summary>
		/// Definição do nome de um controller que se encargará de ler os itens da grelha de destino e origem
		/// </summary>
		public string ReadController { get; set; }

		/// <summary>
		/// Definição do nome do action que vai ser chamado para fazer uma leitura dos items na grelha de origem
		/// </summary>
		public string SourceReadAction { get; set; }

		/// <summary>
		/// Definição do nome do action que vai ser chamado para fazer uma leitura dos items na grelha de destino
		/// </summary>
		public string DestinationReadAction { get; set; }


		/// <summary>
		/// Route values sent with each read action, one set for the source grid and one for the
		/// destination grid.
		/// </summary>
		public object ReadSourceRouteValues { get; set; }
		public object ReadDestinationRouteValues { get; set; }

		/// <summary>
		/// Pripriedades de pesquisa na searchbox
		/// </summary>
		public string SearchboxFitlerPlaceholder { get; set; }

		/// <summary>
		/// Valores para filtro dropdown
		/// </summary>
		public string DropDownFilterOptionLabel { get; set; }

		/// <summary>
		/// Definição do nome de um controller que se encargará de popular o dropdown com valores relevantes para o filtro
		/// </summary>
		public string FilterValuesController { get; set; }

		/// <summary>
		/// Definição do nome do action que vai ser chamado para fazer uma leitura dos items para o dropdown
		/// </summary>
		public string FilterValuesAction { get; set; }
		
		/// <summary>
		/// Route values sent with the filter dropdown request.
		/// </summary>
		public object FilterValuesRouteValues { get; set; }

		public string FilterDropDownModelLabel { get; set; }

		/// <summary>
		/// Valores de apresentação devem ser colocados no Item1, o valor com que cada item é "guardado" no servidor tem de ser colocado no Item2 de cada um!
		/// Se não for especificado o Item2, não existirão filtros na grelha!
		/// </summary>
		public List<CTuple<string, string>> ColumnsToFilterInfo { get; set; }

		/// <summary>
		/// Apresentar secção de filtro?
		/// </summary>
		public bool RenderFilter { get; set; }

		/// <summary>
		/// Definir se é para ordenar ou não as colunas!
		/// </summary>
		public bool Sortable { get; set; }

		/// <summary>
		/// Definir o modo de selecção das grelhas!
		/// </summary>
		public GridSelectionMode SelectionMode { get; set; }
    }
}
