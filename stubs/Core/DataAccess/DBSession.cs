// Stand-in for the product's database session (TrackIt.Core.DataAccess), which is not available here.
namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// A user's session on a database.
    /// </summary>
    public class DBSession
    {
        public DBSession(Database database, string userName)
        {
            Database = database;
            UserName = userName;
        }

        public Database Database { get; }

        public string UserName { get; }
    }
}
