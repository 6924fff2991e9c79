/*
 * Declares the contract for storing records in an XML file. Init binds the store to a file, a root
 * and a node element name, and a field list. Records pass as string-to-string dictionaries through
 * adding, editing and deleting by index, removing empty records, and lookup by id. Config values
 * come from a config.xml in the program directory.
 */
using Core.Fields;
using System;
using System.Collections.Generic;

namespace Core.Xml
{
    public interface IDataProviderXml
    {
        void Init(string file, string root, string node, ICollection<DataField> fields);
        bool AddData(Dictionary<string, string> data);
        bool DelData(int index);
        bool EditData(Dictionary<string, string> data, int index);
        bool RemoveEmptyData();
        Dictionary<string, string> GetByID(string guid);

        /// <summary>
        /// Find, IsExist and GetData take the record list to search as an argument, for example the
        /// list GetDataAll returns.
        /// </summary>
        int Find(string field, string value, List<Dictionary<string, string>> data);

        bool IsExist(string field, string value, List<Dictionary<string, string>> data);

        Dictionary<string, string> InitData();

        /// <summary>
        /// Liefert den Wert aus einer config.xml im Programmverzeichnis
        /// </summary>
        /// <param name="configName">Wert aus <configName>bbbb<configName> </param>
        /// <returns>Wert bbbb</returns>
        string GetCurrentDirConfig(string configName);

        /// <summary>
        /// Zeigt die Informationen der Config.xml im MessageBox an.
        /// Am Anfang der Programmausführung um den Anwender auf Konfig.xml hinzuweisen!
        /// </summary>
        void ShowConfig();

        /// <summary>
        /// Liefert einen Datensatz aus Datasätzen anhand des Index!
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        Dictionary<string, string> GetData(int index, List<Dictionary<string, string>> data);

        List<Dictionary<string, string>> GetDataAll();
    }
}
