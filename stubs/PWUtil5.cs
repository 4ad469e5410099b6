// Replacement for PWUtil5, the utility library of the add-in's maker, which no package registry
// serves: registry access, debug trace, GUIDs, XML reading, the command button and the language
// table. Only the members that the add-in calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace PWUtil5
{
    public static class clsRegistry
    {
        /// <summary>Reads value <paramref name="name"/> of root\path\subKey; the default when the key or value is missing.</summary>
        public static object GetRegValue(RegistryKey root, string path, string subKey, string name, object defaultValue)
        {
            using (RegistryKey key = root.OpenSubKey(path + "\\" + subKey))
                return key?.GetValue(name, defaultValue) ?? defaultValue;
        }
    }

    public static class PWDebug
    {
        public static void ShowData(int level, string text) { Trace.WriteLine(text, "Level " + level); }
        public static void ShowException(Exception exc) { Trace.WriteLine(exc.ToString(), "Exception"); }
    }

    public static class clsGuid
    {
        /// <summary>A new GUID string, in braces when <paramref name="braces"/> is set.</summary>
        public static string GetGuid(bool braces) { return Guid.NewGuid().ToString(braces ? "B" : "D"); }
    }

    public class clsXml
    {
        private readonly XmlDocument m_Document = new XmlDocument();
        private readonly XmlNamespaceManager m_Namespaces;

        public clsXml(string prefix, string namespaceUri)
        {
            m_Namespaces = new XmlNamespaceManager(m_Document.NameTable);
            m_Namespaces.AddNamespace(prefix, namespaceUri);
        }

        public string XmlStream { set { m_Document.LoadXml(value); } }

        public XmlElement GetFirstElement(string xpath) { return m_Document.SelectSingleNode(xpath, m_Namespaces) as XmlElement; }
    }

    /// <summary>The texts of the loaded language, by key.</summary>
    public class clsLanguage : Dictionary<string, string>
    {
        public string GetString(string key, string defaultText)
        {
            string text;
            return TryGetValue(key, out text) ? text : defaultText;
        }
    }
}

namespace PWUtil5.ButtonLibrary
{
    public class CommandButton : Button { }
}
