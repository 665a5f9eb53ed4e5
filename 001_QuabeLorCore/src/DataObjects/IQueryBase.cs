/*
 * Defines two chainable query contracts over a result type T. Builder calls such as Where,
 * OrderBy, Top and Parameters return a query object, so they can be chained. Results then come
 * from AsEnumerable, ToList, Count or Page.
 */
using QuabeLor.Core.DataObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace QuabeLor.Core.DataObjects
{
    public interface IQueryBase<T>
    {
        bool IsFinal { get; }
        string KeyColumnName { get; }
        /// <summary>
        /// Top takes either an int or a string, and IQuery mirrors both overloads.
        /// </summary>
        IQueryBase<T> Top(string t);
        IQueryBase<T> Top(int t);
        IQueryBase<T> Where(string s);
        IQueryBase<T> OrderBy(string s);
        GenericObjectContext DB { get; }
        List<KeyValuePair<OrderByTypes, string>> orderBys { get; }
        IQueryBase<T> Parameters(object par);
        IQueryBase<T> Parameters<J>(string key, J value);
        IQueryBase<T> Parameters(string key, object value, Type type);
        IEnumerable<T> AsEnumerable();
        IQueryBase<T> ColumnFilter(string column);
        void CopyOrderBys(List<KeyValuePair<OrderByTypes, string>> ob);
        IQueryBase<T> GroupBy(string name);
        IQueryBase<T> OrderByDescending(string name);
        Page<T> Page(int size, int page);
        void RecreateParameters();
        int Count();
        /// <summary>
        /// Three defaulted flags shape the returned query text; only force defaults to false.
        /// </summary>
        string GetQuery(bool handleOrderBys = true, bool force = false, bool preQuery = true);
        List<DbParameter> ParameterList { get; }
        List<TempTableResult> GetPreQuery();
    }
    /// <summary>
    /// T needs a parameterless constructor, and builders return ImpT, so chained calls keep
    /// whatever type the implementer supplies.
    /// </summary>
    public interface IQuery<T, ImpT> where T : class, new()
    {
        IEnumerable<T> AsEnumerable();
        ImpT ColumnFilter<J>(string columnName, J value);
        ImpT Columns(params string[] columns);
        T FirstOrDefault();
        ImpT GroupBy(params string[] orders);
        ImpT In<J>(string columnName, IEnumerable<J> values);
        string KeyColumnName { get; set; }
        ImpT OrderBy(params string[] orders);
        ImpT OrderByDescending(params string[] orders);
        Page<T> Page(int rowsPerPage, int page);
        ImpT Parameters(object pars);
        ImpT Parameters<J>(string name, J value);

        ImpT Parameters(string name, object value, Type type);

        ReflectionCacheType<T> ReflectionInfo { get; }

        List<T> ToList();

        /// <summary>
        /// Lets results come back as another type J, which also needs a parameterless constructor.
        /// </summary>
        List<J> ToList<J>() where J : class, new();

        ImpT Top(int val);

        ImpT Top(string val);

        ImpT Where(string condition);
    }
}
