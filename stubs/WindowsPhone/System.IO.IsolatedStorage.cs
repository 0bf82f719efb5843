// Stands in for the Windows Phone framework: the application's settings store. The pairs are kept
// in a file of the application's isolated store (.NET's own IsolatedStorageFile), written with
// DataContractSerializer so that each value is read back with its own type.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "ApplicationSettings.xml";
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));
        private static readonly Lazy<IsolatedStorageSettings> applicationSettings = new Lazy<IsolatedStorageSettings>(Load);
        private readonly Dictionary<string, object> values;

        private IsolatedStorageSettings(Dictionary<string, object> values)
        {
            this.values = values;
        }

        /// <summary>
        /// One per application, loaded from its isolated store the first time it is used.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings.Value; }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        /// <summary>
        /// False, with default(T), where the key is missing or its value is not a T.
        /// </summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            if (values.TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// Writes every pair to the settings file.
        /// </summary>
        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(FileName))
            {
                Serializer.WriteObject(stream, values);
            }
        }

        private static IsolatedStorageSettings Load()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                {
                    return new IsolatedStorageSettings(new Dictionary<string, object>());
                }

                using (Stream stream = store.OpenFile(FileName, FileMode.Open, FileAccess.Read))
                {
                    return new IsolatedStorageSettings((Dictionary<string, object>)Serializer.ReadObject(stream));
                }
            }
        }
    }
}
