using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using QuabeLor.Core.Extensions;
using QuabeLor.Core.Plugins;
using SIGE.Pages.Classes;

namespace QuabeLor.Pages.Menus
{
    /// <summary>
    /// Gerenciamento de menus necessário para a execução da transação
    /// </summary>
    public class CMenu
    {
        /// <summary>
        /// Extensões para menus
        /// </summary>
        [ImportMany(typeof(IMenuExtension))]
        private List<System.Lazy<IMenuExtension>> Extensions;
        /// <summary>
        /// Nome do menu
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Lista com os itens de menu disponíveis para o menu
        /// </summary>
        public List<MenuItemData> Items { get; private set; }

        /// <summary>
        /// Construtor padrão da classe CMenu
        /// </summary>
        public CMenu() : this(null)
        {
        }

        /// <summary>
        /// Construtor com o nome do menu, a que se aplicam as extensões desse nome
        /// </summary>
        public CMenu(string name)
        {
            Name = name;
            // Items must exist before any extension runs, because Extend adds entries to it.
            Items = new List<MenuItemData>();
            // Compose fills Extensions through the ImportMany attribute, so it has to run before
            // Extensions is read.
            PluginEngine.Compose(this);
            // Extensions are matched against the name given to the constructor. ToList takes the
            // matching extensions before any Extend call is made, and reading Value creates each
            // matched extension.
            Extensions.Where(p => p.Value.MenuName.EqualsIgnoreCase(Name)).ToList().ForEach(p => p.Value.Extend(this));
        }

        /// <summary>
        /// Adiciona um item de menu somente com a <i>propriedade</i> «<i>IsMenuItem</i>» setada como verdadeira
        /// </summary>
        /// <returns>Uma referência do item de menu recém inserido</returns>
        public MenuItemData AddItem()
        {
            // The item is always added, even with no text. Callers set its properties on the
            // returned reference.
            MenuItemData newItem = new MenuItemData().AddItem(isMenuIten: true);
            Items.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Adiciona um item de menu definindo todas as suas propriedades
        /// </summary>
        /// <param name="text">Texto exibido</param>
        /// <param name="iconClass">Classe CSS do ícone do item de menu</param>
        /// <param name="action">Action MVC</param>
        /// <param name="controller">Controller MVC</param>
        /// <param name="securityKey">Chave de segurança (baseada na nomenclatura do BD)</param>
        /// <param name="ajaxRequest">Flag indicando se o item fará uma requsição assíncrona para o servidor</param>
        /// <param name="updateTargetId">Id do objeto HTML que será atualizado</param>
        /// <param name="onSuccess">Ação que será executada caso a requisição obtenha sucesso</param>
        /// <param name="jitrouter">Just in time router</param>
        /// <param name="routeValues">Valores da rota</param>
        /// <param name="htmlAtributesDictionary">Dicionárioc om attribs html (tag [li])</param>
        /// <param name="linkHtmlAtributesDictionary">Dicionárioc om attribs html (tag [a href])</param>
        /// <returns>Uma referência do item de menu recém inserido</returns>
        public MenuItemData AddItem(string text, string iconClass, string action, string controller, string securityKey, bool ajaxRequest = true, string updateTargetId = "", string onSuccess = "", bool jitrouter = false, object routeValues = null, Dictionary<string, object> htmlAtributesDictionary = null, Dictionary<string, object> linkHtmlAtributesDictionary = null)
        {
            MenuItemData newItem = new MenuItemData().AddItem(text, iconClass, action, controller, securityKey, ajaxRequest, updateTargetId, onSuccess, jitrouter, routeValues, htmlAtributesDictionary, linkHtmlAtributesDictionary);
            // If the returned item has a null Text, it is still returned to the caller but is not
            // listed in Items.
            if (newItem.Text != null)
                Items.Add(newItem);
            return newItem;
        }
        /// <summary>
        /// Retorna TODOS os itens de menu existentes (inclusive os filhos)
        /// </summary>
        /// <returns>Uma lista com todos os itens de menu</returns>
        public List<MenuItemData> GetAllItemsRecursive()
        {
            // The result is a flattened copy in depth-first order, with each item before its
            // children. For example, A with children B and C, followed by D, gives A, B, C, D.
            List<MenuItemData> allItems = GetItems(Items);
            return allItems;
        }

        /// <summary>
        /// Retorna os itens de uma determinada lista de itens (inclusive os filhos)
        /// </summary>
        /// <param name="items">Lista de itens de menu</param>
        /// <returns>Uma determinada lista de itens (inclusive os filhos)</returns>
        private List<MenuItemData> GetItems(List<MenuItemData> items) 
        {
            List<MenuItemData> retorno = new List<MenuItemData>();
            foreach (var subItem in items)
            {
                retorno.Add(subItem);
                // A null or empty ChildItems ends the descent at that item.
                if (subItem.ChildItems != null && subItem.ChildItems.Any())
                {
                    // Nested levels are appended directly after their parent. Recursion goes as
                    // deep as the menu nesting.
                    retorno.AddRange(GetItems(subItem.ChildItems.ToList()));
                }
            }
            return retorno;
        }
    }
}
