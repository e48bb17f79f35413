// Stand-in for the DeviceScanLib library: instead of the network it reads the devices listed in
// devices.xml beside the program (see README.md), and answers from them as the devices would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CommonTypes;

namespace DeviceScanLib
{
    /// <summary>
    /// Every call here reloads devices.xml through NetworkDevices, so a change to that file shows
    /// at the next call. ScanDevices builds one record per Device element, in file order. It takes
    /// the type fields from the application configuration, or "--" when the type number is missing
    /// there, and reports progress before each device and 100 at the end. UnknownDeviceScan answers
    /// per address: no device gives an error text, a mismatched login gives "AuthFail", and
    /// otherwise it returns the device's own DeviceType attributes.
    /// </summary>
    internal static class NetworkDevices
    {
        public static List<XmlElement> Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml"));
            return doc.SelectNodes("/Devices/Device").Cast<XmlElement>().ToList();
        }

        public static XmlElement Find(List<XmlElement> devices, string ip)
        {
            return devices.FirstOrDefault(device => device.GetAttribute("ip") == ip);
        }
    }

    public class DeviceScan : IDeviceScan
    {
        private readonly XmlDocument appConfig;

        public event EventHandler<StatusInfoEventArgs> ScanStatusInfoChanged;

        public DeviceScan(XmlDocument appConfig)
        {
            this.appConfig = appConfig;
        }

        public void ScanDevices(ref List<deviceProps> devices)
        {
            List<XmlElement> found = NetworkDevices.Load();
            for (int i = 0; i < found.Count; i++)
            {
                string ip = found[i].GetAttribute("ip");
                OnStatus(100 * i / found.Count, "Scanning " + ip);

                deviceProps device = new deviceProps();
                device.ip = ip;
                device.hwType = found[i].GetAttribute("hwType");
                device.dynamicName = found[i].GetAttribute("dynamicName");
                XmlElement type = (XmlElement)appConfig.SelectSingleNode("//DeviceProperties/DeviceType[@typeNumer = '" + device.hwType + "']");
                Func<string, string> typeValue = attribute => type == null ? "--" : type.GetAttribute(attribute);
                device.name = typeValue("name");
                device.TxRx = typeValue("TxRx");
                device.props = typeValue("props");
                device.ioNumbers = typeValue("ioNumbers");
                devices.Add(device);
            }
            OnStatus(100, found.Count + " devices scanned");
        }

        public int ScanCameraNames(ref List<deviceProps> devices)
        {
            int count = 0;
            List<XmlElement> network = NetworkDevices.Load();
            foreach (deviceProps device in devices)
            {
                XmlElement found = NetworkDevices.Find(network, device.ip);
                if (found == null)
                    continue;
                device.cameraNames = found.SelectNodes("Camera").Cast<XmlNode>().Select(camera => camera.InnerText).ToArray();
                count += device.cameraNames.Length;
            }
            return count;
        }

        private void OnStatus(int progress, string text)
        {
            if (ScanStatusInfoChanged != null)
                ScanStatusInfoChanged(this, new StatusInfoEventArgs { Progress = progress, StatusInfo = text });
        }
    }

    public class UnknownDeviceAuthInfo
    {
        public bool IsPasswordProtected;
        public bool IsCancel;
        public string UserName;
        public string Password;
    }

    public class DeviceTypeInfo
    {
        /// <summary>"AuthFail" for a wrong login, other text for another failure, empty on success.</summary>
        public string Error = "";
        public string TypeNumber;
        public string Name;
        public string TxRx;
        public string Properties;
        public string IoNumbers;
    }

    public class UnknownDeviceScan
    {
        public bool IsPasswordProtectedDevice(string ip)
        {
            XmlElement device = NetworkDevices.Find(NetworkDevices.Load(), ip);
            return device != null && device.HasAttribute("login");
        }

        /// <param name="address">"ip" or "user:password@ip"</param>
        public DeviceTypeInfo GetUnknowDeviceTypeInfo(deviceProps props, string address)
        {
            int at = address.LastIndexOf('@');
            string login = at < 0 ? null : address.Substring(0, at);
            XmlElement device = NetworkDevices.Find(NetworkDevices.Load(), address.Substring(at + 1));
            if (device == null)
                return new DeviceTypeInfo { Error = "No device answers at " + address.Substring(at + 1) };
            if (device.HasAttribute("login") && device.GetAttribute("login") != login)
                return new DeviceTypeInfo { Error = "AuthFail" };

            XmlElement type = (XmlElement)device.SelectSingleNode("DeviceType");
            return new DeviceTypeInfo
            {
                TypeNumber = type.GetAttribute("typeNumer"),
                Name = type.GetAttribute("name"),
                TxRx = type.GetAttribute("TxRx"),
                Properties = type.GetAttribute("props"),
                IoNumbers = type.GetAttribute("ioNumbers")
            };
        }
    }
}
