// Stand-in for Unity's Localization package (UnityEngine.Localization and .Settings): strings come
// from string tables loaded by hand, or are their entry key when no table holds them; no text is
// invented and every operation is complete at once. Not the package.
using System;
using System.Collections.Generic;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization
{
    /// <summary>
    /// A reference to one entry of a string table, set in the inspector.
    /// </summary>
    [Serializable]
    public class LocalizedString
    {
        public LocalizedString()
        {
        }

        public LocalizedString(string tableReference, string tableEntryReference)
        {
            TableReference = tableReference;
            TableEntryReference = tableEntryReference;
        }

        // The table's name and the entry's key.
        public string TableReference { get; set; }
        public string TableEntryReference { get; set; }

        /// <summary>
        /// The entry's text from its loaded table; the entry's key when no loaded table holds it.
        /// </summary>
        public string GetLocalizedString()
        {
            string text;
            if (LocalizationSettings.StringDatabase.TryGetEntry(TableReference, TableEntryReference, out text))
            {
                return text;
            }
            return TableEntryReference ?? "";
        }
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        static readonly LocalizedStringDatabase stringDatabase = new LocalizedStringDatabase();

        public static AsyncOperationHandle InitializationOperation
        {
            get { return new AsyncOperationHandle(); }
        }

        public static LocalizedStringDatabase StringDatabase
        {
            get { return stringDatabase; }
        }
    }

    public class LocalizedStringDatabase
    {
        readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

        public AsyncOperationHandle PreloadOperation
        {
            get { return new AsyncOperationHandle(); }
        }

        /// <summary>
        /// Stand-in only: loads a string table (entry key to text) under its name, replacing any
        /// table of that name. No table is loaded unless this is called.
        /// </summary>
        public void LoadTable(string tableName, IDictionary<string, string> entries)
        {
            tables[tableName] = new Dictionary<string, string>(entries);
        }

        internal bool TryGetEntry(string tableName, string key, out string text)
        {
            text = null;
            Dictionary<string, string> table;
            return tableName != null && key != null
                && tables.TryGetValue(tableName, out table)
                && table.TryGetValue(key, out text);
        }
    }
}
