using QuabeLor.Core;
using MioResources;

namespace QuabeLor.Pages.ViewModels
{
#pragma warning disable CS0436

    /// <summary>
    /// Class Button.
    /// </summary>
    public class Button
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url { get; set; }
        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [image on top].
        /// </summary>
        /// <value><c>true</c> if [image on top]; otherwise, <c>false</c>.</value>
        public bool ImageOnTop { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the content of the extra.
        /// </summary>
        /// <value>The content of the extra.</value>
        public string ExtraContent { get; set; }
        /// <summary>
        /// Gets or sets the click handler.
        /// </summary>
        /// <value>The click handler.</value>
        public string ClickHandler { get; set; }  //se usar manda nome da funcao
        /// <summary>
        /// Gets or sets a value indicating whether [item command].
        /// </summary>
        /// <value><c>true</c> if [item command]; otherwise, <c>false</c>.</value>
        public bool ItemCommand { get; set; }  //sempre que o item é uma barra de botoes tem de mandar este campo como true
        /// <summary>
        /// Gets or sets a value indicating whether [item command confirm before].
        /// </summary>
        /// <value><c>true</c> if [item command confirm before]; otherwise, <c>false</c>.</value>
        public bool ItemCommandConfirmBefore { get; set; }  //se este atributo estiver a true vai apresentar uma janelinha a pedir confirmaçao antes de dar o action em dialog do item
        /// <summary>
        /// Gets or sets the item command confirm message.
        /// </summary>
        /// <value>The item command confirm message.</value>
        public string ItemCommandConfirmMessage { get; set; }  //mensagem do item command confirm
        /// <summary>
        /// Gets or sets the extra class.
        /// </summary>
        /// <value>The extra class.</value>
        public string ExtraClass { get; set; }  //classe adicional dada ao botao / item

        /// <summary>
        /// Gets or sets the security keys array.
        /// </summary>
        /// <value>The security keys array.</value>
        public string[] SecurityKeysArray { get; set; }  

      

    }

#pragma warning restore CS0436
}
