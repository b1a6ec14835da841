// Stand-in of Android.Bluetooth.GattStatus (Mono.Android binding): the outcome of a GATT operation.
namespace Android.Bluetooth
{
	public enum GattStatus
	{
		Success = 0,
		Failure = 257
	}
}
