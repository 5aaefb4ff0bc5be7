// Stand-in for the LumiSoft.Net library (LumiSoft.Net.SMTP.Client): the event argument and handler types of SMTP_Client.
using System;

namespace LumiSoft.Net.SMTP.Client
{
    public delegate void SMTP_SendJob_EventHandler(object sender, SendJob_EventArgs e);
    public delegate void SMTP_PartOfMessage_EventHandler(object sender, PartOfMessage_EventArgs e);
    public delegate void SMTP_Error_EventHandler(object sender, SMTP_Error e);

    public class SendJob_EventArgs : EventArgs
    {
        public SendJob_EventArgs(string jobID, string[] to, string smartHost)
        {
            JobID = jobID;
            To = to;
            SmartHost = smartHost;
        }

        public string JobID { get; private set; }
        public string[] To { get; private set; }
        /// <summary>Host the job is sent to: the smart host, or the recipient domain's mail exchanger(s).</summary>
        public string SmartHost { get; private set; }
    }

    public class PartOfMessage_EventArgs : EventArgs
    {
        public PartOfMessage_EventArgs(string jobID, long totalSent, long messageSize)
        {
            JobID = jobID;
            TotalSent = totalSent;
            MessageSize = messageSize;
        }

        public string JobID { get; private set; }
        public long TotalSent { get; private set; }
        public long MessageSize { get; private set; }
    }

    public class SMTP_Error : EventArgs
    {
        public SMTP_Error(string jobID, string[] affectedEmails, string errorText)
        {
            JobID = jobID;
            AffectedEmails = affectedEmails;
            ErrorText = errorText;
        }

        public string JobID { get; private set; }
        public string[] AffectedEmails { get; private set; }
        public string ErrorText { get; private set; }
    }
}
