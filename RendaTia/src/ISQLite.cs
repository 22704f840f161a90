/*
 * Gives shared code a SQLite connection at the platform's database location.
 */
using SQLite;

namespace RendaTia
{
	public interface ISQLite
	{
		SQLiteConnection GetConnection();
	}
}
