/*
 * Lists the kinds of input field a data-entry form can show, including text, number, date, choice,
 * file and HTML variants.
 */
namespace Core.Fields
{
    /// <summary>
    /// Members take implicit values by position, from Id as 0 up to GUID as 34, so
    /// reordering them changes those numbers.
    /// </summary>
    public enum DataFieldType
    {
        Id,
        Hidden,
        Textbox,
        TextboxMuli,
        TextboxInt,
        TextboxDezi1,
        TextboxDezi2,
        TextboxDezi3,
        YesNo,
        Anrede,
        Combobox,
        ComboboxMulti,
        DateTimePicker,
        TextboxFile,
        TextboxMuliBig,
        TextboxMuliSmall,
        TextboxMuliUltra,
        TextboxPercent,
        TextboxMask,
        TextboxHtml,
        TextboxHtmlBig,
        TextboxHtmlSmall,
        TextboxReadOnly,
        Checkbox,
        TextboxFileJpg,
        TextboxFileExe,
        Sprache,
        TextboxDezi4,
        TextboxDezi5,
        TextboxDezi6,
        CheckboxNoSpace,
        Schriften,
        TextboxAutoComplete,
        TextboxFilePdf,
        GUID
    }
}
