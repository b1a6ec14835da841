// Stand-in of Android.Database.Sqlite.SQLiteDatabase (Mono.Android binding). The app imports the namespace Android.Database.Sqlite but calls nothing of
// it; this type only makes the namespace exist.
namespace Android.Database.Sqlite
{
	public partial class SQLiteDatabase
	{
	}
}
