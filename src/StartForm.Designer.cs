using System.ComponentModel;
using System.Windows.Forms;

namespace BvipOpcConfig
{
    partial class StartForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private ListView lvDevices;
        private ColumnHeader colName;
        private ColumnHeader colIP;
        private ColumnHeader colType;
        private Button btnScan;
        private CheckBox chkScanCameraNames;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvDevices = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colIP = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.btnScan = new System.Windows.Forms.Button();
            this.chkScanCameraNames = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lvDevices
            // 
            this.lvDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colIP,
            this.colType});
            this.lvDevices.FullRowSelect = true;
            this.lvDevices.Location = new System.Drawing.Point(12, 12);
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new System.Drawing.Size(460, 300);
            this.lvDevices.TabIndex = 0;
            this.lvDevices.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 180;
            // 
            // colIP
            // 
            this.colIP.Text = "IP";
            this.colIP.Width = 120;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 140;
            // 
            // btnScan
            // 
            this.btnScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnScan.Location = new System.Drawing.Point(12, 324);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(120, 26);
            this.btnScan.TabIndex = 1;
            this.btnScan.Text = "Scan devices...";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // chkScanCameraNames
            // 
            this.chkScanCameraNames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkScanCameraNames.AutoSize = true;
            this.chkScanCameraNames.Location = new System.Drawing.Point(144, 329);
            this.chkScanCameraNames.Name = "chkScanCameraNames";
            this.chkScanCameraNames.TabIndex = 2;
            this.chkScanCameraNames.Text = "Scan camera names";
            // 
            // StartForm
            // 
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.chkScanCameraNames);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.lvDevices);
            this.Name = "StartForm";
            this.Text = "BvipOpcConfig";
            this.Load += new System.EventHandler(this.StartForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
