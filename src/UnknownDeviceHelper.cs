using System.Xml;

namespace BvipOpcConfig
{
    public class UnknownDeviceHelper
    {
        /// <summary>
        /// Adds the type that a device reported to the configuration.
        /// </summary>
        public XmlDocument UpdateDeviceTypeInfoInXML(XmlDocument appConfig, DeviceScanLib.DeviceTypeInfo typeInfo)
        {
            XmlElement deviceType = appConfig.CreateElement("DeviceType");
            deviceType.SetAttribute("typeNumer", typeInfo.TypeNumber);
            deviceType.SetAttribute("name", typeInfo.Name);
            deviceType.SetAttribute("TxRx", typeInfo.TxRx);
            deviceType.SetAttribute("props", typeInfo.Properties);
            deviceType.SetAttribute("ioNumbers", typeInfo.IoNumbers);
            appConfig.SelectSingleNode("//DeviceProperties").AppendChild(deviceType);
            return appConfig;
        }

        /// <summary>
        /// Fills the device's type fields from the configuration; a type it lacks leaves the device as it is.
        /// </summary>
        public CommonTypes.deviceProps GetUpdatedDeviceDetails(XmlDocument appConfig, CommonTypes.deviceProps device)
        {
            XmlElement deviceType = (XmlElement)appConfig.SelectSingleNode("//DeviceProperties/DeviceType[@typeNumer = '" + device.hwType + "']");
            if (deviceType != null)
            {
                device.name = deviceType.GetAttribute("name");
                device.TxRx = deviceType.GetAttribute("TxRx");
                device.props = deviceType.GetAttribute("props");
                device.ioNumbers = deviceType.GetAttribute("ioNumbers");
            }
            return device;
        }
    }
}
