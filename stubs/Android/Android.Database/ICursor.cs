// Stand-in of Android.Database.ICursor (Mono.Android binding). The app imports the namespace Android.Database but calls nothing of
// it; this type only makes the namespace exist.
namespace Android.Database
{
	public partial interface ICursor
	{
	}
}
