using System.ComponentModel;
using System.Windows.Forms;

namespace BvipOpcConfig
{
    partial class ScannerBVIP
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Button btnAddDevices;
        private Button btnReplaceDevices;
        private Button btnSelectAll;
        private Button btnExit;
        private Label lblHeaderScan;
        private TextBox txtNameFormat;
        private Label lblNameFormat;
        private Label lblNamingFormat;
        private Label lblExample;
        private DataGridView dvEntries;
        private Button btnScanCamNames;
        private PictureBox pbTooltipWildcards;
        private ToolTip toolTipNameFormat;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScannerBVIP));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnAddDevices = new System.Windows.Forms.Button();
            this.btnReplaceDevices = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lblHeaderScan = new System.Windows.Forms.Label();
            this.txtNameFormat = new System.Windows.Forms.TextBox();
            this.lblNameFormat = new System.Windows.Forms.Label();
            this.lblNamingFormat = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.dvEntries = new System.Windows.Forms.DataGridView();
            this.btnScanCamNames = new System.Windows.Forms.Button();
            this.pbTooltipWildcards = new System.Windows.Forms.PictureBox();
            this.toolTipNameFormat = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dvEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTooltipWildcards)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddDevices
            // 
            resources.ApplyResources(this.btnAddDevices, "btnAddDevices");
            this.btnAddDevices.Image = global::BvipOpcConfig.Resource.Add_16;
            this.btnAddDevices.Name = "btnAddDevices";
            this.btnAddDevices.Click += new System.EventHandler(this.btnAddDevices_Click);
            // 
            // btnReplaceDevices
            // 
            resources.ApplyResources(this.btnReplaceDevices, "btnReplaceDevices");
            this.btnReplaceDevices.Image = global::BvipOpcConfig.Resource.Refresh_16;
            this.btnReplaceDevices.Name = "btnReplaceDevices";
            this.btnReplaceDevices.Click += new System.EventHandler(this.btnReplaceDevices_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Image = global::BvipOpcConfig.Resource._checked;
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Image = global::BvipOpcConfig.Resource.Delete_16;
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblHeaderScan
            // 
            resources.ApplyResources(this.lblHeaderScan, "lblHeaderScan");
            this.lblHeaderScan.Name = "lblHeaderScan";
            // 
            // txtNameFormat
            // 
            resources.ApplyResources(this.txtNameFormat, "txtNameFormat");
            this.txtNameFormat.Name = "txtNameFormat";
            this.txtNameFormat.TextChanged += new System.EventHandler(this.txtNameFormat_TextChanged);
            // 
            // lblNameFormat
            // 
            resources.ApplyResources(this.lblNameFormat, "lblNameFormat");
            this.lblNameFormat.Name = "lblNameFormat";
            // 
            // lblNamingFormat
            // 
            resources.ApplyResources(this.lblNamingFormat, "lblNamingFormat");
            this.lblNamingFormat.Name = "lblNamingFormat";
            // 
            // lblExample
            // 
            resources.ApplyResources(this.lblExample, "lblExample");
            this.lblExample.Name = "lblExample";
            // 
            // dvEntries
            // 
            this.dvEntries.AllowUserToAddRows = false;
            this.dvEntries.AllowUserToDeleteRows = false;
            this.dvEntries.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dvEntries.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(this.dvEntries, "dvEntries");
            this.dvEntries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dvEntries.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dvEntries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dvEntries.MultiSelect = false;
            this.dvEntries.Name = "dvEntries";
            this.dvEntries.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dvEntries.ShowCellToolTips = false;
            this.dvEntries.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dvEntries.StandardTab = true;
            this.dvEntries.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvEntries_CellClick);
            this.dvEntries.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvEntries_CellClick);
            this.dvEntries.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dvEntries_ColumnHeaderMouseClick);
            this.dvEntries.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvEntries_CellMouseEnter);
            this.dvEntries.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dvEntries_CellFormatting);
            this.dvEntries.SelectionChanged += new System.EventHandler(this.dvEntries_SelectionChanged);
            this.dvEntries.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dvEntries_SortCompare);
            this.dvEntries.Sorted += new System.EventHandler(this.dvEntries_Sorted);
            // 
            // btnScanCamNames
            // 
            resources.ApplyResources(this.btnScanCamNames, "btnScanCamNames");
            this.btnScanCamNames.Image = global::BvipOpcConfig.Resource.Fernglas_16;
            this.btnScanCamNames.Name = "btnScanCamNames";
            this.btnScanCamNames.Click += new System.EventHandler(this.btnScanCamNames_Click);
            // 
            // pbTooltipWildcards
            // 
            resources.ApplyResources(this.pbTooltipWildcards, "pbTooltipWildcards");
            this.pbTooltipWildcards.Image = global::BvipOpcConfig.Resource.Help_16;
            this.pbTooltipWildcards.Name = "pbTooltipWildcards";
            this.pbTooltipWildcards.TabStop = false;
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.statusLabel});
            this.statusStrip.Name = "statusStrip";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Value = 50;
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabel.Name = "statusLabel";
            // 
            // ScannerBVIP
            // 
            this.AcceptButton = this.btnReplaceDevices;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.pbTooltipWildcards);
            this.Controls.Add(this.btnScanCamNames);
            this.Controls.Add(this.dvEntries);
            this.Controls.Add(this.lblExample);
            this.Controls.Add(this.lblNamingFormat);
            this.Controls.Add(this.lblNameFormat);
            this.Controls.Add(this.txtNameFormat);
            this.Controls.Add(this.lblHeaderScan);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnReplaceDevices);
            this.Controls.Add(this.btnAddDevices);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScannerBVIP";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ScannerBVIP_Load);
            this.Shown += new System.EventHandler(this.ScannerBVIP_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScannerBVIP_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dvEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTooltipWildcards)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;
    }
}
