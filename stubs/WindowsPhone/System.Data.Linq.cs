// Stands in for LINQ to SQL on Windows Phone, whose database engine can't be had here: the local
// database is only a file in the application's isolated store; no tables are mapped and no
// queries run.
using System.IO.IsolatedStorage;

namespace System.Data.Linq
{
    public class DataContext
    {
        private const string DataSourceKey = "Data Source=";
        private const string IsolatedStoreScheme = "isostore:/";
        private readonly string fileName;

        /// <summary>
        /// Takes the file from a connection string such as "Data Source=isostore:/Name.sdf" or
        /// "isostore:/Name.sdf".
        /// </summary>
        public DataContext(string fileOrServerOrConnection)
        {
            string dataSource = fileOrServerOrConnection.Split(';')[0].Trim();
            if (dataSource.StartsWith(DataSourceKey, StringComparison.OrdinalIgnoreCase))
            {
                dataSource = dataSource.Substring(DataSourceKey.Length).Trim();
            }

            if (dataSource.StartsWith(IsolatedStoreScheme, StringComparison.OrdinalIgnoreCase))
            {
                dataSource = dataSource.Substring(IsolatedStoreScheme.Length);
            }

            fileName = dataSource;
        }

        public bool DatabaseExists()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return store.FileExists(fileName);
            }
        }

        /// <summary>
        /// Creates the database file, empty.
        /// </summary>
        public void CreateDatabase()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.CreateFile(fileName).Dispose();
            }
        }
    }
}
