// Stand-in for the LumiSoft.Net library (LumiSoft.Net namespace): the session log event the SMTP client raises.
using System;

namespace LumiSoft.Net
{
    public delegate void LogEventHandler(object sender, Log_EventArgs e);

    public class Log_EventArgs : EventArgs
    {
        public Log_EventArgs(string logText)
        {
            LogText = logText;
        }

        public string LogText { get; private set; }
    }
}
