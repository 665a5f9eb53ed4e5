using QuabeLor.Core.Extensions;
using QuabeLor.Core.Enums;
using MioResources;


namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class BlockContainerViewModel.
    /// </summary>
    public class BlockContainerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockContainerViewModel"/> class.
        /// </summary>
        public BlockContainerViewModel()
        {
            // These defaults make a bare block render with a header, a placeholder title and
            // placeholder content, full height and closable, with the right menu hidden. A caller
            // that sets ShowRightMenu gets it starting open unless RightMenuStartOpen is cleared.
            // HtmlAttributes starts as an empty object rather than null, so it can be passed on
            // without a null check.
            HtmlAttributes = new object();
            ShowHeader = true;
            Title = "Sem Titulo";
            IconeImageUrl = "";
            IconeClass = "";
            HeaderCutomContent = "";
            ShowRightMenu = false;
            RightMenuAlwaysVisible = false;
            RightMenuStartOpen = true;
            RightMenuContent = "Menu Direito sem conteúdo";
            Content = "Sem conteúdo";
            Height100 = true;
            Closable = true;
           
        }
        /// <summary>
        /// Gets or sets the HTML attributes.
        /// </summary>
        /// <value>The HTML attributes.</value>
        public object HtmlAttributes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value><c>true</c> if [show header]; otherwise, <c>false</c>.</value>
        public bool ShowHeader { get; set; }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the icone image URL.
        /// </summary>
        /// <value>The icone image URL.</value>
        public string IconeImageUrl { get; set; }
        /// <summary>
        /// Gets or sets the icone class.
        /// </summary>
        /// <value>The icone class.</value>
        public string IconeClass { get; set; }

        /// <summary>
        /// Gets or sets the header cutom content.
        /// </summary>
        /// <value>The header cutom content.</value>
        public string HeaderCutomContent { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show right menu].
        /// </summary>
        /// <value><c>true</c> if [show right menu]; otherwise, <c>false</c>.</value>
        public bool ShowRightMenu { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [right menu always visible].
        /// </summary>
        /// <value><c>true</c> if [right menu always visible]; otherwise, <c>false</c>.</value>
        public bool RightMenuAlwaysVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [right menu start open].
        /// </summary>
        /// <value><c>true</c> if [right menu start open]; otherwise, <c>false</c>.</value>
        public bool RightMenuStartOpen { get; set; }
        /// <summary>
        /// Gets or sets the content of the right menu.
        /// </summary>
        /// <value>The content of the right menu.</value>
        public string RightMenuContent { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [height100].
        /// </summary>
        /// <value><c>true</c> if [height100]; otherwise, <c>false</c>.</value>
        public bool Height100 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BlockContainerViewModel"/> is closable.
        /// </summary>
        /// <value><c>true</c> if closable; otherwise, <c>false</c>.</value>
        public bool Closable { get; set; }

        /// <summary>
        /// Gets or sets the user manual.
        /// </summary>
        /// <value>The user manual.</value>
        public ManuaisAjudaEnum? UserManual { get; set; }
    }
}
