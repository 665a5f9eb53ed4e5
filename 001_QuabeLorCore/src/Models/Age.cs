/*
 * Holds an age as separate counts of years, months and days.
 */
using System.Web;

namespace QuabeLor.Core.Models
{
    public class Age
    {
        public int Years { get; set; }
        public int Months { get; set; }
        public int Days { get; set; }

    }
}
