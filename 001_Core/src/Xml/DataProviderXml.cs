/*
 * Keeps records as a flat table in an XML file shaped Data/<root>/<node>, where each record has
 * one child element per DataField. Init must run first: it creates the file if it is missing,
 * loads it and repairs the structure. Each mutating method reloads the file, changes the document
 * and saves it, while GetDataAll reads the document as it was last loaded. Records are addressed
 * by their position in document order, which is also their index in the GetDataAll list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Core.Forms;
using Core.Fields;
using Core.IO;

namespace Core.Xml
{
    public class DataProviderXml: IDataProviderXml
    {
        /// <summary>
        /// The field list gives both the element names written per record and the exact key set of
        /// every row dictionary built by GetDataAll and InitData.
        /// </summary>
        private ICollection<DataField> _fields;
        private string _xmlFile;
        private string _xmlRoot;
        private string _xmlNode;
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Fixed name of the document element; root and node names come from Init.
        /// </summary>
        private readonly string _xmlData = "Data";

        public void Init(string file, string root, string node, ICollection<DataField> fields)
        {
            _fields = fields;
            _xmlFile = file;
            _xmlRoot = root;
            _xmlNode = node;

            _xmlDoc = new System.Xml.XmlDocument();

            // _createXml saves a declaration and an empty Data element, so the Load below has a
            // file to read.
            if (!File.Exists(_xmlFile))
            {
                _createXml();
            }

            _xmlDoc.Load(_xmlFile);
            // _validateXml always saves, so Init rewrites the file even when nothing was missing.
            _validateXml();
        }

        /// <summary>
        /// Keys in data that are not fields are ignored, and fields missing from data get their
        /// default value. The record is appended only if the root exists, but the file is saved and
        /// true is returned either way.
        /// </summary>
        public bool AddData(Dictionary<string, string> data)
        {
            _xmlDoc.Load(_xmlFile);

            // The caller's dictionary is changed: every GUID-typed field is overwritten with a new
            // Guid, even if the caller supplied one.
            _setNewGUID(data);

            var root = _xmlDoc.SelectSingleNode("/" + _xmlData + "/" + _xmlRoot);
            var record = _xmlDoc.CreateNode(XmlNodeType.Element, _xmlNode, null);

            foreach (var field in _fields)
            {
                var ribbonEl = _xmlDoc.CreateNode(XmlNodeType.Element, field.Fieldname, null);
                if (data.ContainsKey(field.Fieldname))
                {
                    ribbonEl.InnerText = data[field.Fieldname];
                }   else
                {
                    ribbonEl.InnerText = _getDefaultValue(field);
                }
                record.AppendChild(ribbonEl);
            }

            if (root != null) root.AppendChild(record);

            _xmlDoc.Save(_xmlFile);
            return true;
        }

        public bool DelData(int index)
        {
            _xmlDoc.Load(_xmlFile);

            var nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot + "/" + _xmlNode);
            // An index at or beyond the record count is silently ignored, and the method still
            // returns true.
            if (nodes != null && nodes.Count > index)
            {
                var root = _xmlDoc.SelectSingleNode("/" + _xmlData + "/" + _xmlRoot);
                if (root!=null)
                    root.RemoveChild(nodes[index]);
            }

            // If the last record was removed, _validateXml puts back one default record, so the
            // file never ends up with zero records.
            _validateXml();
            _xmlDoc.Save(_xmlFile);

            return true;
        }

        public bool EditData(Dictionary<string, string> data, int index )
        {
            _xmlDoc.Load(_xmlFile);

            var nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot + "/" + _xmlNode);
            if (nodes != null && nodes.Count > index )
            {
                foreach(var field in _fields)
                {
                    if(data.ContainsKey(field.Fieldname))
                    {
                        // GUID fields are never edited, so a record keeps its ID. Elements missing
                        // from the record are not created here.
                        if (field.FieldType != DataFieldType.GUID)
                        {
                            var element = nodes[index][field.Fieldname];
                            if(element!=null)
                            {
                                element.InnerText = data[field.Fieldname];
                            }
                        }
                    }
                }
            }

            _xmlDoc.Save(_xmlFile);
            return true;
        }

        /// <summary>
        /// Removes records whose child elements all have empty text, but always keeps at least one
        /// record. For example, with three empty records remaining goes 3, 2, 1, and the third is
        /// kept because remaining &gt; 1 fails.
        /// </summary>
        public bool RemoveEmptyData()
        {
            _xmlDoc.Load(_xmlFile);

            var nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot + "/" + _xmlNode);
            if (nodes != null)
            {
                var remaining = nodes.Count;
                foreach (XmlNode node in nodes)
                {
                    var counterEmpty = 0;
                    var counter = 0;
                    foreach (XmlNode item in node)
                    {
                        if (string.IsNullOrEmpty(item.InnerText))
                        {
                            counterEmpty += 1;
                        }
                        counter += 1;
                    }

                    // counter > 0 keeps records that have no child elements at all.
                    if (counter > 0 && counterEmpty == counter && remaining>1 )
                    {
                        var root = _xmlDoc.SelectSingleNode("/" + _xmlData + "/" + _xmlRoot);
                        if (root != null)
                        {
                            root.RemoveChild(node);
                            remaining -= 1;
                        }
                    }
                }
            }

            _xmlDoc.Save(_xmlFile);
            return true;
        }

        public Dictionary<string, string> GetByID(string guid)
        {
            var data = GetDataAll();
            // Looks up by the fixed field name "ID" and returns an empty dictionary when no row
            // matches.
            var index = Find("ID", guid, data);

            if (index == -1) return new Dictionary<string, string>();
            return data[index];
        }

        public int Find(string field, string value, List<Dictionary<string, string>> data)
        {
            var count = 0;

            foreach (var row in data)
            {
                // Returns the first match. The indexer throws KeyNotFoundException if field is not
                // one of the configured field names.
                if (row[field] == value)
                {
                    return count;
                }
                count+=1;
            }

            return -1;
        }

        public bool IsExist(string field, string value, List<Dictionary<string, string>> data)
        {
            var result = false;

            // Scans every row without stopping early; the result equals Find(...) != -1.
            foreach (var row in data)
            {
                if (row[field] == value)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a blank row from the defaults; GUID fields get a new Guid on each call.
        /// </summary>
        public Dictionary<string, string> InitData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();

            foreach (var field in _fields)
            {
                data.Add(field.Fieldname, _getDefaultValue(field));
            }

            return data;
        }

        public string GetCurrentDirConfig(string configName)
        {
            return Path.Combine(System.Windows.Forms.Application.StartupPath, configName);
        }

        public void ShowConfig()
        {
            FileStart.Start("notepad", _xmlFile);
        }

        public Dictionary<string, string> GetData(int index, List<Dictionary<string, string>> data)
        {
            // An index too large shows an error box and returns an empty dictionary. A negative
            // index is not caught here, and the list indexer throws.
            if (data.Count <= index)
            {
                PrimeMsgBox.Show($"Dieser Index '{index}' existiert nicht im Config.", "Fehler", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return new Dictionary<string, string>();
            }
            return data[index];
        }

        public List<Dictionary<string, string>> GetDataAll()
        {
            var data = new List<Dictionary<string, string>>();

            var nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot + "/" + _xmlNode);
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    var row = new Dictionary<string, string>();
                    foreach (var field in _fields)
                    {
                        // Missing elements are filled with the default, so a missing GUID element
                        // yields a new random value on every read.
                        if (node[field.Fieldname] != null)
                        {
                            row.Add(field.Fieldname, node[field.Fieldname].InnerText);
                        } else
                        {
                            row.Add(field.Fieldname, _getDefaultValue(field));
                        }
                    }
                    data.Add(row);
                }
            }
            
            return data;
        }

        private bool _createXml()
        {
            // Called only on a new, empty document, so the declaration becomes the first node and
            // Data is added after it.
            _xmlDoc.InsertBefore(_xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null), _xmlDoc.DocumentElement);

            var nodes = _xmlDoc.SelectNodes("/" + _xmlData);
            if (nodes != null && nodes.Count == 0)
            {
                var data = _xmlDoc.CreateNode(XmlNodeType.Element, _xmlData, null);
                _xmlDoc.AppendChild(data);
            }
            _xmlDoc.Save(_xmlFile);

            return true;
        }

        /// <summary>
        /// Repairs in three steps: adds the root if missing, adds one default record if none exist,
        /// and adds any missing field elements to the existing records.
        /// </summary>
        private bool _validateXml()
        {
            var nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot);
            if (nodes != null && nodes.Count == 0)
            {
                var root = _xmlDoc.CreateNode(XmlNodeType.Element, _xmlRoot, null);
                _xmlDoc.DocumentElement?.AppendChild(root);
            }

            nodes = _xmlDoc.SelectNodes("/" + _xmlData + "/" + _xmlRoot + "/" + _xmlNode);
            if (nodes != null && nodes.Count == 0)
            {
                var node = _xmlDoc.CreateNode(XmlNodeType.Element, _xmlNode, null);
                foreach (var field in _fields)
                {
                    var element = _xmlDoc.CreateNode(XmlNodeType.Element, field.Fieldname, null);
                    element.InnerText = _getDefaultValue(field);
                    node.AppendChild(element);
                }
                
                var root = _xmlDoc.SelectSingleNode("/" + _xmlData + "/" + _xmlRoot);

                if(root != null)
                    root.AppendChild(node);
            }

            if (nodes != null)
                foreach (XmlNode node in nodes)
                {
                    foreach (var field in _fields)
                    {
                        if(node[field.Fieldname] == null)
                        {
                            var element = _xmlDoc.CreateNode(XmlNodeType.Element,field.Fieldname , null);
                            element.InnerText = _getDefaultValue(field);
                            node.AppendChild(element);
                        }
                    }
                }
            

            _xmlDoc.Save(_xmlFile);

            return true;
        }

        private string _getDefaultValue(DataField field)
        {
            // Every non-GUID type returns DefaultValue.ToString(), so a null DefaultValue throws
            // NullReferenceException.
            if (field.FieldType == DataFieldType.GUID)
            {
                return Guid.NewGuid().ToString();
            }

            if (field.FieldType == DataFieldType.Textbox)
            {
                return field.DefaultValue.ToString();
            }

            if (field.FieldType == DataFieldType.Combobox)
            {
                return field.DefaultValue.ToString();
            }

            return field.DefaultValue.ToString();
        }

        private void _setNewGUID(Dictionary<string, string> data)
        {
            foreach (var field in _fields)
            {
                if (field.FieldType == DataFieldType.GUID)
                {
                    data[field.Fieldname] = Guid.NewGuid().ToString();
                }
            }
        }
    }
}
