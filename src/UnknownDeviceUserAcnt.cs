/*
 * Exposes the typed login straight from the text boxes. Acknowledged is true only when the dialog
 * was closed with OK, which the designer binds to the OK button and to the Enter key.
 */
using System.Windows.Forms;

namespace BvipOpcConfig
{
    /// <summary>
    /// Asks for the login of a password-protected device.
    /// </summary>
    public partial class UnknownDeviceUserAcnt : Form
    {
        public bool Acknowledged
        {
            get { return DialogResult == DialogResult.OK; }
        }

        public string UserName
        {
            get { return txtUserName.Text; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public UnknownDeviceUserAcnt()
        {
            InitializeComponent();
        }
    }
}
