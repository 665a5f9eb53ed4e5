namespace QuabeLor.Core.Enums
{
    //Implementado para substituir os valores 0 = Ok ; 1 = Eliminado
    public enum Deleteds
    {
        //Valores 0 = Ok ; 1 = Eliminado
        Ok = 0,
        /// <summary>
        /// Replaces the raw 0 and 1 flags, so the numeric values must stay as they are.
        /// </summary>
        Deleted = 1,
    }
}
