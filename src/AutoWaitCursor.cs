using System;
using System.Windows.Forms;

namespace BvipOpcConfig
{
    /// <summary>
    /// Shows the wait cursor while it lives.
    /// </summary>
    public class AutoWaitCursor : IDisposable
    {
        private readonly Cursor previous = Cursor.Current;

        public AutoWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
