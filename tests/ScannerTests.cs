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
                    Assert.Equal("01-VJ8000-myVJ-12-203.0.113.12", Ui.Find<Label>(scanner, "lblNameFormat").Text);
                    Ui.Find<Button>(scanner, "btnAddDevices").PerformClick();
                });
                Assert.Equal("%n-%t-%dn-%ips-%ip", start.DeviceFormat);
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
                    Assert.Equal(new[] { "Encoder 4", "Decoder 1", "--", "--" }, Ui.Column(scanner, "Device_Type"));
                    Assert.Equal(new[] { false, true, false, false }, Ui.Column(scanner, "IP").Select(ip => Ui.Selected(scanner, ip)));
                    Assert.Equal(System.Drawing.Color.Gray, Ui.Row(scanner, "127.0.0.10").Cells["IP"].Style.ForeColor);
                    Ui.Grid(scanner).Refresh();
                    Assert.Contains(Resource.strAlreadyExists, Ui.Row(scanner, "127.0.0.10").Cells["IP"].ToolTipText);
                    Assert.Contains(Resource.strDoesNotYetExist, Ui.Row(scanner, "127.0.0.9").Cells["IP"].ToolTipText);
                    Assert.Equal(100, ((ToolStripProgressBar)Ui.Find<StatusStrip>(scanner, "statusStrip").Items["progressBar"]).Value);
                });
            }
        }

        [Fact]
        public void CameraNamesFillTheTooltipsFromTheFlagAndFromTheButton()
        {
            using (StartForm start = Ui.ShowStartForm())
            {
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
                    Assert.Equal(Resource.btnFoundCameras + "5", ((ToolTip)typeof(ScannerBVIP).GetField("toolTipNameFormat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(scanner)).GetToolTip(button));
                    Assert.False(button.Enabled);
                });
            }
        }
    }
}
