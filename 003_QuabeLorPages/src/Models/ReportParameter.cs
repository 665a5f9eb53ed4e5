/*
 * Holds one report parameter as a name, an optional value and a visibility flag.
 */
namespace QuabeLor.Pages.Models
{
    public class ReportParameter
    {
        public ReportParameter(){}

        /// <summary>
        /// Chains to the three-argument constructor with a null value.
        /// </summary>
        public ReportParameter(string name, bool visible) : this(name, null, visible)
        {
        }

        public ReportParameter(string name, object value, bool visible)
        {
            Name = name;
            Value = value;
            Visible = visible;
        }

        public string Name { get; set; }

        public object Value { get; set; }

        public bool Visible { get; set; }
    }
}
