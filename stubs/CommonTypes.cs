// Stand-in for the CommonTypes library: the scan interface and the device record the scanner uses.
using System;
using System.Collections.Generic;

namespace CommonTypes
{
    /// <summary>
    /// Declares the scan contract and its device record; Get returns the first device with the
    /// given ip, or null.
    /// </summary>
    public interface IDeviceScan
    {
        void ScanDevices(ref List<deviceProps> devices);
        int ScanCameraNames(ref List<deviceProps> devices);
        event EventHandler<StatusInfoEventArgs> ScanStatusInfoChanged;
    }

    public class deviceProps
    {
        public string ip;
        public string hwType;
        public string TxRx;
        public string name;
        public string dynamicName;
        public string props;
        public string ioNumbers;
        public string[] cameraNames;

        public static deviceProps Get(List<deviceProps> devices, string ip)
        {
            return devices.Find(device => device.ip == ip);
        }
    }

    public class StatusInfoEventArgs : EventArgs
    {
        public int? Progress;
        public string StatusInfo;
    }
}
