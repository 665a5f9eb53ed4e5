#pragma warning disable CS1591

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class ListaRefeitoriosVM.
    /// </summary>
    public class ListaRefeitoriosVM
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public long ID { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the ref estabelecimento.
        /// </summary>
        /// <value>The ref estabelecimento.</value>
        public long? refEstabelecimento { get; set; }
    }
}
