using System.Data.Linq;

namespace ELREBEX.Framework.Persistance.SqlCE
{
    /// <summary>
    /// A LINQ to SQL context that creates its database on construction if none exists yet at the
    /// connection string.
    /// </summary>
    public class BaseDataContext : DataContext
    {
        public BaseDataContext(string DBConnectionString)
            : base(DBConnectionString)
        {
            if (this.DatabaseExists() == false)
            {
                this.CreateDatabase();
            }
        }
    }
}
