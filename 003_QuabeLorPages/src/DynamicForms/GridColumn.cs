/*
 * Plain settings for one grid column: title, bound property and its Type, relative FillWeight,
 * template and format strings, visibility, main-search inclusion and a security key.
 */
using System;

namespace QuabeLor.Pages.DynamicForms
{
    public class GridColumn
    {
        public string Title { get; set; }
        public Type Type { get; set; }
        public String PropertyName { get; set; }
        public Int32 FillWeight { get; set; }
        public String Template { get; set; }
        public Boolean IncludeInMainSearch { get; set; }
        public Boolean Visible { get; set; }
        public String SecurityKey { get; set; }
        public String FormatString { get; set; }
    }
}
