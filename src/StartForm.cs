/*
 * Holds the main window's device list. When the window is shown it loads the device-type
 * configuration from BvipOpcConfig.xml beside the executable. Its scan button opens the
 * ScannerBVIP dialog modally, with this form as parentForm. Scanned devices enter the list through
 * setScannedDevices, which skips any IP already listed and names each new row from DeviceFormat.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace BvipOpcConfig
{
    public partial class StartForm : Form
    {
        #region Property ...
        /// <summary>
        /// The configuration with the known device types, loaded at start.
        /// </summary>
        public XmlDocument AppConfigDoc { get; set; }

        /// <summary>
        /// The format that names the devices added from the scanner.
        /// </summary>
        public string DeviceFormat { get; set; } = "%t_%n";
        #endregion Property ...

        #region Designer ...
        public StartForm()
        {
            InitializeComponent();
        }
        #endregion Designer...

        #region Events ...
        private void StartForm_Load(object sender, EventArgs e)
        {
            AppConfigDoc = new XmlDocument();
            // Only this handler sets AppConfigDoc, so the property stays null until the form has
            // been shown.
            AppConfigDoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BvipOpcConfig.xml"));
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after ShowDialog returns, because closing a
            // modal form only hides it.
            using (ScannerBVIP scanner = new ScannerBVIP(chkScanCameraNames.Checked) { parentForm = this })
                scanner.ShowDialog(this);
        }
        #endregion Events ...

        #region Devices ...
        public void setScannedDevices(List<CommonTypes.deviceProps> scannedDevices, bool replaceExisting)
        {
            if (replaceExisting)
                lvDevices.Items.Clear();

            foreach (CommonTypes.deviceProps device in scannedDevices)
            {
                // Each device is checked against the rows added so far, so an IP that repeats
                // inside one batch is also skipped.
                if (DeviceAlreadyExists(device))
                    continue;
                // Numbers continue from the row count. With two rows kept, the next device gets
                // 03; after a replace has cleared the list, the first gets 01.
                ListViewItem item = lvDevices.Items.Add(getDeviceName(device, lvDevices.Items.Count + 1));
                item.SubItems.Add(device.ip);
                item.SubItems.Add(device.name);
            }
        }

        public bool DeviceAlreadyExists(CommonTypes.deviceProps device)
        {
            return lvDevices.Items.Cast<ListViewItem>().Any(item => item.SubItems[1].Text == device.ip);
        }

        private string getDeviceName(CommonTypes.deviceProps device, int number)
        {
            // %ips must be replaced before %ip, or "%ips" would become the address followed by
            // "s". With the default "%t_%n", Encoder 4 as the first row gives "Encoder 4_01",
            // since "00" pads 1 to 01.
            string name = DeviceFormat.Replace("%n", number.ToString("00"));
            name = name.Replace("%t", device.name);
            name = name.Replace("%dn", device.dynamicName);
            name = name.Replace("%ips", device.ip.Split('.').Last());
            name = name.Replace("%ip", device.ip);
            return name;
        }
        #endregion Devices ...
    }
}
