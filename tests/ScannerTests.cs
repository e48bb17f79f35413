using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BvipOpcConfig.Tests
{
    public class ScannerTests
    {
        [Fact]
        public void StartLoadsTheConfiguration()
        {
            using (StartForm start = Ui.ShowStartForm())
                Assert.NotEmpty(start.AppConfigDoc.SelectNodes("//DeviceProperties/DeviceType[@typeNumer]"));
        }

        [Fact]
        public void NameFormatShowsItsPreviewAndNamesTheAddedDevices()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    Ui.Find<TextBox>(scanner, "txtNameFormat").Text = "%n-%t-%dn-%ips-%ip";
                    // The preview renders the format with sample values that belong to none of the
                    // scanned devices.
                    Assert.Equal("01-VJ8000-myVJ-12-203.0.113.12", Ui.Find<Label>(scanner, "lblNameFormat").Text);
                    Ui.Find<Button>(scanner, "btnAddDevices").PerformClick();
                });
                Assert.Equal("%n-%t-%dn-%ips-%ip", start.DeviceFormat);
                // For the first added device, the format gives 01, Encoder 4, Entrance, the last
                // octet 10 and the full address, joined by the literal dashes. The format is also
                // kept on the main window as DeviceFormat.
                Assert.Equal(new[] { "01-Encoder 4-Entrance-10-127.0.0.10", "02-Decoder 1-Yard-9-127.0.0.9" }, Ui.Names(start));
            }
        }

        [Fact]
        public void ScanShowsEachDeviceAndMarksExistingAndUnknownOnes()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                start.setScannedDevices(new List<CommonTypes.deviceProps> { new CommonTypes.deviceProps { ip = "127.0.0.10", name = "Encoder 4" } }, false);
                Ui.WithScanner(start, scanner =>
                {
                    Assert.Equal(Resource.messNumberOfDevicesFound.Replace("{0}", "4"), Ui.Find<Label>(scanner, "lblHeaderScan").Text);
                    Assert.Equal(new[] { "127.0.0.10", "127.0.0.9", "127.0.0.11", "127.0.0.12" }, Ui.Column(scanner, "IP"));
                    // Types that are missing from the configuration show as "--", the value the
                    // stub fills in for them.
                    Assert.Equal(new[] { "Encoder 4", "Decoder 1", "--", "--" }, Ui.Column(scanner, "Device_Type"));
                    Assert.Equal(new[] { false, true, false, false }, Ui.Column(scanner, "IP").Select(ip => Ui.Selected(scanner, ip)));
                    Assert.Equal(System.Drawing.Color.Gray, Ui.Row(scanner, "127.0.0.10").Cells["IP"].Style.ForeColor);
                    Ui.Grid(scanner).Refresh();
                    Assert.Contains(Resource.strAlreadyExists, Ui.Row(scanner, "127.0.0.10").Cells["IP"].ToolTipText);
                    Assert.Contains(Resource.strDoesNotYetExist, Ui.Row(scanner, "127.0.0.9").Cells["IP"].ToolTipText);
                    // The stub's last status report carries 100, which the progress bar shows.
                    Assert.Equal(100, ((ToolStripProgressBar)Ui.Find<StatusStrip>(scanner, "statusStrip").Items["progressBar"]).Value);
                });
            }
        }

        [Fact]
        public void CameraNamesFillTheTooltipsFromTheFlagAndFromTheButton()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                // With the flag set, the camera tooltips are filled as soon as the scanner opens,
                // and the button that would fetch them is disabled.
                Ui.Find<CheckBox>(start, "chkScanCameraNames").Checked = true;
                Ui.WithScanner(start, scanner =>
                {
                    Assert.Equal("Door,Hall", Ui.Row(scanner, "127.0.0.10").Cells["Cams_I_Relay_O"].ToolTipText);
                    Assert.False(Ui.Find<Button>(scanner, "btnScanCamNames").Enabled);
                });
                Ui.Find<CheckBox>(start, "chkScanCameraNames").Checked = false;
                Ui.WithScanner(start, scanner =>
                {
                    Button button = Ui.Find<Button>(scanner, "btnScanCamNames");
                    Assert.Equal("", Ui.Row(scanner, "127.0.0.9").Cells["Cams_I_Relay_O"].ToolTipText);
                    button.PerformClick();
                    Assert.Equal("Gate", Ui.Row(scanner, "127.0.0.9").Cells["Cams_I_Relay_O"].ToolTipText);
                    // The button's tooltip shows the total count of cameras over all devices, 5
                    // here. The ToolTip is a private field, so it is read by reflection.
                    Assert.Equal(Resource.btnFoundCameras + "5", ((ToolTip)typeof(ScannerBVIP).GetField("toolTipNameFormat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(scanner)).GetToolTip(button));
                    Assert.False(button.Enabled);
                });
            }
        }

        [Fact]
        public void SelectAllTogglesTheKnownDevicesOnly()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    Button button = Ui.Find<Button>(scanner, "btnSelectAll");
                    // Both known devices start selected, so the button first offers to deselect
                    // all.
                    Assert.Equal(Resource.btnTextDeselectAll, button.Text);
                    button.PerformClick();
                    Assert.Equal(Resource.btnTextSelectAll, button.Text);
                    Assert.DoesNotContain(true, Ui.Column(scanner, "IP").Select(ip => Ui.Selected(scanner, ip)));
                    button.PerformClick();
                    // Selecting all again leaves out the two "--" devices.
                    Assert.Equal(new[] { true, true, false, false }, Ui.Column(scanner, "IP").Select(ip => Ui.Selected(scanner, ip)));
                });
            }
        }

        [Fact]
        public void AddAppendsNewDevicesReplaceReplacesTheListAndExitLeavesIt()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                // The first session adds the two preselected devices with the default format.
                Ui.WithScanner(start, scanner => Ui.Find<Button>(scanner, "btnAddDevices").PerformClick());
                Ui.WithScanner(start, scanner =>
                {
                    Ui.Find<Button>(scanner, "btnSelectAll").PerformClick();
                    // Whatever this session selects, both known IPs are already listed, so
                    // setScannedDevices skips them and the names stay as they were after the first
                    // session.
                    Ui.Find<Button>(scanner, "btnAddDevices").PerformClick();
                });
                Assert.Equal(new[] { "Encoder 4_01", "Decoder 1_02" }, Ui.Names(start));
                Ui.WithScanner(start, scanner =>
                {
                    // Exit leaves the list as it is, even with a row clicked.
                    Ui.ClickRow(scanner, "127.0.0.9");
                    Ui.Find<Button>(scanner, "btnExit").PerformClick();
                });
                Assert.Equal(2, Ui.Names(start).Length);
                Ui.WithScanner(start, scanner =>
                {
                    Ui.ClickRow(scanner, "127.0.0.9");
                    Ui.Find<Button>(scanner, "btnReplaceDevices").PerformClick();
                });
                // Replace clears the list before adding, so the clicked Decoder 1 is renumbered
                // 01.
                Assert.Equal(new[] { "Decoder 1_01" }, Ui.Names(start));
            }
        }

        [Fact]
        public void HeaderClickSortsTheGridAndTheDeviceList()
        {
            List<string> messages = new List<string>();
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    Ui.ClickHeader(scanner, "IP");
                    // Addresses sort by number part by part, so 9 comes before 10; a second click
                    // reverses the order.
                    Assert.Equal(new[] { "127.0.0.9", "127.0.0.10", "127.0.0.11", "127.0.0.12" }, Ui.Column(scanner, "IP"));
                    Ui.ClickHeader(scanner, "IP");
                    Assert.Equal(new[] { "127.0.0.12", "127.0.0.11", "127.0.0.10", "127.0.0.9" }, Ui.Column(scanner, "IP"));
                    Ui.ClickHeader(scanner, "Device_Name");
                    // The grid is left sorted by device name when the export key Ctrl+Shift+E is
                    // sent.
                    Assert.Equal(new[] { "Entrance", "Lobby", "Office", "Yard" }, Ui.Column(scanner, "Device_Name"));
                    Ui.Call(scanner, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.E));
                }, messages);
            }
            Assert.Equal(new[] { "BVIP10", "BVIP11", "BVIP12", "BVIP9" }, File.ReadAllLines(@"c:\bvipCameras.txt").Select(line => line.Split(' ')[0].Trim()));
        }

        [Fact]
        public void SortCompareOrdersAddressesAndTypeNumbersByNumber()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    DataGridView grid = Ui.Grid(scanner);
                    System.Func<string, string, string, int> compare = (column, value1, value2) =>
                    {
                        DataGridViewSortCompareEventArgs args = new DataGridViewSortCompareEventArgs(grid.Columns[column], value1, value2, 0, 1);
                        Ui.Call(scanner, "dvEntries_SortCompare", grid, args);
                        Assert.True(args.Handled);
                        return System.Math.Sign(args.SortResult);
                    };
                    // Each call passes the two values to the form's own SortCompare handler and
                    // keeps only the sign of the result. Addresses compare part by part as
                    // numbers, ports compare as numbers, and an address without a port sorts
                    // before the same address with one.
                    Assert.Equal(-1, compare("IP", "10.0.0.9", "10.0.0.10"));
                    Assert.Equal(-1, compare("IP", "10.0.0.1:80", "10.0.0.1:443"));
                    Assert.Equal(-1, compare("IP", "10.0.0.1", "10.0.0.1:80"));
                    // An IPv6 address is ordered as text here, so "9" comes after "10".
                    Assert.Equal(1, compare("IP", "fe80::9", "fe80::10"));
                    // Type numbers compare as numbers, so 100 comes after 99; a number against
                    // text falls back to string.Compare.
                    Assert.Equal(1, compare("HW_Type", "100", "99"));
                    Assert.Equal(System.Math.Sign(string.Compare("100", "Decoder")), compare("HW_Type", "100", "Decoder"));
                    Assert.Equal(-1, compare("Device_Name", "Entrance", "Yard"));
                });
            }
        }

        [Fact]
        public void ExportWritesTheDevicesAsTextAndAsHtml()
        {
            List<string> messages = new List<string>();
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    // Ctrl+Shift+E writes the text export and Ctrl+Shift+H the HTML export. Each
                    // shows a message box, which WithScanner closes and records.
                    Ui.Call(scanner, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.E));
                    Ui.Call(scanner, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.H));
                }, messages);
            }
            // The recorded texts are the two export messages with the file paths filled in, in
            // that order.
            Assert.Equal(new[] { string.Format(Resource.messCamerasExportedTo, @"c:\bvipCameras.txt"), string.Format(Resource.messCamerasExportedTo, @"c:\bvipCameras.html") }, messages);
            // A text line holds tab-separated fields, among them the camera name BVIP10 1 and a
            // link that carries the type and the device name with H.264.
            Assert.Contains("\tBVIP10 1\t\thttp://127.0.0.10?Type=BVIP&info=Encoder 4-H.264\r\n", File.ReadAllText(@"c:\bvipCameras.txt"));
            string html = File.ReadAllText(@"c:\bvipCameras.html");
            // The HTML table gives the second device the row number 2.
            Assert.Contains("<td class=text>2</td><td class=text>Decoder 1&nbsp;", html);
            Assert.Contains("href='http://127.0.0.9/settingsmain.htm'", html);
        }
    }
}
