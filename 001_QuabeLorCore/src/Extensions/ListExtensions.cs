using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuabeLor.Core.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// evita lock externo e coloca o lock da lista
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="method"></param>
        public static void Locked<T>(this T list, Action<T> method) where T : ICollection
        {
            // Locks on SyncRoot so that other code locking the same collection is serialized with
            // this call.
            lock (list.SyncRoot)
            {
                method(list);
            }

        }

        // The selector is passed the correlated item from the second list if there is one,
        // otherwise it is passed the default value for the type of the second list. In our
        // case that means we'll get null when there is no matching entry in the second list.
        // So:
        // SELECT left.Id, left.ResurrectionYear, right.Title
        // FROM left
        // LEFT OUTER JOIN right
        // ON left.Id = right.Id
        public static IEnumerable<TResult> LeftOuterJoin<TLeft, TRight, TKey, TResult>
        (
            this IEnumerable<TLeft> left,
            IEnumerable<TRight> right,
            Func<TLeft, TKey> leftKey,
            Func<TRight, TKey> rightKey,
            Func<TLeft, TRight, TResult> result
        )
        {
            // Left items with no match appear once with default(TRight); items with several
            // matches appear once per match.
            return left
                .GroupJoin(right, leftKey, rightKey, (l, r) => new { l, r })
                .SelectMany(o => o.r.DefaultIfEmpty(), (l, r) => new { l.l, r })
                .Select(o => result(o.l, o.r));
        }


        /// <summary>
        /// Ordena de forma condicional.
        /// Funciona com IEnumerable<> ORDER BY Id ASC, Nome, Funcao
        /// </summary>
        /// <typeparam name="TSource">Tipo da coleção.</typeparam>
        /// <param name="enumerable">Coleção.</param>
        /// <param name="condition">Condição que valida se a ordenação deve ser aplicada.</param>
        /// <param name="keySelector1">Método para extração da chave da ordenação primária.</param>
        /// <param name="keySelectors">Métodos para extração das chaves das ordenações secundárias.</param>
        /// <returns>Coleção ordenada.</returns>
        public static IEnumerable<TSource> OrderByIf<TSource>(
            this IEnumerable<TSource> enumerable,
            bool condition,
            Func<TSource, IComparable> keySelector1,
            params Func<TSource, IComparable>[] keySelectors)
        {
            // The condition is checked first, so a null collection is returned as is when no
            // sorting is asked for.
            if (!condition)
            {
                return enumerable;
            }

            if (enumerable == null)
            {
                return null;
            }

            // Inverte a ordem de aplicação das chaves de ordenação secundárias
            // Para ordenar os elementos pelas chaves, na ordem desejada
            IEnumerable<TSource> ordenado = enumerable;
            if (keySelectors != null)
            {
                // OrderBy is stable, so sorting by the last key first and the primary key last
                // gives the order primary, then secondary.
                for (int i = keySelectors.Length - 1; i >= 0; i--)
                {
                    ordenado = ordenado.OrderBy(keySelectors[i]);
                }
            }

            // Ordena pelas chaves de ordenação primária
            return ordenado.OrderBy(keySelector1);
        }

        public static bool Any(this IEnumerable source)
        {
            if (source == null)
                return false;

            // Only one element is read; the enumerator is not disposed.
            var enumarator = source.GetEnumerator();
            if (enumarator.MoveNext())
                return true;

            return false;
        }


    }
}
