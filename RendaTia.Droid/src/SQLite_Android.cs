using System.IO;
using RendaTia;
using SQLite;
using SQLitecross.SQLFunctions;

[assembly: Xamarin.Forms.Dependency(typeof(SQLite_Android))]
namespace SQLitecross.SQLFunctions
{
    /// <summary>
    /// Every connection opens the same database file in the app's Personal folder.
    /// </summary>
    public class SQLite_Android : ISQLite
    {
        public SQLiteConnection GetConnection()
        {
            string documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return new SQLiteConnection(Path.Combine(documents, "RendaTia.db3"));
        }
    }
}
