// Stand-in for System.Printing (LocalPrintServer, PrintQueue, PrintQueueStatus), which Mono
// lacks: the default queue is the default printer of System.Drawing.Printing, with no job count.
using System;
using System.Drawing.Printing;

namespace System.Printing
{
    [Flags]
    public enum PrintQueueStatus
    {
        None = 0,
        Error = 2
    }

    public class PrintQueue
    {
        public string Name { get; set; }
        public PrintQueueStatus QueueStatus { get; set; }
        /// <summary>Jobs waiting in the queue; the stand-in cannot see them and reports 0.</summary>
        public int NumberOfJobs { get; set; }
    }

    public class LocalPrintServer
    {
        /// <summary>Error when no default printer is installed, else None.</summary>
        public static PrintQueue GetDefaultPrintQueue()
        {
            var queue = new PrintQueue { QueueStatus = PrintQueueStatus.Error };
            try
            {
                var settings = new PrinterSettings();
                queue.Name = settings.PrinterName;
                if (settings.IsValid && PrinterSettings.InstalledPrinters.Count > 0) queue.QueueStatus = PrintQueueStatus.None;
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
            }
            return queue;
        }
    }
}
