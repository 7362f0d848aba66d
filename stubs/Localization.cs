// Stand-in for Unity's Localization package (UnityEngine.Localization and .Settings): no string
// table is loaded here, so a string reads as its entry key; no text is invented and every
// operation is complete at once. Not the package.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization
{
    /// <summary>
    /// A reference to one entry of a string table, set in the inspector.
    /// </summary>
    [Serializable]
    public class LocalizedString
    {
        public LocalizedString(string tableReference, string tableEntryReference)
        {
            TableReference = tableReference;
            TableEntryReference = tableEntryReference;
        }

        // The table's name and the entry's key.
        public string TableReference { get; set; }
        public string TableEntryReference { get; set; }

        /// <summary>
        /// The entry's key, as no string table is loaded.
        /// </summary>
        public string GetLocalizedString()
        {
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
        public AsyncOperationHandle PreloadOperation
        {
            get { return new AsyncOperationHandle(); }
        }

    }
}
