/*
 * Scans the network for devices, lists them in a grid and hands the ticked ones back to
 * parentForm. Load builds the scanner from parentForm's XML configuration and sets up the grid
 * columns, and Shown runs the scan and adds one row per result. Ticking a row of an unknown
 * hardware type queries the device, possibly after asking for credentials, and can rewrite the
 * configuration document. The deviceDetails list and the grid rows are kept in step: rows are
 * matched to entries by IP (and hardware type), and the list is reordered after each sort.
 * parentForm must be assigned before the form loads, because Load reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using Bis.Core;

namespace BvipOpcConfig
{
    public partial class ScannerBVIP : Form
    {
        #region Var ...
        /// <summary>
        /// Set by the constructor; when true, ScanDevices also fetches camera names right after the
        /// rows are added.
        /// </summary>
        private bool scanCameraNames;
        #endregion Var ...

        #region Declaration ...
        /// <summary>
        /// Supplies the configuration document and the name format, and receives the chosen
        /// devices; Load, IsKnownDevice and addDeviceToView dereference it.
        /// </summary>
        public StartForm parentForm;
        /// <summary>
        /// Created in ScannerBVIP_Load; ScanDevices and ScanCameraNames depend on it, so neither
        /// may run before Load.
        /// </summary>
        private CommonTypes.IDeviceScan deviceScan;
        /// <summary>
        /// Scan results, filled by reference; UpdateGrid replaces entries in place and
        /// dvEntries_Sorted rebuilds the list in grid row order.
        /// </summary>
        private List<CommonTypes.deviceProps> deviceDetails = new List<CommonTypes.deviceProps>();
        #endregion Declaration ...

        #region Property ...
        /// <summary>
        /// Tracks which action the select-all button offers: true means it offers "deselect all".
        /// The setter changes only the button's text and image, never the rows.
        /// </summary>
        public bool SelectionState
        {
            get
            {
                return selectionState;
            }
            set
            {
                selectionState = value;
                if (selectionState)
                {
                    btnSelectAll.Text = Resource.btnTextDeselectAll;
                    btnSelectAll.Image = Resource._checked;
                }
                else
                {
                    btnSelectAll.Text = Resource.btnTextSelectAll;
                    btnSelectAll.Image = Resource._unchecked;
                }
            }
        }
        /// <summary>
        /// Starts as true to match the "deselect all" text that Load puts on the button.
        /// </summary>
        private bool selectionState = true;

        /// <summary>
        /// The getter is a majority vote over rows of known hardware types, and rows of unknown
        /// types are ignored. With 3 known rows of which 2 are ticked it returns true; with 1 of 2
        /// ticked it returns false.
        /// </summary>
        private bool ItemsSelected
        {
            get
            {
                int numRowsSelected = 0;
                int numRowsDeselected = 0;
                for (int i = 0; i < dvEntries.Rows.Count; i++)
                {
                    if (IsKnownDevice(dvEntries.Rows[i].Cells["HW_Type"].Value.ToString()))
                    {
                        if ((bool)dvEntries.Rows[i].Cells["Selection"].Value)
                            numRowsSelected += 1;
                        else
                            numRowsDeselected += 1;
                    }
                }
                // A tie counts as not selected, so a grid with no known rows yields false.
                return (numRowsSelected > numRowsDeselected);
            }
            set
            {
                using (new AutoWaitCursor())
                {
                    for (int i = 0; i < dvEntries.Rows.Count; i++)
                    {
                        // While selecting, rows of unknown hardware types are forced unticked, so
                        // select-all does not start the credential queries that ticking a single
                        // row can. Deselecting clears every row.
                        if (value && !IsKnownDevice(dvEntries.Rows[i].Cells["HW_Type"].Value.ToString()))
                            dvEntries.Rows[i].Cells["Selection"].Value = false;
                        else
                            dvEntries.Rows[i].Cells["Selection"].Value = value;

                        // Only while selecting: rows whose device type still shows "--" and whose
                        // HW_Type is not 99999 are refreshed through UpdateFromRecentList.
                        if (value &&
                            (dvEntries.Rows[i].Cells["Device_Type"].Value.ToString() == "--") &&
                            (dvEntries.Rows[i].Cells["HW_Type"].Value.ToString() != "99999"))
                            UpdateFromRecentList(i);
                    }
                }
            }
        }
        #endregion Property ...

        #region Device Functions ...
        /// <summary>
        /// Runs the scan, appends one row per result, then optionally adds camera names, updates
        /// the header count and syncs the select-all button.
        /// </summary>
        private void ScanDevices()
        {
            // The scanner fills deviceDetails through the ref argument; the grid is built from
            // whatever list it leaves there.
            deviceScan.ScanDevices(ref deviceDetails);

            foreach (CommonTypes.deviceProps device in deviceDetails)
                addDeviceToView(device);

            // After the rows exist, so that their camera tooltips can be set.
            if (scanCameraNames)
                ScanCameraNames();

            setLblHeaderScan(String.Format(Resource.messNumberOfDevicesFound, deviceDetails.Count));
            // Rows start ticked or unticked according to addDeviceToView, so the button state is
            // derived from them afterwards rather than assumed.
            SelectionState = ItemsSelected;
        }
        #endregion Device Functions ...

        #region Designer ...
        /// <summary>
        /// InitializeComponent must run first, because it creates every control; the flag is only
        /// stored here, and the scan itself waits until Shown.
        /// </summary>
        public ScannerBVIP(bool scanCameraNames)
        {
            InitializeComponent();
            this.scanCameraNames = scanCameraNames;
        }
        #endregion Designer...

        #region Events ...
        /// <summary>
        /// Prepares the form before it is shown: creates the scanner, fills the name format and its
        /// preview, sets the tooltips and lays out the grid columns.
        /// </summary>
        private void ScannerBVIP_Load(object sender, EventArgs e)
        {
            System.Xml.XmlDocument doc = parentForm.AppConfigDoc;
            
            deviceScan = new DeviceScanLib.DeviceScan(doc);
            // Subscribing here, before Shown starts the scan, lets progress and status reach the
            // status strip during the first scan.
            deviceScan.ScanStatusInfoChanged += deviceScan_ScanStatusInfoChanged;
            
            txtNameFormat.Text = parentForm.DeviceFormat;
            lblNameFormat.Text = getFormattedString(txtNameFormat.Text);
            lblHeaderScan.Text = Resource.lblScanScanning;
            btnSelectAll.Text = Resource.btnTextDeselectAll;


            // tooltip
            toolTipNameFormat.ShowAlways = true;
            toolTipNameFormat.SetToolTip(txtNameFormat, Resource.toolTipNameFormat);
            toolTipNameFormat.SetToolTip(pbTooltipWildcards, Resource.toolTipNameFormat);
            // The columns must exist before ScanDevices adds rows, since addDeviceToView passes
            // cell values positionally in this column order.
            setGridViewLayout();
            Thread.Sleep(100);
        }

        /// <summary>
        /// Progress is optional: a null value leaves the bar unchanged, while the status text is
        /// always replaced.
        /// </summary>
        private void deviceScan_ScanStatusInfoChanged(object sender, CommonTypes.StatusInfoEventArgs e)
        {
            if (e.Progress != null)
                progressBar.Value = (int)e.Progress;

            this.statusLabel.Text = e.StatusInfo;
        }

        /// <summary>
        /// Rebuilds the grid's columns. Resource.scanResultsHeader must split on '|' into at least
        /// eight headers, one per column. The column order here must match the argument order of
        /// Rows.Add in addDeviceToView.
        /// </summary>
        private void setGridViewLayout()
        {
            dvEntries.Rows.Clear();

            string[] resultHeader = Resource.scanResultsHeader.Split('|');
            
            dvEntries.RowHeadersVisible = false;
            dvEntries.EnableHeadersVisualStyles = false;
            dvEntries.Columns.Clear();

            // The false argument makes the checkbox two-state, so cell values are plain bools,
            // which every (bool) cast on "Selection" relies on.
            DataGridViewCheckBoxColumn columnSelection = new DataGridViewCheckBoxColumn(false);
            columnSelection.HeaderText = resultHeader[0];
            columnSelection.Name = "Selection";
            dvEntries.Columns.Add(columnSelection);
            dvEntries.Columns.Add("IP", resultHeader[1]);
            dvEntries.Columns.Add("HW_Type", resultHeader[2]);
            dvEntries.Columns.Add("TX_RX", resultHeader[3]);
            dvEntries.Columns.Add("Device_Type", resultHeader[4]);
            dvEntries.Columns.Add("Device_Name", resultHeader[5]);
            dvEntries.Columns.Add("Properties", resultHeader[6]);
            dvEntries.Columns.Add("Cams_I_Relay_O", resultHeader[7]);
            dvEntries.Columns["Selection"].Width = 20;

            for (int i = 0; i < dvEntries.Columns.Count; i++)
            {
                // Sorted in dvEntries_ColumnHeaderMouseClick, as Mono's automatic sort skips SortCompare.
                dvEntries.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
                // Every column, the checkbox included, is read-only; ticks change only through
                // code such as dvEntries_CellClick and the ItemsSelected setter.
                dvEntries.Columns[i].ReadOnly = true;

                // All columns except the last size to their content; the last one, Cams_I_Relay_O,
                // keeps its own width.
                if (i < ( dvEntries.Columns.Count - 1))
                    dvEntries.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// Finds the deviceDetails entry whose ip and hwType both equal the row's IP and HW_Type
        /// cells, and returns the first match or null. UpdateGrid writes the new hwType into the
        /// row as well, so the match still works after a device type has been queried.
        /// </summary>
        public CommonTypes.deviceProps GetSelectedDevice(int deviceIndex)
        {
            CommonTypes.deviceProps selectedDevice = null;
            var matchingDevices = deviceDetails
                .Where(device => device.ip == dvEntries.Rows[deviceIndex].Cells["IP"].Value.ToString() && device.hwType == dvEntries.Rows[deviceIndex].Cells["HW_Type"].Value.ToString());
            
            if (matchingDevices.Count() >= 1)
                selectedDevice = matchingDevices.First();

            return selectedDevice;
        }

        /// <summary>
        /// Collects the entries behind all ticked rows in grid order, drops rows with no matching
        /// entry, and passes the list to the parent together with the replace flag.
        /// </summary>
        private void setScannedDevices(bool replaceExisting)
        {
            List<CommonTypes.deviceProps> scannedDevices = new List<CommonTypes.deviceProps>();

			for (int i = 0; i < dvEntries.Rows.Count; i++)
			{
                if ((bool)dvEntries.Rows[i].Cells["Selection"].Value)
                {
                    CommonTypes.deviceProps selectedDevice = GetSelectedDevice(i);
                    if (selectedDevice != null)
                        scannedDevices.Add(selectedDevice);
                }
			}

            parentForm.setScannedDevices(scannedDevices, replaceExisting);
        }

		/// <summary>
		/// Adds the ticked devices without replacing the parent's existing ones, then closes the
		/// form.
		/// </summary>
		private void btnAddDevices_Click(object sender, EventArgs e)
		{
            setScannedDevices(false);
			Close();
		}

		/// <summary>
		/// Replaces the parent's devices with the ticked ones; as the form's AcceptButton, this
		/// also runs on Enter.
		/// </summary>
		private void btnReplaceDevices_Click(object sender, EventArgs e)
		{
            setScannedDevices(true);
			Close();
		}

		/// <summary>
		/// Sorts the rows ascending by the TX_RX column; the grid then raises SortCompare for each
		/// comparison and Sorted afterwards, so deviceDetails follows the new order.
		/// </summary>
		private void sortForEncoder()
		{
			dvEntries.Sort(dvEntries.Columns["TX_RX"], System.ComponentModel.ListSortDirection.Ascending);
		}

        /// <summary>
        /// Flips all rows to the opposite of the current state, then reads the state back from the
        /// rows. Example: with the button offering "deselect all" (true), every row is unticked,
        /// the majority becomes false and the button then offers "select all".
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            ItemsSelected = !SelectionState;
            SelectionState = ItemsSelected;
        }

        private void btnExit_Click(object sender, EventArgs e)
		{
			// Also reached through Escape, as btnExit is the form's CancelButton.
			Close();
		}
        
        private void dvEntries_SelectionChanged(object sender, EventArgs e)
        {
            // Removes the highlight of the current row, so the grid shows state only through the
            // ticks and the gray or black text.
            dvEntries.CurrentRow.Selected = false;
        }

        /// <summary>
        /// Runs the camera-name scan on demand and reports the time taken in whole seconds,
        /// rounded.
        /// </summary>
        private void btnScanCamNames_Click(object sender, EventArgs e)
        {
            using (new AutoWaitCursor())
            {
                DateTime begin = DateTime.Now;
                ScanCameraNames();
                this.statusLabel.Text = string.Format(Resource.ScanningCompletedAfter0Seconds, Math.Round((DateTime.Now - begin).TotalSeconds));
            }
        }

        /// <summary>
        /// Adds camera names to deviceDetails, copies them into row tooltips and shows the camera
        /// count in the button's tooltip. Disabling the button keeps the scan to one run per form,
        /// whether it was started automatically or by hand.
        /// </summary>
        private void ScanCameraNames()
        {
            int cameraCount = deviceScan.ScanCameraNames(ref deviceDetails);
            SetToolTipForCameraNames();
            toolTipNameFormat.SetToolTip(btnScanCamNames, Resource.btnFoundCameras + cameraCount.ToString());
            btnScanCamNames.Enabled = false;
        }

        /// <summary>
        /// For each row, finds the device by IP and sets the camera column's tooltip to its names
        /// joined by commas, for example ["A","B"] gives "A,B". Rows whose device has no camera
        /// names keep their current tooltip.
        /// </summary>
        private void SetToolTipForCameraNames()
        {
            foreach (DataGridViewRow row in dvEntries.Rows)
            {
                CommonTypes.deviceProps device = CommonTypes.deviceProps.Get(deviceDetails, (row.Cells["IP"].Value.ToString()));
                if (device.cameraNames != null)
                {
                    string allCams = "";
                    for (int i = 0; i < device.cameraNames.Length; ++i)
                        allCams += i == 0 ? device.cameraNames[i] : "," + device.cameraNames[i];
                    row.Cells["Cams_I_Relay_O"].ToolTipText = allCams; 
                }
            }
        }

        /// <summary>
        /// Handles clicks and, through the designer wiring, the end of cell edits as well. Header
        /// clicks (row index -1) are ignored. The click flips the current row's tick; a new tick on
        /// an unknown type is kept only if the device query succeeds, and known rows showing "--"
        /// are refreshed. The button state is recomputed after every click.
        /// </summary>
        private void dvEntries_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
                return;

            dvEntries.CurrentRow.Cells["Selection"].Value = !(bool)dvEntries.CurrentRow.Cells["Selection"].Value;
            if ((bool)dvEntries.CurrentRow.Cells["Selection"].Value)
            {
                // Selecting an unknown device queries its type, which may ask for credentials.
                // A cancelled or failed query leaves the row unselected.
                if (!IsKnownDevice(dvEntries.CurrentRow.Cells["HW_Type"].Value.ToString()))
                    dvEntries.CurrentRow.Cells["Selection"].Value = UpdateUnknowDeviceDetails(e.RowIndex);
               
                else if ((dvEntries.CurrentRow.Cells["Device_Type"].Value.ToString() == "--") &&
                    (dvEntries.CurrentRow.Cells["HW_Type"].Value.ToString() != "99999"))
                    UpdateFromRecentList(e.RowIndex);
            }
            SelectionState = ItemsSelected;
        }

        /// <summary>
        /// Builds the preview by replacing each placeholder with a fixed sample value. "%ips" must
        /// be replaced before "%ip"; in the reverse order "%ips" would turn into the sample address
        /// followed by "s" instead of "12".
        /// </summary>
        private string getFormattedString(string unformatted)
        {
            string formatted = unformatted.Replace("%n", "01");
            formatted = formatted.Replace("%t", "VJ8000");
            formatted = formatted.Replace("%dn", "myVJ");
            formatted = formatted.Replace("%ips", "12");
            formatted = formatted.Replace("%ip", "203.0.113.12");
            return formatted;
        }

        /// <summary>
        /// Each edit updates the preview and writes the format straight back to the parent, so the
        /// change stays even if the form is closed with Exit.
        /// </summary>
        private void txtNameFormat_TextChanged(object sender, EventArgs e)
        {
            lblNameFormat.Text = getFormattedString(txtNameFormat.Text);
            parentForm.DeviceFormat = txtNameFormat.Text;
        }

        /// <summary>
        /// The form's KeyPreview lets these shortcuts work whatever control has focus. Ctrl+Shift+E
        /// writes a tab-separated list and Ctrl+Shift+H writes an HTML table. Both export every
        /// scanned device, ticked or not, in deviceDetails order, which follows the last grid sort.
        /// </summary>
        private void ScannerBVIP_KeyDown(object sender, KeyEventArgs e)
        {
            // Exporting a list from the grid View
            if (e.Control && e.Shift && e.KeyCode == Keys.E)
            {
                string text = "";
                try
                {
                    for (int i = 0; i < deviceDetails.Count; i++)
                    {
                        string ip = this.deviceDetails[i].ip;
                        string info = this.deviceDetails[i].name + "-" + this.deviceDetails[i].props;
                        string lastOctet = "";
                        if (ip.Split('.').Length > 2)
                            lastOctet = ip.Split('.')[3];

                        text += "\tBVIP" + lastOctet + " 1\t\thttp://" + ip + "?Type=BVIP&info=" + info + "\r\n";
                    }

                    // Overwrites any existing file; a write error goes to the catch, which shows
                    // it and skips the success message.
                    writeTextToDisk(@"c:\bvipCameras.txt", text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                    return;
                }
                MessageBox.Show(this, String.Format(Resource.messCamerasExportedTo, @"c:\bvipCameras.txt"));
            }
            // Exporting a list from the grid View to html format
            if (e.Control && e.Shift && e.KeyCode == Keys.H)
            {
                // Starts a bare body, a style block and the table header; no html or head elements
                // are written.
                string text = @"<body vlink=green alink=red bgcolor=#c0c0c0 link=green>
								<style>.text {font:bold arial 11px } a { text-decoration:none}</style>
								<h2>Scanned BVIP-Devices</h2><br><table border=0>";
                try
                {
                    for (int i = 0; i < deviceDetails.Count; i++)
                    {
                        // Values are HTML-encoded before insertion, so characters such as < or &
                        // in names or properties do not break the markup.
                        string ip = System.Net.WebUtility.HtmlEncode(this.deviceDetails[i].ip);
                        string name = System.Net.WebUtility.HtmlEncode(this.deviceDetails[i].name);
                        string props = System.Net.WebUtility.HtmlEncode(this.deviceDetails[i].props);
                        // Rows are numbered from 1 in the first cell.
                        text += "<tr><td class=text>" + (i + 1).ToString() + "</td><td class=text>" + name + "&nbsp;&nbsp;&nbsp;&nbsp;</td>";
                        text += "<td class=text>" + props + "&nbsp;&nbsp;&nbsp;&nbsp;</td>";
                        text += "<td><a target='_blank' href='http://" + ip + "' class=link>" + ip + "</a>&nbsp;&nbsp;&nbsp;&nbsp;</td>";
                        // The second link opens the settings page at the same device address.
                        text += "<td><a target='_blank'  href='http://" + ip + "/settingsmain.htm' class=link>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Settings</a></td></tr>";
                    }
                    text += "</table>";

                    writeTextToDisk(@"c:\bvipCameras.html", text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                    return;
                }
                MessageBox.Show(this, String.Format(Resource.messCamerasExportedTo, @"c:\bvipCameras.html"));
            }
        }

        /// <summary>
        /// Scanning here rather than in Load lets the window appear before the blocking scan
        /// starts, with a wait cursor shown meanwhile. Afterwards the status shows the elapsed
        /// seconds and the progress bar is set to 100.
        /// </summary>
        private void ScannerBVIP_Shown(object sender, EventArgs e)
        {
            using (new AutoWaitCursor())
            {
                DateTime begin = DateTime.Now;
                ScanDevices();
                this.statusLabel.Text = string.Format(Resource.ScanningCompletedAfter0Seconds, Math.Round((DateTime.Now - begin).TotalSeconds));
                progressBar.Value = 100;
            }
        }
        #endregion Events ...

        #region Helper ...
        /// <summary>
        /// Sets the header text and also resets the form's cursor to the default.
        /// </summary>
        private void setLblHeaderScan(string text)
        {
            lblHeaderScan.Text = text;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the name into the first row whose IP matches and stops there; if no row matches,
        /// nothing changes.
        /// </summary>
        private void setDynamicDeviceNames(string ip, string text)
        {
            foreach (DataGridViewRow row in dvEntries.Rows)
            {
                if (row.Cells["IP"].Value.ToString() == ip)
                {
                    row.Cells["Device_Name"].Value = text;
                    return;
                }
            }
        }

        /// <summary>
        /// Appends a row in column order: tick, IP, hardware type, TX/RX, device type name, dynamic
        /// name, properties, I/O numbers. Devices the parent already has are unticked and gray; new
        /// ones are ticked only if their hardware type is known, and are black.
        /// dvEntries_CellFormatting reads this text color to choose the IP tooltip.
        /// </summary>
        private void addDeviceToView(CommonTypes.deviceProps props)
        {
            bool deviceExist = parentForm.DeviceAlreadyExists(props);

            int rIdx = dvEntries.Rows.Add(true, props.ip, props.hwType, props.TxRx, props.name, props.dynamicName, props.props, props.ioNumbers);
            // The true passed to Rows.Add is only a placeholder; these lines set the real tick
            // value.
            dvEntries.Rows[rIdx].Cells["Selection"].Value = !deviceExist;
            if (!deviceExist)
                dvEntries.Rows[rIdx].Cells["Selection"].Value = IsKnownDevice(props.hwType);

            foreach (DataGridViewCell cell in dvEntries.Rows[rIdx].Cells)
            {
                cell.Style.ForeColor = deviceExist ? Color.Gray : Color.Black;
            }
        }

        private bool IsKnownDevice(string HardwareType)
        {
            // A type counts as known when the parent's configuration document holds at least one
            // DeviceType node whose typeNumer attribute equals it.
            System.Xml.XmlNodeList listtype = parentForm.AppConfigDoc.SelectNodes("//DeviceProperties/DeviceType[@typeNumer = " + HardwareType + "]");
            return listtype.Count > 0;
        }

        /// <summary>
        /// Orders devices by name with String.Compare, which is culture-sensitive.
        /// </summary>
        internal class CompareClass : IComparer<CommonTypes.deviceProps>
        {
            public int Compare(CommonTypes.deviceProps a, CommonTypes.deviceProps b)
            {
                return String.Compare(a.name, b.name);
            }
        }

        /// <summary>
        /// Rebuilds deviceDetails in the grid's new row order: for each row, it adds every entry
        /// whose IP equals that row's IP. Entries are matched by IP only.
        /// </summary>
        private void dvEntries_Sorted(object sender, EventArgs e)
        {
            List<CommonTypes.deviceProps> sortedList = new List<CommonTypes.deviceProps>();
            foreach (DataGridViewRow row in dvEntries.Rows)
            {
                foreach (CommonTypes.deviceProps device in this.deviceDetails)
                {
                    if (device.ip == row.Cells["IP"].Value.ToString())
                    {
                        sortedList.Add(device);
                    }
                }
            }
            deviceDetails = sortedList;
        }

        /// <summary>
        /// Sorts through a comparer that feeds each pair of rows to dvEntries_SortCompare, so every
        /// sort uses the same ordering rules. A column currently marked ascending is sorted
        /// descending; otherwise it is sorted ascending, so the first click on a column sorts
        /// ascending.
        /// </summary>
        private void dvEntries_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dvEntries.Columns[e.ColumnIndex];
            int direction = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? -1 : 1;
            dvEntries.Sort(Comparer<DataGridViewRow>.Create((row1, row2) =>
            {
                DataGridViewSortCompareEventArgs args = new DataGridViewSortCompareEventArgs(column, row1.Cells[column.Index].Value, row2.Cells[column.Index].Value, row1.Index, row2.Index);
                dvEntries_SortCompare(dvEntries, args);
                // Multiplying by -1 reverses the order for a descending sort.
                return direction * args.SortResult;
            }));
            foreach (DataGridViewColumn col in dvEntries.Columns)
                col.HeaderCell.SortGlyphDirection = SortOrder.None;
            // Only the clicked column keeps a sort glyph, and the next click reads it to pick the
            // direction.
            column.HeaderCell.SortGlyphDirection = direction > 0 ? SortOrder.Ascending : SortOrder.Descending;
        }

        private void dvEntries_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's grid shows no cell tooltips, so the form's tooltip shows the cell's text.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                toolTipNameFormat.SetToolTip(dvEntries, dvEntries.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText);
        }

        /// <summary>
        /// Rebuilds the row's IP tooltip whenever a cell of the row is formatted. Black text, as
        /// set for new devices, gives the "does not yet exist" wording; any other color gives
        /// "already exists".
        /// </summary>
        private void dvEntries_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewCell cell = dvEntries.Rows[e.RowIndex].Cells["IP"];
            if (cell != null)
            {
                string statusMessage = string.Format(Resource.strDeviceWithIPAddress,  cell.Value, cell.Style.ForeColor == Color.Black ? Resource.strDoesNotYetExist : Resource.strAlreadyExists);
                cell.ToolTipText = statusMessage;
            }
        }

        private void dvEntries_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = String.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
            var column = e.Column.Name;

            switch (column)
            {
                case "HW_Type":
                    int val1, val2 = 0;
                    if (!int.TryParse(e.CellValue1.ToString(), out val1) || !int.TryParse(e.CellValue2.ToString(), out val2))
                        break;
                    e.SortResult = val1.CompareTo(val2);
                    break;
                case "IP":
                    // compare the address parts numerically so that IPv4 gets sorted correctly
                    List<string> ipSplit1 = e.CellValue1.ToString().Split(new [] { '.', ':'}).ToList();
                    List<string> ipSplit2 = e.CellValue2.ToString().Split(new [] { '.', ':'}).ToList();
                    if (ipSplit1.Count < 5)
                        ipSplit1.Add("0");
                    if (ipSplit2.Count < 5)
                        ipSplit2.Add("0");
                    // Only values with exactly five parts, such as an IPv4 address with or without
                    // a port, are compared numerically; any other shape keeps the string result.
                    if (ipSplit1.Count != 5 || ipSplit2.Count != 5)
                        break;
                    ushort invalue1;
                    ushort invalue2;
                    for (int i = 0; i < ipSplit1.Count; ++i)
                    {
                        // Parts are compared in order and the first difference decides; a part
                        // that does not fit a ushort stops the loop and leaves the string result.
                        if (!UInt16.TryParse(ipSplit1[i], out invalue1) || !UInt16.TryParse(ipSplit2[i], out invalue2)) break;
                        if (invalue1 != invalue2)
                        {
                            e.SortResult = invalue1.CompareTo(invalue2);
                            break;
                        }
                    }
                    break;
                default:
                    e.SortResult = String.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                    break;
            }
            // Handled tells the grid to use SortResult instead of its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Refreshes the row from device details that the helper derives from the current
        /// configuration document. Errors are only logged, and the row's tick is left as it is.
        /// </summary>
        private void UpdateFromRecentList(int SelectedRowIndex)
        {
            try
            {
                CommonTypes.deviceProps selectedDevice = GetSelectedDevice(SelectedRowIndex);
                UpdateGrid(SelectedRowIndex, new UnknownDeviceHelper(), selectedDevice);
            }
            catch (Exception ex)
            {
                BisLogger.Instance.WriteError(ex.Message);
            }
        }
        
        /// <summary>
        /// Returns whether the row should stay ticked. A cancelled credentials dialog, a non-blank
        /// Error from the query, or any exception returns false. An "AuthFail" message gets its own
        /// error box, other errors get a general one, and both are logged.
        /// </summary>
        private bool UpdateUnknowDeviceDetails(int SelectedRowIndex)
        {
            bool updated = true;
            try
            {
                UnknownDeviceHelper deviceHelper = new UnknownDeviceHelper();
                DeviceScanLib.UnknownDeviceScan scan = new DeviceScanLib.UnknownDeviceScan();
                CommonTypes.deviceProps selectedDevice = GetSelectedDevice(SelectedRowIndex);

                DeviceScanLib.UnknownDeviceAuthInfo deviceAuthInfo = CheckForPasswordProtectedDevice(selectedDevice.ip);

                if (!deviceAuthInfo.IsCancel)
                {
                    string ipAddress = selectedDevice.ip;
                    if (deviceAuthInfo.IsPasswordProtected)
                    {
                        ipAddress = string.Format("{0}:{1}@{2}", deviceAuthInfo.UserName, deviceAuthInfo.Password, selectedDevice.ip);
                    }

                    DeviceScanLib.DeviceTypeInfo deviceInfo = scan.GetUnknowDeviceTypeInfo(selectedDevice, ipAddress);
                    if (deviceInfo.Error != null && deviceInfo.Error.Trim() != string.Empty)
                    {
                        throw new Exception(deviceInfo.Error);
                    }
                    // The configuration document is replaced before UpdateGrid, because
                    // GetUpdatedDeviceDetails reads parentForm.AppConfigDoc.
                    parentForm.AppConfigDoc = deviceHelper.UpdateDeviceTypeInfoInXML(parentForm.AppConfigDoc, deviceInfo);
                    UpdateGrid(SelectedRowIndex, deviceHelper, selectedDevice);
                }
                else
                    updated = false;
            }
            catch (Exception ex)
            {
                string Message = "Error while scanning device info: " + ex.Message;
                if (ex.Message == "AuthFail")
                {                    
                    MessageBox.Show(Resource.UnknownDeviceAuthFail, Resource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }
                else
                {
                    MessageBox.Show(Resource.UnknownDeviceError, Resource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }
                BisLogger.Instance.WriteError(Message);
                updated = false;
            }
            return updated;
        }

        /// <summary>
        /// Replaces the device's entry in deviceDetails at its list position, then copies the new
        /// values into the row's cells. HW_Type is copied too, so GetSelectedDevice keeps matching
        /// the row afterwards.
        /// </summary>
        private void UpdateGrid(int SelectedRowIndex, UnknownDeviceHelper deviceHelper, CommonTypes.deviceProps deviceProps)
        {
            int index = this.deviceDetails.IndexOf(deviceProps);
            this.deviceDetails[index] = deviceHelper.GetUpdatedDeviceDetails(parentForm.AppConfigDoc, deviceProps);
            dvEntries.Rows[SelectedRowIndex].Cells["HW_Type"].Value = this.deviceDetails[index].hwType;
            dvEntries.Rows[SelectedRowIndex].Cells["TX_RX"].Value = this.deviceDetails[index].TxRx;
            dvEntries.Rows[SelectedRowIndex].Cells["Device_Type"].Value = this.deviceDetails[index].name;
            dvEntries.Rows[SelectedRowIndex].Cells["Device_Name"].Value = this.deviceDetails[index].dynamicName;
            dvEntries.Rows[SelectedRowIndex].Cells["Properties"].Value = this.deviceDetails[index].props;
            dvEntries.Rows[SelectedRowIndex].Cells["Cams_I_Relay_O"].Value = this.deviceDetails[index].ioNumbers;
        }

        /// <summary>
        /// Asks the scanner whether the device needs a password; if it does, shows a modal
        /// credentials dialog, and an unacknowledged dialog counts as cancel. IsCancel and the
        /// credentials are set only for protected devices.
        /// </summary>
        private DeviceScanLib.UnknownDeviceAuthInfo CheckForPasswordProtectedDevice(string ipstring)
        {
            DeviceScanLib.UnknownDeviceAuthInfo authInfo = new DeviceScanLib.UnknownDeviceAuthInfo();

            DeviceScanLib.UnknownDeviceScan scan = new DeviceScanLib.UnknownDeviceScan();
            authInfo.IsPasswordProtected = scan.IsPasswordProtectedDevice(ipstring);

            if (authInfo.IsPasswordProtected)
            {
                UnknownDeviceUserAcnt userACInfo = new UnknownDeviceUserAcnt();
                userACInfo.ShowDialog();

                authInfo.IsCancel = !userACInfo.Acknowledged;
                authInfo.UserName = userACInfo.UserName;
                authInfo.Password = userACInfo.Password;
            }
            return authInfo;
        }

        // pad the word with dots up to the given length
        private string fillWithDots(int length, string word)
        {
            // Example: length 5 and "ab" give "ab..."; a word already that long or longer is
            // returned unchanged.
            if (word.Length < length)
                for (int i = word.Length; i < length; i++)
                    word += ".";
            return word;
        }

        // write text string text into the file path; write errors reach the caller, which shows them
        // instead of its success message
        private void writeTextToDisk(string path, string content)
        {
            // Uses CreateNew when the file is missing and Truncate when it exists, so old content
            // is replaced. The finally block closes the writer first, which flushes the buffered
            // text, and then the stream.
            System.IO.FileStream myFileStr = null;
            System.IO.StreamWriter myStreamWriter = null;
            try
            {
                if (!System.IO.File.Exists(path))
                    myFileStr = new System.IO.FileStream(path, System.IO.FileMode.CreateNew);
                else
                    myFileStr = new System.IO.FileStream(path, System.IO.FileMode.Truncate);
                myStreamWriter = new System.IO.StreamWriter(myFileStr);
                myStreamWriter.Write(content);
            }
            finally
            {
                if (myStreamWriter != null)
                    myStreamWriter.Close();
                if (myFileStr != null)
                    myFileStr.Close();
            }
        }
        #endregion Helper...
    }
}
