using System.Web;

namespace QuabeLor.Core.Net
{
    /// <summary>
    /// Holds only a name and a type; Send takes Attachment objects instead.
    /// </summary>
    public class Anexo
    {        
        public string Nome { get; set; }
        
        public string Tipo { get; set; }       

        public Anexo()
        {
          
        }
    }
}
