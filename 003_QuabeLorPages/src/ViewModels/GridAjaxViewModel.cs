using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Kendo.Mvc.UI;
using QuabeLor.Core;
using QuabeLor.Core.Validation;
using QuabeLor.Pages.DynamicForms;
using QuabeLor.Pages.MVC;
using Kendo.Mvc;
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.ViewModels
{
	/// <summary>
	/// Options object that a view reads to build a Kendo grid bound by AJAX; T is the row type, and
	/// every setting has a usable default from the constructor.
	/// </summary>
	public class GridAjaxViewModel<T>
		where T : class
	{
		#region [ Novos Métodos e propriedades - Evitar Razor ] 

		/// <summary>
		/// Se é para usar Grelha Deferida ou não
		/// </summary>
		public bool Defered { get; set; }
       
      /// <summary>
      /// Se deve voltar para listagem com sucesso de envio para o servidor
      /// </summary>
		public bool BackOnSubmit { get; set; }

      /// <summary>
      /// Se sumário de validação aparece em pop-up ou em page inline
      /// </summary>
      /// <returns>bool</returns>
      public bool ValidationSummaryOnPopup { get; set; }

		/// <summary>
		/// Método para configurar Grelha para imprimir em excel com new Page (Old : Excell.cshtml)
		/// </summary>
		public Action<GridExcelBuilder> ExcelConfigurator { get; set; }

		/// <summary>
		/// Método para configurar condiçoes para imprimir em Pdf com new Page ()
		/// </summary>
		public Action<PDFSettingsBuilder> PdfConfigurator { get; set; }

      
      /// <summary>
      /// Se é para mostrar a coluna de checkboxes de selecção
      /// </summary>
      public bool ShowCheckboxColumn { get; set; }

		/// <summary>
		/// Texto a apresentar para o botão de editar item
		/// </summary>
		public string EditText { get; set; }

		/// <summary>
		/// Texto a apresentar para o botão de adicionar item
		/// </summary>
		public string AddText { get; set; }

		/// <summary>
		/// Texto a apresentar para o botão de remover item
		/// </summary>
		public string DeleteText { get; set; }

		/// <summary>
		/// Texto a apresentar para a button de visualizar item
		/// </summary>
		public string ViewText { get; set; }

		/// <summary>
		/// Texto/Html adicional em toolbar para informações reativas!
		/// </summary>
		public string InformationText { get; set; }

		/// <summary>
		/// Nome do elemento da toolbar onde aparece o texto/Html adicional!
		/// </summary>
		public string InformationTextName { get; set; }

		/// <summary>
		/// Handler a chamar quando a selecção da grelha muda!
		/// </summary>
		public string SelectionChangedHandler { get; set; }

		/// <summary>
		/// Handler a chamar no clique de uma linha da grelha!
		/// </summary>
		public string RowClickHandler { get; set; }

		/// <summary>
		/// Se deve ser mostrado o sumário de validação!
		/// </summary>
		public bool RenderValidationSummary { get; set; }

		/// <summary>
		/// Se é para aparecer apenas em modo de leitura!
		/// </summary>
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// Se é para aparecer em modo de edição in-line!
		/// </summary>
		public bool IsInCellEditing { get; set; }

		/// <summary>
		/// Se é para mostrar os botões de Salvar e de cancelar na toolbar!
		/// </summary>
		public bool ShowSaveCancelButtons { get; set; }

		/// <summary>
		/// Se é para mostrar os butões de create na toolbar!
		/// </summary>
		public bool ShowCreateButton { get; set; }

		/// <summary>
		/// Se é para mostrar os butões de edit na toolbar!
		/// </summary>
		public bool ShowEditButton { get; set; }

		/// <summary>
		/// Se é para mostrar os butões de remove na toolbar!
		/// </summary>
		public bool ShowRemoveButton { get; set; }
		
		/// <summary>
		/// Se é para remover a coluna direita para ediçao e remoçao de itens!
		/// </summary>
		public bool ShowRemoveColumn { get; set; }


		/// <summary>
		/// As definições de cada operação: Editar, Criar e Remover
		/// </summary>
		public CRUDOperationsDescriptor CRUDOperationsDesc { get; set; }


		/// <summary>
		/// Botões extra a mostrar na toolbar para funções dentro da grelha ou fora
		/// </summary>
		public ButtonBuilder ExtraToolbarButtons { get; set; }

		/// <summary>
		/// Template de Toolbar, se for necessário fazer alguma customização na cabeçalho default da grelha!
		/// </summary>
		public string ToolBarTemplate { get; set; }

		/// <summary>
		/// Se é para fazer a ordenação no lado do cliente
		/// </summary>
		public bool OrderByJS { get; set; }

		/// <summary>
		/// Serializar estado de sorting, de paginação e de filtragem na grelha!
		/// </summary>
		public bool SaveState { get; set; }

		/// <summary>
		/// Definição de nome da propriedade do parent model que contem a lista de itens a que pertencem cada uma das linhas dentro da grelha
		/// </summary>
		public string ParentViewModelPropertyName { get; set; }

		/// <summary>
		/// Definição do nome da coluna usada na ordenação no lado do cliente
		/// </summary>
		public string OrderByJSColumnName { get; set; }

		/// <summary>
		/// Se tem ViewButton, no ojecto GridCRUDOperations se tiver o ViewUrl definido, isto fica automaticamente a true!
		/// Existem algumas tabelas que não tem ShowWindow, por o parentModel não ter um ModelIDName, de momento não vi onde o IsModelDataBase é usado, mas fica aqui esta nota!
		/// </summary>
		public bool ShowVisualizarItemButton { get; set; }
		
		/// <summary>
		/// When true, only one row at a time can be selected; the constructor defaults it to false.
		/// </summary>
		public bool SingleSelection { get; set; }


		/// <summary>
		/// Definição do filtro pré-definido a ser aplicado por defeito, quando a grelha é criada pela primeira vez é obtido por AJAX um conjunto de itens que satisfaçam apenas estas condições de filtragem
		/// </summary>
		public GridAjaxFilterItemBuilder FilterItens { get; set; }

		/// <summary>
		/// Se é para carregar todos os itens que estão na grelha para o servidor, os que não forem carregados, chamando o método UpdateAll no controller com os todos os itens dentro dele! Serve para quando a grelha esta com um seleccspace
		/// </summary>
		public bool SendAllGridItems { get; set; }

		/// <summary>
		/// Se é para carregar apenas os itens que estão selecionados na grelha para o servidor, os que não forem carregados, chamando o método UpdateSelectedItems no controller com os seleccionados dentro dele! Serve para quando a grelha esta com um seleccspace
		/// </summary>
		public bool SendSelectedGridItems { get; set; }

		/// <summary>
		/// Mostrar ou esconder o paginador da grelha com os numeros correspondentes
		/// </summary>
		public bool Pageable { get; set; }

		/// <summary>
		/// Action<GridRow<T>>
		/// Linhas dentro da grelha, que permitem customizações, mais concretamente podem ver o seu NO no DOM e processar outros elementos dentro dele!
		/// </summary>
		public Action<GridRow<T>> RowAction { get; set; }

		/// <summary>
		/// Aplica css de altura custom na lista
		/// </summary>
		public string HeightContent { get; set; }
		#endregion

      #region [ Pre-added Code ]
      /// <summary>
		/// Inicializador de varáveis internas
		/// </summary>
		public GridAjaxViewModel()
		{
			// Defaults that differ from the type's zero value matter most: PageSize 100,
			// SaveState, AutoBind, Pageable and every toolbar button start on, so a caller only
			// sets what it wants changed.
			this.IsReadOnly = false;
			this.ColumnsReordable = true;
			this.ColumnsResizable = true;
			this.AutoBind = true;
			this.Scrollable = true;
			this.CustomBinding = false;
			this.PageSize = 100;
			// Created empty here so views can add attributes without a null check; replacing it
			// with null puts that check back on every caller.
			this.GridHtmlAttributes = new Dictionary<string, object>();
			// Created here so a grid always has a descriptor to read; the comment on
			// ShowVisualizarItemButton says building the CRUD descriptor can turn that flag on.
			this.CRUDOperationsDesc = new CRUDOperationsDescriptor();
			this.IsInCellEditing = false;
			this.ShowSaveCancelButtons = true;
			this.OrderByJS = false;
			this.SaveState = true;
			// Empty strings rather than null, so views can concatenate or compare these names
			// without a null check.
			this.ParentViewModelPropertyName = "";
			this.OrderByJSColumnName = "";
			// Starts false and is expected to be switched on when a view URL is defined in the
			// CRUD operations, not set by hand.
			this.ShowVisualizarItemButton = false; //será alterado automaticamente pelo construtor do CRUD
			this.SingleSelection = false; 
			this.RenderValidationSummary = true;
			this.ShowCreateButton =true;
			this.ShowEditButton = true;
			this.ShowRemoveButton = true;
			this.ShowRemoveColumn = true;
			this.SendAllGridItems = false;
			this.SendSelectedGridItems = false;
			this.Pageable = true;
			this.ShowCheckboxColumn = true;
			this.Defered = false;
		   //Multi select
			this.StartAllSelected = false; //inicia com tudo seleccionado?
			this.SelectedPropertyToBind = false; //têm na grelha que recebem uma boleana para saber que esção seleccionadas
			this.BackOnSubmit = true;
         this.ValidationSummaryOnPopup = false;
         this.InformationText = "";
         // Name of the toolbar element that holds InformationText; client script that updates that
         // text must look for this same name.
         this.InformationTextName = "toolbar-infotxt";
		}

		/// <summary>
		/// Se a grelha lê os dados automaticamente ao ser criada
		/// </summary>
		public bool AutoBind { get; set; }

		/// <summary>
		/// Se as colunas da grelha podem ser reordenadas
		/// </summary>
		public bool ColumnsReordable { get; set; }

		/// <summary>
		/// Se as colunas da grelha podem ser redimensionadas
		/// </summary>
		public bool ColumnsResizable { get; set; }

		/// <summary>
		/// Se a grelha tem scroll
		/// </summary>
		public bool Scrollable { get; set; }

		/// <summary>
		/// Se a grelha usa binding custom
		/// </summary>
		public bool CustomBinding { get; set; }

		/// <summary>
		/// ClientRowTemplate custom
		/// </summary>
		public string ClientRowTemplate { get; set; } //devolve o nome/id do template
		
		/// <summary>
		/// ClientAltRowTemplate custom
		/// </summary>
		public string ClientAltRowTemplate { get; set; } //devolve o nome/id do template

		/// <summary>
		/// Detail Template for DataSource
		/// </summary>
		public string ClientDetailTemplateId { get; set; }

		/// <summary>
		/// ModelId for DataSource
		/// </summary>
		public string ModelId { get; set; }

		/// <summary>
		/// Model for DataSource
		/// </summary>
		public Action<DataSourceModelDescriptorFactory<T>> Model { get; set; }

		/// <summary>
		/// PageSize for DataSource
		/// </summary>
		public int PageSize { get; set; }

		/// <summary>
		/// ToClientTemplate for DataSource
		/// </summary>
		public bool ToClientTemplate { get; set; }

		/// <summary>
		/// GridHtmlAttributes for Components
		/// </summary>
		public IDictionary<string, object> GridHtmlAttributes { get; set; }

		/// <summary>
		/// Columns for the Grid
		/// </summary>
		public Action<GridColumnFactory<T>> Columns { get; set; }

		/// <summary>
		/// DataSource Events
		/// </summary>
		public Action<DataSourceEventBuilder> DataSourceEvents { get; set; }

		/// <summary>
		/// Configuração de sorting pré existente na query do DataSource!
		/// </summary>
		public Action<DataSourceSortDescriptorFactory<T>> DataSourceSort { get; set; }
		
		/// <summary>
		/// Configuração de filtragem pré existente na query do DataSource!
		/// </summary>
		public Action<DataSourceFilterDescriptorFactory<T>> DataSourceFilter { get; set; }

		/// <summary>
		/// Events for Grid
		/// </summary>
		public Action<GridEventBuilder> GridEvents { get; set; }

		/// <summary>
		/// Filter for Grid
		/// </summary>
		public Action<GridFilterableSettingsBuilder> GridFilter { get; set; }

		/// <summary>
		/// Sort for Grid
		/// </summary>
		public Action<GridSortSettingsBuilder<T>> GridSort { get; set; }

      //Multi select
		/// <summary>
		/// Se a grelha inicia com todos os itens seleccionados!
		/// </summary>
		public bool StartAllSelected { get; set; }
      
      /// <summary>
		/// Têm na grelha que recebem uma boleana para saber que esção seleccionadas
		/// </summary>
		public bool SelectedPropertyToBind { get; set; }

		/// <summary>
		/// Flag for export PDF button
		/// </summary>
		public bool ShowPDFExport { get; set; }

		/// <summary>
		/// Flag for export Excel button
		/// </summary>
		public bool ShowExcelExport { get; set; }

		/// <summary>
		/// Optional: string to specify an export file name
		/// </summary>
		public string ExportFileName { get; set; }

		/// <summary>
		/// Optional: string to send extra data to export Grid PDF and Excel endpoint
		/// </summary>
		public string ExtraDataToSend { get; set; }

		/// <summary>
		/// Client Events and for forms... Deverá passar por ser alterado para os tipos de forms e não individual para cada um
		/// </summary>
		public string OnSave { get; set; }

		/// <summary>
		/// Client Events and for forms... Deverá passar por ser alterado para os tipos de forms e não individual para cada um
		/// </summary>
		public string CreateButtonClickAction { get; set; }

		/// <summary>
		/// Client Events and for forms... Deverá passar por ser alterado para os tipos de forms e não individual para cada um
		/// </summary>
		public string EditButtonClickAction { get; set; }

		/// <summary>
		/// Client Events and for forms... Deverá passar por ser alterado para os tipos de forms e não individual para cada um
		/// </summary>
		public string DeleteButtonClickAction { get; set; }

		/// <summary>
		/// Define/Defines IEnumerable<> to databind on the Grid.
		/// If this attribute is null the datasource will only use RemoteDataSource with action update data.
		/// </summary>
		public IEnumerable<T> BindTo { get; set; }

		public string ExportController { get; set; }

		public string ExportPdfAction { get; set; }

		public bool IsUsingOData { get; set; }

		public string ODataProxyController { get; set; }

		public string ODataProxyAction { get; set; }

		/// <summary>Toolbar buttons that open a URL.</summary>
		public List<GridAjaxExtraButton> ExtraButtons { get; set; }

		/// <summary>Toolbar buttons that call a script function.</summary>
		public List<GridAjaxExtraEvent> ExtraEvents { get; set; }
      #endregion
      
      #region [ RGPD ] 
      /// <summary>
      /// Optional; stays null unless the caller supplies options, so views must treat null as no
      /// RGPD controls.
      /// </summary>
      public GridRGPDOptions RGPDOptions { get; set; }
      #endregion
      
      #region [ SearchGridOptions ] 
      /// <summary>
      /// Optional; stays null unless the caller supplies search items for the grid.
      /// </summary>
      public SearchGridOptions SearchGridOptions { get; set; }
      #endregion
	}

   /// <summary>
   /// RGPD settings for a grid: which view it belongs to and whether the company mode applies.
   /// </summary>
   public class GridRGPDOptions
   {
      /// <summary>
      /// ModoEmpresa is optional and defaults to false.
      /// </summary>
      public GridRGPDOptions(bool isQuabelor, string vista, bool modoEmpresa = false)
      {
	      IsQuabelor = isQuabelor;
	      Vista = vista;
	      ModoEmpresa = modoEmpresa;
      }
      /// <summary>
      /// Fixed id of the checkbox that shows all RGPD data; client script must use this same id.
      /// </summary>
      public string InputCheckboxID
      {
         get
         {
            return "showAllDadosRGPD";
         }
      }
      public bool IsQuabelor { get; set; }

      public bool ModoEmpresa { get; set; }
      public String Vista { get; set; } 
       
   }
	
	
	/// <summary>
	/// Search options for a grid: the list of choices and whether an extra option for all is shown.
	/// </summary>
	public class SearchGridOptions
	{
		/// <summary>
		/// ShowOpcaoTodos defaults to true; the list is stored as given, with no copy and no null
		/// check.
		/// </summary>
		public SearchGridOptions(List<SearchGridItem> searchGridItems, bool showOpcaoTodos = true)
		{
			SearchGridItems = searchGridItems;
			ShowOpcaoTodos = showOpcaoTodos;
		}
		public List<SearchGridItem> SearchGridItems  { get; set; }
		public bool ShowOpcaoTodos  { get; set; }
	}

	/// <summary>
	/// One search choice: Text is what is shown, Value is what is sent.
	/// </summary>
	public class SearchGridItem
	{
		public SearchGridItem(string text, string value)
		{
			Text = text;
			Value = value;
		}
		public string Text { get; set; }
		public string Value { get; set; }
	}

	/// <summary>
	/// Shows a toolbar button to the users that SecurityKey allows; "SemSeguranca" or no key shows it
	/// to all.
	/// </summary>
	public class GridToolbarShowCommand
	{
		public GridToolbarShowCommand(string securityKey = "SemSeguranca")
		{
			SecurityKey = securityKey;
		}

		public string SecurityKey { get; set; }

		public bool IsShown()
		{
			return string.IsNullOrEmpty(SecurityKey) || SecurityKey == "SemSeguranca" || CommonServices.CanExecuteMethod(SecurityKey);
		}
	}

	public class GridAjaxExtraButton
	{
		public GridAjaxExtraButton()
		{
			ShowCommand = new GridToolbarShowCommand();
		}
		public string Text { get; set; }
		public string CssClass { get; set; }
		public string Url { get; set; }
		public GridToolbarShowCommand ShowCommand { get; set; }
	}

	public class GridAjaxExtraEvent
	{
		public GridAjaxExtraEvent()
		{
			Url = "#";
			ShowCommand = new GridToolbarShowCommand();
			ConfirmOptions = new GridAjaxConfirmOptions();
		}
		public string Name { get; set; }
		public string Text { get; set; }
		public string CssClass { get; set; }
		/// <summary>Name of the script function called on click.</summary>
		public string ClickEvent { get; set; }
		public string Url { get; set; }
		public string PageTitle { get; set; }
		/// <summary>The button acts on the selected row.</summary>
		public bool HasItem { get; set; }
		public GridAjaxConfirmOptions ConfirmOptions { get; set; }
		public GridToolbarShowCommand ShowCommand { get; set; }
	}

	/// <summary>
	/// Asks the user before the click runs: ConfirmClickEvent is the function that asks, ConfirmMessage
	/// the question.
	/// </summary>
	public class GridAjaxConfirmOptions
	{
		public string ConfirmClickEvent { get; set; }
		public string ConfirmMessage { get; set; }
	}
}
