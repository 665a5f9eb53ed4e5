/*
 * Holds one page of items plus Total. The tuple constructor takes Total from the first tuple's
 * second item and keeps every first item. Null or empty input leaves Total at 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace QuabeLor.Core.DataObjects
{
    public class Page<T> : List<T>
    {

        public int Total { get; set; }

        public Page(IEnumerable<Tuple<T, int>> l) : base(new List<T>())
        {
            if (l != null && l.Any())
            {
                this.Total = l.First().Item2;
                this.AddRange(l.Select(x => x.Item1));
            }
        }

        public Page(IEnumerable<T> l) : base(l)
        {

        }
    }
}
