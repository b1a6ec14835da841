using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Java.Util;

namespace Bravodex.Classes
{
    /// <summary>
    /// The link to the motion module over Bluetooth LE. It scans for modules, connects to one by
    /// name, writes requests to the module's command characteristic one at a time and raises an
    /// event for each answer the module notifies on its data characteristic. Events are raised on
    /// Bluetooth threads, never on the UI thread.
    /// Requests are one command byte, with arguments for the LED: 0x01 serial number, 0x02
    /// firmware version, 0x03 battery voltage, 0x04 sensor temperatures, 0x05 start measuring,
    /// 0x06 stop measuring, 0x07 keep alive, 0x08 colour flash (LED). Answers start with the command
    /// byte + 0x80: serial as ASCII, firmware as major and minor bytes, battery as uint16 mV,
    /// temperatures as 48 int16 in hundredths of a degree, and measuring packets (0x85 or 0x86,
    /// see BravodexDataPacket). Multi-byte values are little-endian.
    /// </summary>
    public class BravodexBluetooth
    {
        public enum BravodexBluetoothError
        {
            BluetoothUnavailable,
            ScanFailed,
            ConnectionFailed,
            ServiceNotFound
        }

        public event EventHandler<BravodexDeviceInfo> DeviceFound;
        public event EventHandler<bool> Scanning;
        public event EventHandler<bool> Connected;
        public event EventHandler<BravodexDataPacket> DataEvent;
        public event EventHandler<string> SerialNumber;
        public event EventHandler<double> BatteryVoltageEvent;
        public event EventHandler<double[]> SensorTemperatureEvent;
        public event EventHandler<string> FWVersion;
        public event EventHandler<BravodexBluetoothError> Error;

        private static readonly UUID ServiceUuid = UUID.FromString("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly UUID CommandUuid = UUID.FromString("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly UUID DataUuid = UUID.FromString("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly UUID ClientConfigUuid = UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

        private const byte CmdSerialNumber = 0x01;
        private const byte CmdFirmwareVersion = 0x02;
        private const byte CmdBatteryVoltage = 0x03;
        private const byte CmdSensorTemperatures = 0x04;
        private const byte CmdStartMeasuring = 0x05;
        private const byte CmdStopMeasuring = 0x06;
        private const byte CmdKeepAlive = 0x07;
        private const byte CmdLED = 0x08;

        /// <summary>
        /// A measuring packet is 125 bytes, so the MTU must be raised from the default 23.
        /// </summary>
        private const int RequestedMtu = 185;
        /// <summary>
        /// A write with no confirmation after this long no longer blocks the next request.
        /// </summary>
        private static readonly TimeSpan WriteTimeout = TimeSpan.FromSeconds(1);

        private readonly object _lock = new object();
        private readonly ConcurrentQueue<byte[]> _tasks = new ConcurrentQueue<byte[]>();
        private readonly ScanListener _scanListener;
        private readonly GattListener _gattListener;
        private BluetoothAdapter _adapter;
        private BluetoothGatt _gatt;
        private BluetoothGattCharacteristic _command;
        private Timer _scanTimer;
        private int _scanNumber;
        /// <summary>
        /// The module to connect to; null while only finding devices.
        /// </summary>
        private string _targetName;
        private bool _scanning, _connecting, _connected, _writing;
        private DateTime _writeStarted;
        private string _deviceName, _deviceMAC;
        private int _mtu = 23;

        public BravodexBluetooth()
        {
            _scanListener = new ScanListener(this);
            _gattListener = new GattListener(this);
        }

        public void PrepBLE()
        {
            lock (_lock)
            {
                if (_adapter == null)
                {
                    var manager = (BluetoothManager)Application.Context.GetSystemService(Context.BluetoothService);
                    _adapter = manager?.Adapter;
                }
            }
        }

        /// <summary>
        /// Null when the phone has no Bluetooth adapter (or PrepBLE has not run).
        /// </summary>
        public bool? IsBluetoothEnabled()
        {
            return _adapter?.IsEnabled;
        }

        /// <summary>
        /// Connects to the module chosen in the settings.
        /// </summary>
        public void StartBLE()
        {
            StartBLE(GlobalItems.S.BleDeviceName);
        }

        /// <summary>
        /// Drops any connection and scans until the module of that name is heard (DeviceFound),
        /// then connects; Connected(true) follows once it can take requests.
        /// </summary>
        public void StartBLE(string name)
        {
            StartScan(name, 0);
        }

        /// <summary>
        /// Raises DeviceFound for every advertisement heard in the next seconds, then
        /// Scanning(false).
        /// </summary>
        public void StartBLE_FindDevices(int seconds)
        {
            StartScan(null, seconds);
        }

        public bool IsConnected()
        {
            return _connected;
        }

        /// <summary>
        /// True while looking for the module or connecting to it.
        /// </summary>
        public bool IsScanning()
        {
            return _scanning || _connecting;
        }

        public bool IsTaskWaiting()
        {
            return !_tasks.IsEmpty;
        }

        /// <summary>
        /// Writes the next waiting request, unless a write is still unconfirmed.
        /// </summary>
        public void PerformTaskIfNeeded()
        {
            lock (_lock)
            {
                if (!_connected || (_writing && DateTime.UtcNow - _writeStarted < WriteTimeout))
                {
                    return;
                }
                if (_tasks.TryDequeue(out byte[] command))
                {
                    _command.SetValue(command);
                    _writing = _gatt.WriteCharacteristic(_command);
                    _writeStarted = DateTime.UtcNow;
                }
            }
        }

        public void RequestBatteryVoltage()
        {
            Request(CmdBatteryVoltage);
        }

        public void RequestSensorTemperatures()
        {
            Request(CmdSensorTemperatures);
        }

        public void RequestMeasuring()
        {
            Request(CmdStartMeasuring);
        }

        public void RequestFirmwareVersion()
        {
            Request(CmdFirmwareVersion);
        }

        public void RequestKeepAlive()
        {
            Request(CmdKeepAlive);
        }

        public void RequestLED(int colour, bool flash)
        {
            Request(CmdLED, (byte)colour, (byte)(flash ? 1 : 0));
        }

        public void StopData()
        {
            Request(CmdStopMeasuring);
        }

        /// <summary>
        /// Stops any scan and drops any connection, without raising events.
        /// </summary>
        public void Stop()
        {
            lock (_lock)
            {
                StopScan();
                Disconnect();
            }
        }

        public void Dispose()
        {
            Stop();
            _adapter = null;
        }

        public string GetInfo()
        {
            string adapter = (_adapter == null) ? "none" : (_adapter.IsEnabled ? "enabled" : "disabled");
            string s = $"Adapter: {adapter}\r\n";
            s += $"Scanning: {_scanning}, Connecting: {_connecting}, Connected: {_connected}\r\n";
            s += $"Device: {_deviceName} {_deviceMAC}, MTU: {_mtu}\r\n";
            s += $"Tasks waiting: {_tasks.Count}\r\n";
            return s;
        }

        /// <summary>
        /// Requests are only taken while connected; Stop and a lost connection drop those waiting.
        /// </summary>
        private void Request(params byte[] command)
        {
            lock (_lock)
            {
                if (!_connected)
                {
                    return;
                }
                _tasks.Enqueue(command);
            }
            PerformTaskIfNeeded();
        }

        private void StartScan(string name, int seconds)
        {
            PrepBLE();
            if (IsBluetoothEnabled() != true)
            {
                Error?.Invoke(this, BravodexBluetoothError.BluetoothUnavailable);
                return;
            }
            lock (_lock)
            {
                StopScan();
                if (name != null)
                {
                    Disconnect();
                }
                _targetName = name;
                _scanning = true;
                _adapter.BluetoothLeScanner.StartScan(_scanListener);
                if (seconds > 0)
                {
                    int scanNumber = ++_scanNumber;
                    _scanTimer = new Timer(o => OnScanTimeout(scanNumber), null, seconds * 1000, Timeout.Infinite);
                }
            }
            Scanning?.Invoke(this, true);
        }

        private void OnScanTimeout(int scanNumber)
        {
            lock (_lock)
            {
                if (!_scanning || scanNumber != _scanNumber)
                {
                    return;
                }
                StopScan();
            }
            Scanning?.Invoke(this, false);
        }

        /// <summary>
        /// Called with _lock held.
        /// </summary>
        private void StopScan()
        {
            if (_scanning)
            {
                _adapter.BluetoothLeScanner.StopScan(_scanListener);
                _scanning = false;
            }
            _scanTimer?.Dispose();
            _scanTimer = null;
        }

        /// <summary>
        /// Called with _lock held.
        /// </summary>
        private void Disconnect()
        {
            if (_gatt != null)
            {
                _gatt.Disconnect();
                _gatt.Close();
                _gatt = null;
            }
            _command = null;
            _connecting = false;
            _connected = false;
            _writing = false;
            while (_tasks.TryDequeue(out _))
            {
            }
        }

        private void OnScanResult(ScanResult result)
        {
            var info = new BravodexDeviceInfo { DeviceName = result.Device.Name, DeviceMAC = result.Device.Address, RSSI = result.Rssi };
            lock (_lock)
            {
                if (!_scanning)
                {
                    return;
                }
                if (_targetName != null)
                {
                    if (info.DeviceName != _targetName)
                    {
                        return;
                    }
                    StopScan();
                    _connecting = true;
                    _deviceName = info.DeviceName;
                    _deviceMAC = info.DeviceMAC;
                }
            }

            DeviceFound?.Invoke(this, info);

            lock (_lock)
            {
                if (_connecting && _gatt == null && _deviceName == info.DeviceName)
                {
                    _gatt = result.Device.ConnectGatt(Application.Context, false, _gattListener);
                }
            }
        }

        private void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
            if (status == GattStatus.Success && newState == ProfileState.Connected)
            {
                gatt.RequestMtu(RequestedMtu);
                return;
            }

            bool wasConnected;
            lock (_lock)
            {
                if (gatt != _gatt)
                {
                    return;
                }
                wasConnected = _connected;
                Disconnect();
            }
            if (wasConnected)
            {
                Connected?.Invoke(this, false);
            }
            if (status != GattStatus.Success)
            {
                Error?.Invoke(this, BravodexBluetoothError.ConnectionFailed);
            }
        }

        private void OnServicesDiscovered(BluetoothGatt gatt)
        {
            BluetoothGattService service = gatt.GetService(ServiceUuid);
            BluetoothGattCharacteristic command = service?.GetCharacteristic(CommandUuid);
            BluetoothGattCharacteristic data = service?.GetCharacteristic(DataUuid);
            if (command == null || data == null)
            {
                lock (_lock)
                {
                    if (gatt == _gatt)
                    {
                        Disconnect();
                    }
                }
                Error?.Invoke(this, BravodexBluetoothError.ServiceNotFound);
                return;
            }

            lock (_lock)
            {
                _command = command;
            }
            gatt.SetCharacteristicNotification(data, true);
            BluetoothGattDescriptor config = data.GetDescriptor(ClientConfigUuid);
            config.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
            gatt.WriteDescriptor(config);
        }

        /// <summary>
        /// Notifications are on: the module can take requests. Its serial number is asked for
        /// first.
        /// </summary>
        private void OnNotificationsEnabled(BluetoothGatt gatt)
        {
            lock (_lock)
            {
                if (gatt != _gatt)
                {
                    return;
                }
                _connecting = false;
                _connected = true;
            }
            Request(CmdSerialNumber);
            Connected?.Invoke(this, true);
        }

        private void OnWriteDone()
        {
            lock (_lock)
            {
                _writing = false;
            }
            PerformTaskIfNeeded();
        }

        private void OnNotification(byte[] value)
        {
            if (value == null || value.Length == 0)
            {
                return;
            }
            switch (value[0])
            {
                case CmdSerialNumber | 0x80:
                    SerialNumber?.Invoke(this, Encoding.ASCII.GetString(value, 1, value.Length - 1));
                    break;
                case CmdFirmwareVersion | 0x80:
                    FWVersion?.Invoke(this, value[1] + "." + value[2]);
                    break;
                case CmdBatteryVoltage | 0x80:
                    BatteryVoltageEvent?.Invoke(this, BinaryPrimitives.ReadUInt16LittleEndian(value.AsSpan(1)) / 1000.0);
                    break;
                case CmdSensorTemperatures | 0x80:
                    var temperatures = new double[48];
                    for (int i = 0; i < temperatures.Length; i++)
                    {
                        temperatures[i] = BinaryPrimitives.ReadInt16LittleEndian(value.AsSpan(1 + 2 * i)) / 100.0;
                    }
                    SensorTemperatureEvent?.Invoke(this, temperatures);
                    break;
                case BravodexDataPacket.FloatFormat:
                case BravodexDataPacket.IntFormat:
                    DataEvent?.Invoke(this, new BravodexDataPacket(value));
                    break;
            }
        }

        private class ScanListener : ScanCallback
        {
            private readonly BravodexBluetooth _owner;

            public ScanListener(BravodexBluetooth owner)
            {
                _owner = owner;
            }

            public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
            {
                _owner.OnScanResult(result);
            }

            public override void OnScanFailed(ScanFailure errorCode)
            {
                _owner.Error?.Invoke(_owner, BravodexBluetoothError.ScanFailed);
            }
        }

        private class GattListener : BluetoothGattCallback
        {
            private readonly BravodexBluetooth _owner;

            public GattListener(BravodexBluetooth owner)
            {
                _owner = owner;
            }

            public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
            {
                _owner.OnConnectionStateChange(gatt, status, newState);
            }

            public override void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status)
            {
                _owner._mtu = mtu;
                gatt.DiscoverServices();
            }

            public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
            {
                _owner.OnServicesDiscovered(gatt);
            }

            public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
            {
                _owner.OnNotificationsEnabled(gatt);
            }

            public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
            {
                _owner.OnWriteDone();
            }

            public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                _owner.OnNotification(characteristic.GetValue());
            }
        }
    }
}
