/*
 * Test helpers that find controls by name through nested containers, reach non-public members by
 * reflection and run the scanner dialog without blocking. WithScanner works because PerformClick
 * enters the dialog's modal loop. While that loop runs, an Idle handler runs the test body once
 * the scanner is visible and then closes it, and a timer closes any other dialogs. Failures are
 * kept and rethrown once the loop has returned. Parallel tests are off because all of this shares
 * one UI thread and the static Application events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BvipOpcConfig.Tests
{
    /// <summary>
    /// Drives the forms as a user does: opens the scanner from the main window's button and answers
    /// the modal dialogs that open meanwhile, so that nothing waits.
    /// </summary>
    static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Find with true searches all descendants. Single throws when no control, or more than
            // one, has the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static StartForm ShowStartForm()
        {
            StartForm start = new StartForm();
            start.Show();
            // Show raises Load, which fills AppConfigDoc; DoEvents then runs the messages that
            // showing the form queued.
            Application.DoEvents();
            return start;
        }

        /// <summary>
        /// Presses the main window's scan button and runs act while the scanner is shown; each
        /// login dialog is handed to answerLogin and each other dialog closed, its message kept in messages.
        /// </summary>
        public static void WithScanner(StartForm start, Action<ScannerBVIP> act, List<string> messages = null, Action<UnknownDeviceUserAcnt> answerLogin = null)
        {
            Exception failure = null;
            // Only the first error is kept; later ones would come from the same broken state.
            ThreadExceptionEventHandler onError = (s, e) => failure = failure ?? e.Exception;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle fires many times during the modal loop. Until the scanner is visible the
                // handler just returns.
                ScannerBVIP scanner = Application.OpenForms.OfType<ScannerBVIP>().FirstOrDefault();
                if (scanner == null || !scanner.Visible)
                    return;
                // The handler removes itself before act runs, so act runs only once even if it
                // pumps messages.
                Application.Idle -= idle;
                // An exception escaping here, inside the modal loop, would not reach the test; it
                // is kept and rethrown after the loop ends.
                try { act(scanner); }
                catch (Exception ex) { failure = failure ?? ex; }
                // Closing the scanner ends ShowDialog, which lets PerformClick return; the check
                // covers an act that already closed it.
                if (!scanner.IsDisposed && scanner.Visible)
                    scanner.Close();
            };
            // A WinForms timer ticks on the UI thread, so it keeps running inside the modal loop
            // every 50 ms.
            System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 50 };
            dialogs.Tick += (s, e) =>
            {
                // A snapshot is taken because closing forms changes OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is StartForm || form is ScannerBVIP || !form.Visible)
                        continue;
                    // A login dialog is not closed here. If answerLogin leaves it open, it is
                    // handed to answerLogin again on each tick.
                    if (form is UnknownDeviceUserAcnt && answerLogin != null)
                    {
                        answerLogin((UnknownDeviceUserAcnt)form);
                        continue;
                    }
                    // A form with a private msgbox_text field gives that text; any other form
                    // gives its title. Without a messages list the text goes to a throwaway list.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    (messages ?? new List<string>()).Add(text == null ? form.Text : (string)text.GetValue(form));
                    // Setting DialogResult on a modal form closes it and ends its ShowDialog call.
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            Application.ThreadException += onError;
            Application.Idle += idle;
            dialogs.Start();
            // The handlers are attached before the click, because the click only returns after the
            // scanner has closed.
            try { Find<Button>(start, "btnScan").PerformClick(); }
            finally
            {
                // The finally block detaches everything even when the click throws, so later tests
                // do not inherit these handlers.
                dialogs.Dispose();
                Application.Idle -= idle;
                Application.ThreadException -= onError;
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Calls a protected or private method, as the control's own event wiring does.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            // Each type is searched with DeclaredOnly while walking up the base types, so private
            // methods declared on a base class are found too. The first type that declares the
            // name wins.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    // Invoke wraps the method's exceptions in TargetInvocationException, so the
                    // inner exception is rethrown with its own stack trace.
                    try { info.Invoke(target, args); }
                    catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
                    return;
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static DataGridView Grid(ScannerBVIP scanner)
        {
            return Find<DataGridView>(scanner, "dvEntries");
        }

        public static DataGridViewRow Row(ScannerBVIP scanner, string ip)
        {
            // Matches on the IP cell's value; Single throws unless exactly one row has that
            // address.
            return Grid(scanner).Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["IP"].Value == ip);
        }

        /// <summary>Clicks a cell of the device's row.</summary>
        public static void ClickRow(ScannerBVIP scanner, string ip)
        {
            DataGridView grid = Grid(scanner);
            DataGridViewRow row = Row(scanner, ip);
            // The current cell is set first, so the click lands on the row as a real click would.
            grid.CurrentCell = row.Cells["IP"];
            Call(grid, "OnCellClick", new DataGridViewCellEventArgs(row.Cells["IP"].ColumnIndex, row.Index));
        }

        public static void ClickHeader(ScannerBVIP scanner, string column)
        {
            DataGridView grid = Grid(scanner);
            // A row index of -1 marks the header cell; the mouse arguments describe one left
            // click.
            Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(grid.Columns[column].Index, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
        }

        public static string[] Column(ScannerBVIP scanner, string column)
        {
            // Throws if a cell in the column has no value, because ToString is called on each
            // value.
            return Grid(scanner).Rows.Cast<DataGridViewRow>().Select(row => row.Cells[column].Value.ToString()).ToArray();
        }

        public static bool Selected(ScannerBVIP scanner, string ip)
        {
            // Reads the Selection cell as a bool; an empty cell would make the cast throw.
            return (bool)Row(scanner, ip).Cells["Selection"].Value;
        }

        public static string[] Names(StartForm start)
        {
            return Find<ListView>(start, "lvDevices").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }
    }
}
