/*
 * Describes one form field: its name, label, help and error text, control type, required flag,
 * default value, list display, column, and lookup data with its display and value settings.
 */
#region


#endregion

namespace Core.Fields
{
  public class DataField : IDataField
  {
    public string       Fieldname
    {
        get;
        set;
    } = "Fieldname";

    public string       Fieldtext
    {
        get;
        set;
    } = "Title";

    public string       Fieldhelp
    {
        get;
        set;
    } = "";

    public string       Fielderror
    {
        get;
        set;
    } = "";

    public bool   ShowInList
    {
        get;
        set;
    } = true;

    public DataFieldType FieldType
    {
        get;
        set;
    } = DataFieldType.Textbox;

    public bool FieldRequired
    {
        get;
        set;
    } = true;

    public object DefaultValue
    {
        get;
        set;
    } = "";

    public object Data
    {
        get;
        set;
    }

    /// <summary>
    /// The defaults "FK_OID" and "OID" hold only for fields built directly, because AddFieldList
    /// always overwrites both and uses "" unless values are given.
    /// </summary>
    public string DataDisplay
    {
        get;
        set;
    } = "FK_OID";

    public string DataValue
    {
        get;
        set;
    } = "OID";

    public int  ColumnIndex
    {
        get;
        set;
    } = 1;
  }
}
