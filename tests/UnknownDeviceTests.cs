using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace BvipOpcConfig.Tests
{
    public class UnknownDeviceTests
    {
        /// <summary>
        /// Both text boxes are filled before the click, and a null password means the handler
        /// presses Cancel instead of OK.
        /// </summary>
        private static System.Action<UnknownDeviceUserAcnt> Login(string userName, string password)
        {
            return dialog =>
            {
                Ui.Find<TextBox>(dialog, "txtUserName").Text = userName;
                Ui.Find<TextBox>(dialog, "txtPassword").Text = password;
                Ui.Find<Button>(dialog, password == null ? "btnCancel" : "btnOK").PerformClick();
            };
        }

        [Fact]
        public void ClickOnAnUnknownDeviceLearnsItsTypeAndSelectAllRefreshesItsLikes()
        {
            List<string> messages = new List<string>();
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    Ui.ClickRow(scanner, "127.0.0.12");
                    Assert.Equal("Dome 1", Ui.Row(scanner, "127.0.0.12").Cells["Device_Type"].Value);
                    Assert.Equal("1/0/0", Ui.Row(scanner, "127.0.0.12").Cells["Cams_I_Relay_O"].Value);
                    Assert.Equal("--", Ui.Row(scanner, "127.0.0.11").Cells["Device_Type"].Value);
                    // After two clicks, row .11, which showed "--" above, is expected to carry the
                    // type learned from .12 and to be selected.
                    Ui.Find<Button>(scanner, "btnSelectAll").PerformClick();
                    Ui.Find<Button>(scanner, "btnSelectAll").PerformClick();
                    Assert.Equal("Dome 1", Ui.Row(scanner, "127.0.0.11").Cells["Device_Type"].Value);
                    Assert.True(Ui.Selected(scanner, "127.0.0.11"));
                }, messages, Login("service", "secret"));
                Assert.Empty(messages);
                // The learned type is expected in the config as typeNumer 500, named Dome 1, with
                // TxRx TX.
                Assert.NotNull(start.AppConfigDoc.SelectSingleNode("//DeviceProperties/DeviceType[@typeNumer='500' and @name='Dome 1' and @TxRx='TX']"));
            }
        }

        [Fact]
        public void WrongLoginShowsTheLoginMessageAndCancelLeavesTheDevice()
        {
            List<string> messages = new List<string>();
            using (StartForm start = Ui.ShowStartForm())
            {
                Ui.WithScanner(start, scanner =>
                {
                    Ui.ClickRow(scanner, "127.0.0.12");
                    Assert.False(Ui.Selected(scanner, "127.0.0.12"));
                }, messages, Login("service", "wrong"));
                // The failed login adds exactly one message, the auth-fail resource text.
                Assert.Equal(new[] { Resource.UnknownDeviceAuthFail }, messages);
                // This second session appends to the same list, so Assert.Single below shows that
                // cancelling adds no message.
                Ui.WithScanner(start, scanner =>
                {
                    Ui.ClickRow(scanner, "127.0.0.12");
                    Assert.Equal("--", Ui.Row(scanner, "127.0.0.12").Cells["Device_Type"].Value);
                    Assert.False(Ui.Selected(scanner, "127.0.0.12"));
                }, messages, Login("service", null));
                Assert.Single(messages);
                // Neither the failed nor the cancelled attempt may have written a type 500 node.
                Assert.Null(start.AppConfigDoc.SelectSingleNode("//DeviceProperties/DeviceType[@typeNumer='500']"));
            }
        }
    }
}
