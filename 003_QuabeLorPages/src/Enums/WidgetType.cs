namespace QuabeLor.Pages.Enums
{
    /// <summary>
    /// Tipos de widget dos filtros das grelhas ajax. Os nomes em maiúsculas e os nomes «Dependent» são
    /// sinónimos dos primeiros.
    /// </summary>
    public enum WidgetType
    {
        CheckBox,
        RadioButton,
        ComboBox,
        DropDownList,
        /// <summary>ComboBox dependente de outro filtro.</summary>
        CascadeDropDownList,
        /// <summary>DropDownList dependente de outro filtro.</summary>
        CascadeDropDown,
        DatePicker,
        DateTimePicker,
        SearchBoxInFilterBar,

        CHECK = CheckBox,
        RADIO = RadioButton,
        COMBO = ComboBox,
        DROPDOWNLIST = DropDownList,
        DropDown = DropDownList,
        COMBOCASCADE = CascadeDropDownList,
        ComboBoxDependent = CascadeDropDownList,
        DROPDOWNLISTCASCADE = CascadeDropDown,
        DropDownDependent = CascadeDropDown,
        DATEPICKER = DatePicker,
        DATETIMEPICKER = DateTimePicker,
        TEXTBOX = SearchBoxInFilterBar
    }
}
