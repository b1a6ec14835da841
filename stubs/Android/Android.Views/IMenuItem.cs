// Stand-in of Android.Views.IMenuItem (Mono.Android binding): an item of the action bar, such as the
// Up arrow (Android.Resource.Id.Home).
namespace Android.Views
{
	public partial interface IMenuItem
	{
		int ItemId { get; }
	}
}
