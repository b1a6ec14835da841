// Stand-in of Android.Bluetooth.LE.BluetoothLeScanner (Mono.Android binding). While a scan runs,
// the motion module stand-in (MotionModule) is heard advertising its name every 300 ms, on a thread
// of the scan's own.
using System.Collections.Generic;
using System.Threading;

namespace Android.Bluetooth.LE
{
	public partial class BluetoothLeScanner : Java.Lang.Object
	{
		readonly Dictionary<ScanCallback, CancellationTokenSource> scans = new Dictionary<ScanCallback, CancellationTokenSource>();

		public void StartScan(ScanCallback callback)
		{
			lock (scans)
			{
				if (scans.ContainsKey(callback))
				{
					callback.OnScanFailed(ScanFailure.AlreadyStarted);
					return;
				}
				var scan = new CancellationTokenSource();
				scans[callback] = scan;
				new Thread(() =>
				{
					while (!scan.IsCancellationRequested)
					{
						callback.OnScanResult(ScanCallbackType.AllMatches, MotionModule.Instance.Advertise());
						scan.Token.WaitHandle.WaitOne(300);
					}
				}) { IsBackground = true, Name = "BluetoothLeScanner" }.Start();
			}
		}

		public void StopScan(ScanCallback callback)
		{
			lock (scans)
			{
				if (scans.Remove(callback, out CancellationTokenSource scan))
				{
					scan.Cancel();
				}
			}
		}
	}
}
