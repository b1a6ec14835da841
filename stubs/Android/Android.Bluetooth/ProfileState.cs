// Stand-in of Android.Bluetooth.ProfileState (Mono.Android binding): the connection state that
// BluetoothGattCallback.OnConnectionStateChange reports.
namespace Android.Bluetooth
{
	public enum ProfileState
	{
		Disconnected = 0,
		Connected = 2
	}
}
