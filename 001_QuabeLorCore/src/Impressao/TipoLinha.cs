/*
 * Four line layouts, implicitly numbered 0 to 3 in declaration order.
 */
namespace QuabeLor.Core.Impressao
{
  public enum TipoLinha
  {
    FullWidth,
    Columns,
    Header,
    LineFullWidth
  }
}
