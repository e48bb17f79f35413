// Stand-in for the logger of the Bis.Core library: writes each error line to standard error.
using System;

namespace Bis.Core
{
    public class BisLogger
    {
        public static readonly BisLogger Instance = new BisLogger();

        public void WriteError(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
