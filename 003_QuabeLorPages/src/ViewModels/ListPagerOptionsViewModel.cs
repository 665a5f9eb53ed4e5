using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using System;
using System.Collections.Generic;

namespace QuabeLor.Pages.ViewModels
{
   /// <summary>
   /// Model de listagem dinâmica, usada na interface WEB, que define a publlicação de informação
   /// numa lista com todas as opções possíveis para otimizar e reduzir o esforço na criação de novas
   /// interfaces a serem apresentadas aos utilizadores na web
   /// </summary>
    public class ListPagerOptionsViewModel
    {
       /// <summary>
       /// Selection is on by default; every other flag starts false and PageSize starts at 0.
       /// </summary>
       public ListPagerOptionsViewModel()
       {
          Selectable = true;
       }

       /// <summary>
        /// Nome/ID da lista para publicação da informação utilizada para comunicação entre a parte serverside e clientside
        /// </summary>
       public string ListId { get; set; }
       
        /// <summary>
        /// Nome/ID do Container da da Lista, útil quando é necessário esconder/mostrar um div, para mostrar informações extra
        /// sobre os itens na nova interface
        /// </summary>
       public string ContainerId { get; set; }

       /// <summary>
       /// Largura explicita que a lista terá
       /// </summary>
       public string Width { get; set; }

       /// <summary>
       /// Número máximo de itens a apresentar no datasource da listagem
       /// </summary>
       public int PageSize { get; set; }

       /// <summary>
       /// Nome do controller que será invocado para obter os itens a apresentar na lista
       /// </summary>
       public string ReadControllerName { get; set; }

       /// <summary>
       /// Nome do action que será invocado para obter os itens a apresentar na lista
       /// </summary>
       public string ReadActionName { get; set; }

       /// <summary>
       /// Handler que permite extrair através de uma função javascript os parâmetros da query desejada que será utilizada no ReadActionName
       /// </summary>
       public string ReadActionDataParametersHandler { get; set; }

       /// <summary>
       /// ID do modelo, apenas especificar o modelo quando a listagem irá receber algum 
       /// outro parâmetro do lado do cliente. Caso seja designado tornará possível definir 
       /// a forma como a informação está a ser lida pelo JS.
       /// </summary>
       public string ModelId { get; set; }

       /// <summary>
       /// Título a ser utilizado na apresentação da lista.
       /// </summary>
       public string Title { get; set; }
       
       /// <summary>
       /// Template para apresentação da informação a ser processada.
       /// </summary>
       public string ClientTemplateId { get; set; }

       /// <summary>
       /// Utilizado para obter e ordenar a informação da lista.
       /// </summary>
       public string SortField { get; set; }
       
       /// <summary>
       /// Utilizado para obter e ordenar a informação da lista.
       /// </summary>
       public string SortDir { get; set; }
       
       /// <summary>
       /// Utilizado para definir a existência de criação de botões extra na criação da lista.
       /// </summary>
       public bool DrawExtraButtons { get; set; }
       
       /// <summary>
       /// Parâmetro utilizado para mostrar ou não na lista informações sobre os resultados obtidos.
       /// </summary>
       public bool DrawInfo { get; set; }
       
       /// <summary>
       /// Serve para definir se a lista deve ser iniciada automaticamente.
       /// </summary>
       public bool AutoBind { get; set; }
       
       /// <summary>
       /// Serve para bloquear a interface até ser efetuado um novo pedido.
       /// </summary>
       public bool BlockWidgetDuringRequest { get; set; }
       
       /// <summary>
       /// Utilizado para possibilitar ou não a seleção de itens na listagem.
       /// </summary>
       public bool Selectable { get; set; }
       
       /// <summary>
       /// Define se serão apresentados os valores do template pelo lado do cliente.
       /// </summary>
       public bool ToClientTemplate { get; set; }
       
       /// <summary>
       /// Utilizado para apresentar informação específica de utilizadores.
       /// </summary>
       public bool ContasUtilizador { get; set; }
        
        /// <summary>
        /// Utilizado para definir informações nos parâmetros de definição dos elementos HTML da página.
        /// </summary>
        public IDictionary<String, Object> HtmlAttributes { get; set; }

        /// <summary>
        /// Utilizado para chamar um evento pelo lado do cliente na lista.
        /// </summary>
        public Action<ListViewEventBuilder> Events { get; set; }
    }
}
