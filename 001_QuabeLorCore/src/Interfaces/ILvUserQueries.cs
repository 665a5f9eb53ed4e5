/*
 * Saved query record: key, filter and its SQL form, grouping, ordering and name; Save returns a
 * long result.
 */
using QuabeLor.Core.Types;

namespace QuabeLor.Core.Interfaces
{
  public interface ILvUserQueries
  {
    long ID { set; get; }
    string LogicKey { set; get; }
    string Filter { set; get; }
    string FilterSQL { set; get; }
    string GroupBy { set; get; }
    string OrderBy { set; get; }
    string Name { set; get; }
    Result<long> Save();
  }
}
