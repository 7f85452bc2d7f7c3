/*
 * Holds one entry of the Log table: business code, message text and time.
 */
using System;

namespace Obremex.LuckyDraw.Model
{
    public class Log
    {
        public int Id;
        public string BizCode;
        public string Message = "";
        public static string TableName = "Log";
        public DateTime Time { get; set; }
    }
}
