/*
 * Describes one form field: its name, label, help and error text, whether it is required or shown
 * in lists, its input kind, its default and current value, and its column position.
 */
namespace Core.Fields
{
    public interface IDataField
    {
        string Fieldname { get; set; }
        string Fieldtext { get; set; }
        string Fieldhelp { get; set; }
        string Fielderror { get; set; }
        bool ShowInList { get; set; }
        bool FieldRequired { get; set; }
        DataFieldType FieldType { get; set; }
        object DefaultValue { get; set; }
        object Data { get; set; }
        string DataDisplay { get; set; }
        string DataValue { get; set; }
        int ColumnIndex { get; set; }
    }
}
