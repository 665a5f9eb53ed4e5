using SIGE.Business.Enums;

namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Definição de estrutura e controladores que vai servir para construir um imageEditor no lado do cliente!
    /// Escolher entre escolher uma imagem que ja existe na base de dados, ou importar uma nova e guardala para usar como quisermos de imediato, recortando a mesma.
    /// </summary>
	public class ImageEditionViewModel
	{
		/// <summary>
		/// Image editor settings: IsNewImage decides whether the NewImageEdition or the
		/// ExistingImageEdition part is used.
		/// </summary>
		public string Title { get; set; }
		public bool IsNewImage { get; set; }
		public ImagemTipos Tipo { get; set; }
		public long ModelId { get; set; } //tipo de model a ser editada, necessário para poder renderizar no ecra uma imagem existente, ou re-obte-la no caso de ser uma nova)
		public NewImageEditionViewModel NewImageEdition { get; set; }
		public ExistingImageEditionViewModel ExistingImageEdition { get; set; }
	}

    /// <summary>
    /// Crop rectangle of a newly uploaded image, held as corner coordinates.
    /// </summary>
    public class NewImageEditionViewModel
    {
		public string Nome { get; set; }
		public NewImageEditionViewModel()
		{
			// Default crop ratio is square.
			AspectRatio = "1:1";
		}

		public string ImageSrcUrl { get; set; }
		public int X1 { get; set; }
		public int X2 { get; set; }
		public ImagemTipos Tipo { get; set; }
		/// <summary>
		/// Derived from the corners, e.g. X1 = 10 and X2 = 110 gives 100; it goes negative if X2
		/// &lt; X1.
		/// </summary>
		public int Width
		{
			get
			{
				return X2 - X1;
			}
		}
		public int Y1 { get; set; }
		public int Y2 { get; set; }
		/// <summary>
		/// Same rule as Width, e.g. Y1 = 20 and Y2 = 70 gives 50.
		/// </summary>
		public int Height
		{
			get
			{
				return Y2 - Y1;
			}
		}
		public string AspectRatio { get; set; }
		
		/// <summary>
		/// Numeric form of the ratio; it is not computed from AspectRatio here, so the two must be
		/// kept in step by the caller.
		/// </summary>
		public float AspectRatioValue { get; set; }
    }
	
	
    public class ExistingImageEditionViewModel
    {
		public long SelectedImagemID { get; set; }
    }
}
