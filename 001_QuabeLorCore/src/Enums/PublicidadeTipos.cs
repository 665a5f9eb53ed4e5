/*
 * Imagem is the only member and also the default value 0.
 */
namespace QuabeLor.Core.Enums
{
    public enum PublicidadeTipos
    {
        Imagem = 0
    }
}
