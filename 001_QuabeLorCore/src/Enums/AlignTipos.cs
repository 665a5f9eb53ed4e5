/*
 * Left, Center and Right take 0 to 2; the uppercase names alias them.
 */
namespace QuabeLor.Core.Enums
{
    public enum AlignTipos
    {
        Left,
        Center,
        Right,

        ESQUERDA = Left,
        CENTRADO = Center,
        DIREITA = Right
    }
}
