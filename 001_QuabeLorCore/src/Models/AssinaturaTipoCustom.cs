/*
 * Carries an integer Chave and the strings Assinatura, MudarPara and Nome. The four-argument
 * constructor sets all of them at once; the empty one leaves them at their defaults for later
 * assignment.
 */
namespace QuabeLor.Core.Models
{
    public class AssinaturaTipoCustom
    {
        public int Chave { get; set; }
        public string Assinatura { get; set; }
        public string MudarPara { get; set; }
        public string Nome { get; set; }

        public AssinaturaTipoCustom()
        {

        }

        public AssinaturaTipoCustom(int chave, string assinatura, string mudarPara, string nome)
        {
            this.Chave = chave;
            this.Assinatura = assinatura;
            this.MudarPara = mudarPara;
            this.Nome = nome;
        }
    }
}
