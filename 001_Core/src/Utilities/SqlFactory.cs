/*
 * Writes a text SQL script that deletes and re-inserts the current user's rows for a fixed list of
 * entity tables, and runs such a script back in. It also batches ad hoc SQL and creates databases
 * on the local LocalDB instance. Export rewrites the file with all DELETE lines first, then
 * appends grouped INSERT statements built by reflection over each entity's scalar properties. Each
 * UserView value is written as the placeholder {UserView}, which Import replaces with
 * UnitOfWork.UserView after checking that the first ten lines are generated DELETEs. The static
 * fields _file and _sql carry state between calls and are shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using DataAccess.DAL;

namespace Core.Utilities
{
  //https://stackoverflow.com/questions/8287753/sql-server-not-installed-db
  public static class SqlFactory
  {
    /// <summary>
    /// Target script path, set by Export and GetDeleteTabels and used by the append helpers.
    /// </summary>
    static string _file = "";
    /// <summary>
    /// Maximum number of rows in one INSERT statement before a new one starts.
    /// </summary>
    static int _maxinserts = 100;


    private static readonly IUnitOfWork _unitOfWork = new UnitOfWork();

    public static void Export(string file)
    {
      _file = file;
      var sets = _unitOfWork.GetDbSetList();
      // Aborts before the file is touched unless the context reports exactly 25 sets.
      if (sets.Count != 25) { throw new Exception("Entwickler-Fehler es fehlt eine Tabelle!"); }

      // Must run first: it deletes any existing file, so the inserts below append after the DELETE
      // lines.
      GetDeleteTabels(file);
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Document>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Counter>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.SettingMenu>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Setting>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Kontakt>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Mwst>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Einheit>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Waehrung>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Artikel>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.OffertenStatus>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.RechnungStatus>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.LieferStatus>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.LieferArt>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.ZahlungsArt>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Offerte>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.OffertArtikel>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Rechnung>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.RechnungArtikel>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.Buchung>().GetAllReadOnly());
      getAllInsertLines(_unitOfWork.Repository<DataAccess.Models.AboRechnung>().GetAllReadOnly());

    }

    /// <summary>
    /// Starts the script fresh and writes 20 DELETE lines. These satisfy the ten-line check in
    /// Import.
    /// </summary>
    public static void GetDeleteTabels(string file)
    {
      _file = file;
      if (File.Exists(_file)) { File.Delete(_file); }

      getDeleteLine<DataAccess.Models.Buchung>();
      getDeleteLine<DataAccess.Models.Document>();
      getDeleteLine<DataAccess.Models.Counter>();
      getDeleteLine<DataAccess.Models.Setting>();
      getDeleteLine<DataAccess.Models.SettingMenu>();
      getDeleteLine<DataAccess.Models.AboRechnung>();
      getDeleteLine<DataAccess.Models.OffertArtikel>();
      getDeleteLine<DataAccess.Models.Offerte>();
      getDeleteLine<DataAccess.Models.RechnungArtikel>();
      getDeleteLine<DataAccess.Models.Rechnung>();
      getDeleteLine<DataAccess.Models.OffertenStatus>();
      getDeleteLine<DataAccess.Models.RechnungStatus>();
      getDeleteLine<DataAccess.Models.LieferStatus>();
      getDeleteLine<DataAccess.Models.LieferArt>();
      getDeleteLine<DataAccess.Models.ZahlungsArt>();
      getDeleteLine<DataAccess.Models.Kontakt>();
      getDeleteLine<DataAccess.Models.Mwst>();
      getDeleteLine<DataAccess.Models.Einheit>();
      getDeleteLine<DataAccess.Models.Waehrung>();
      getDeleteLine<DataAccess.Models.Artikel>();

    }

    public static int Import(string sql)
    {
      // Export writes Environment.NewLine, which is "\n" under Mono on Linux.
      string[] sqls = sql.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
      // Any text without ten lines, or any of the first ten lines not shaped like a generated
      // DELETE, returns 0 without executing anything. Lines after the tenth are not checked.
      if (sqls.Length < 10) { return 0; }
      if (!sqls[0].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[1].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[2].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[3].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[4].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[5].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[6].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[7].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[8].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }
      if (!sqls[9].EndsWith(" WHERE [UserView] = '{UserView}';")) { return 0; }

      if (!sqls[0].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[1].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[2].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[3].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[4].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[5].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[6].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[7].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[8].StartsWith("DELETE FROM ")) { return 0; }
      if (!sqls[9].StartsWith("DELETE FROM ")) { return 0; }

      // Replaces every occurrence of the placeholder, including the UserView column values in the
      // INSERT rows, and then runs the whole script as one command.
      sql = sql.Replace("{UserView}", DataAccess.DAL.UnitOfWork.UserView.ToString());
      return _unitOfWork.ExecuteSqlCommand(sql, true);

    }

    // Sammelt SQL-Zeilen und führt sie zusammen aus (Import von Kontakten und Artikeln)
    static string _sql = "";

    public static void InitSql()
    {
      _sql = "";
    }

    public static void AddSql(string sql)
    {
      // Each added statement goes on its own line; nothing runs until ExecSql.
      _sql += sql + Environment.NewLine;
    }

    public static void ExecSql()
    {
      // Whitespace-only batches are skipped. If execution throws, the reset below is not reached
      // and the batch stays pending.
      if (!string.IsNullOrWhiteSpace(_sql)) { _unitOfWork.ExecuteSqlCommand(_sql, true); }
      _sql = "";
    }


    private static void getDeleteLine<T>() where T : class
    {
      string tablename = _unitOfWork.Repository<T>().GetTableName();
      // This exact suffix and the "DELETE FROM " prefix are what Import checks for.
      string sql = "DELETE FROM [" + tablename + "] WHERE [UserView] = '{UserView}';" + Environment.NewLine;
      File.AppendAllText(_file, sql);
    }

    /// <summary>
    /// Writes a comment header and then one line per row. The column map is taken from the first
    /// entity and reused for all rows. An empty list writes only the header.
    /// </summary>
    private static void getAllInsertLines<T>(List<T> data) where T : class
    {
      string tablename = _unitOfWork.Repository<T>().GetTableName();
      string sql = "/****** Objekt: Table [" + tablename + "] Skriptdatum: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " ******/" + Environment.NewLine;
      File.AppendAllText(_file, sql);

      Dictionary<string, string> probs = null;
      string keys = "";
      int counter = 0;
      // Counts down to 0 on the last row so that getInsertLine can close the final statement.
      int rest = data.Count - 1;

      foreach (var entity in data)
      {
        string insert_str = "";
        if (probs == null)
        {
          probs = SqlFactory.GetProperties(entity);
          keys = SqlFactory.GetSqlStringKeys(probs);
        }

        // Wrapping before the row is built gives row 100 a counter of 0, so it opens a new INSERT.
        // For example, 250 rows give statements of 100, 100 and 50 rows.
        if (counter >= _maxinserts) { counter = 0; }
        insert_str += getInsertLine(tablename, keys, probs, entity, counter, rest);

        File.AppendAllText(_file, insert_str);
        counter++;
        rest--;
      }
    }

    private static string getInsertLine<T>(string tablename, string keys, Dictionary<string, string> prob, T data, int counter, int rest) where T : class
    {
      string values = SqlFactory.GetSqlStringValues<T>(data, prob);
      string kom = ",";
      // A row ends its statement with ";" when it is the last row overall or the 100th row in its
      // group, and with "," otherwise.
      if (rest == 0 || counter >= _maxinserts - 1) { kom = ";"; }

      if (counter == 0)
      {
        return "INSERT INTO [" + tablename + "] (" + keys + ") VALUES (" + values + ")" + kom + Environment.NewLine;
      }
      else
      {
        return "(" + values + ")" + kom + Environment.NewLine;
      }

    }


    /// <summary>
    /// The file path uses the plain name, while the logical and database name get "_" plus the
    /// first 15 hex digits of a new Guid. For example, "Shop" in a folder gives Shop.mdf there and
    /// a database named "Shop_" followed by 15 hex digits. Brackets are doubled in the identifier
    /// and quotes in the literals.
    /// </summary>
    public static int CreateLocalDatabase(string name, string path)
    {
      string filename = Path.Combine(path, name + ".mdf");
      name = name + "_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 15);
      string cmd = "CREATE DATABASE [" + name.Replace("]", "]]") + "] on (name='" + name.Replace("'", "''") + "', filename='" + filename.Replace("'", "''") + "')";
      return ExecOnLocalDB(cmd);
    }

    public static int ExecOnLocalDB(string sql)
    {
      // Connects to the default LocalDB instance with no database named; the using block disposes
      // the connection on return or on an exception.
      SqlConnection conn = new SqlConnection("server=(localdb)\\MSSQLLocalDB");
      using (conn)
      {
        conn.Open();
        SqlCommand cmd = new SqlCommand(sql, conn);
        int count = cmd.ExecuteNonQuery();
        return count;
      }
    }

    /// <summary>
    /// Maps each public property name to a type name, skipping [NotMapped] properties and
    /// class-typed properties other than string. Nullable types are reported by their underlying
    /// name, e.g. int? becomes "Int32".
    /// </summary>
    public static Dictionary<string, string> GetProperties<T>(T entity) where T : class
    {
      var ents = new Dictionary<string, string>();

      PropertyInfo[] properties = entity.GetType().GetProperties();
      foreach (var prob in properties)
      {
        if (prob.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute), false).Length == 0)
        {
          if (!prob.PropertyType.IsClass || prob.PropertyType.Name == "String")
          {
            string typ = prob.PropertyType.Name;

            if (typ.StartsWith("Nullable"))
            {
              Type type = prob.PropertyType;
              typ = Nullable.GetUnderlyingType(type)?.Name;
            }
            ents.Add(prob.Name, typ);
          }
        }
      }

      return ents;
    }

    /// <summary>
    /// Produces "[A],[B]" in dictionary order. An empty map makes Substring(0, -1) throw.
    /// </summary>
    public static string GetSqlStringKeys(Dictionary<string, string> prob)
    {
      string text = "";
      foreach (KeyValuePair<string, string> item in prob)
      {
        text += "[" + item.Key + "],";
      }
      return text.Substring(0, text.Length - 1);
    }

    /// <summary>
    /// Emits one literal per map entry in the same order as GetSqlStringKeys, so values line up
    /// with the column list. A null property becomes NULL. UserView always becomes the quoted
    /// placeholder, whatever its value.
    /// </summary>
    public static string GetSqlStringValues<T>(T entity, Dictionary<string, string> probs) where T : class
    {
      string text = "";
      foreach (KeyValuePair<string, string> prob in probs)
      {
        string data = "NULL";
        object rvalue = entity.GetType().GetProperty(prob.Key)?.GetValue(entity, null);
        if (prob.Key == "UserView") { rvalue = "{UserView}"; }
        if (rvalue != null)
        {
          switch (prob.Value)
          {
            case "int":
            case "long":
            case "Int16":
            case "Int32":
            case "Int64":
            case "Decimal":
              // Swaps a decimal comma for a point, e.g. 12,5 under a comma culture becomes 12.5.
              data = rvalue.ToString().Replace(",", ".");
              break;

            case "Boolean":
              // MariaDB stores the text 'True' in a bit column as 0.
              data = (bool)rvalue ? "1" : "0";
              break;
            case "Guid":
            case "String":
              // MariaDB reads a backslash in a literal as an escape character.
              data = "'" + rvalue.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
              break;
            case "DateTime":
              // Written as e.g. '2002-11-25 19:46:00', independent of the current culture's date
              // format.
              data = "'" + ((DateTime)rvalue).ToString("yyyy-MM-dd HH:mm:ss") + "'";
              break;
            default:
              // Any other type name stops the export with an exception.
              throw new Exception("Unbekannter Sql Export Typ: " + prob.Value);
          }
        }
        text += data + ",";
      }
      return text.Substring(0, text.Length - 1);
    }

  }
}
