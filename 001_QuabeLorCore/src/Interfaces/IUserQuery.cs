/*
 * Three contracts for user-defined queries: the query itself, its columns and its table joins.
 * Each repeats IEntity's ID, ChangedProperties, IsValidated, IsValid, RefList and Ref members
 * without inheriting IEntity, so none can be passed where an IEntity is expected. IUserQuery adds
 * filter, grouping, ordering and view text, GetMainQuery and a Save returning a plain Result.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.UserQueries;
using System.Collections.Generic;

namespace QuabeLor.Core.Interfaces
{
  public interface IUserQuery
  {
    long ID { get; set; }
    string LogicKey { get; set; }
    string Filter { get; set; }
    string FilterSQL { get; set; }
    string GroupBy { get; set; }
    string Name { get; set; }
    string QueryGroup { get; set; }
    string OrderBy { get; set; }
    string UserView { get; set; }
    bool IsValidated { get; }
    System.Collections.Generic.HashSet<string> ChangedProperties { get; }

    Result IsValid();

    string GetMainQuery();

    Result Save();

    ReferenceList<J> RefList<J>(string propertyName) where J : class, new();

    /// <summary>
    /// Ref needs J to implement IEntity and have a parameterless constructor; RefList only needs a
    /// class with one.
    /// </summary>
    Reference<J> Ref<J>(string propertyName) where J : class, IEntity, new();
  }

  /// <summary>
  /// Names one column of a view through UserView and ColumnName.
  /// </summary>
  public interface IUserQueryColumn
  {
    long ID { get; set; }
    string LogicKey { get; set; }
    string UserView { get; set; }
    string ColumnName { get; set; }
    bool IsValidated { get; }
    System.Collections.Generic.HashSet<string> ChangedProperties { get; }

    Result IsValid();

    ReferenceList<J> RefList<J>(string propertyName) where J : class, new();

    Reference<J> Ref<J>(string propertyName) where J : class, IEntity, new();
  }

  /// <summary>
  /// Pairs a LeftView with a RightView; GetRelation returns a ViewRelation for them.
  /// </summary>
  public interface IUserQueryTable
  {
    long ID { get; set; }
    string LogicKey { get; set; }
    string LeftView { get; set; }
    string RightView { get; set; }
    bool IsValidated { get; }
    System.Collections.Generic.HashSet<string> ChangedProperties { get; }

    Result IsValid();
    ViewRelation GetRelation();

    ReferenceList<J> RefList<J>(string propertyName) where J : class, new();

    Reference<J> Ref<J>(string propertyName) where J : class, IEntity, new();
  }
}
