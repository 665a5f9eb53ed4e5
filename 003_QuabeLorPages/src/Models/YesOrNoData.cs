/*
 * Pairs a name with a boolean value.
 */
namespace QuabeLor.Pages.Models
{
    public class YesOrNoData
    {
        public bool Value { get; set; }

        public string Name { get; set; }
    }
}
