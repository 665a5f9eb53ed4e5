/*
 * Each member's Description attribute holds its lowercase type name; for example, Number carries
 * "number".
 */
using System.ComponentModel;

namespace QuabeLor.Pages.ViewModels
{
    public enum  FieldType {
        [Description("string")] String,
        [Description("number")] Number,
        [Description("boolean")] Boolean,
        [Description("date")] Date,
        [Description("object")] Object
    }
}
