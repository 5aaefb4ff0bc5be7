using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// The program settings, kept as XML in QUARITIXBulkSMSsettings.xml. A new object holds the
    /// defaults: SMTP delivery through one server, so every read of SMTPServers[0] is valid.
    /// </summary>
    public class SMSClassSettings
    {
        // Delivery method: only one of these is true.
        [XmlElement("IfSMTP")]
        public bool _ifSMTP = true;
        [XmlElement("IfSendviaGMail")]
        public bool _ifSendviaGMail;
        [XmlElement("IfSendviaMAPI")]
        public bool _ifSendviaMAPI;
        [XmlElement("IfSendDirect")]
        public bool _ifSendDirect;

        // DNS servers asked for the mail exchanger in direct mode ("host" or "host:port").
        [XmlElement("DnsServer1")]
        public string _dnsServer1 = "";
        [XmlElement("DnsServer2")]
        public string _dnsServer2 = "";

        [XmlElement("IfLimitPerConn")]
        public bool _ifLimitPerConn;
        [XmlElement("LimitPerConn")]
        public int _limitPerConn = 50;
        // Seconds.
        [XmlElement("PerConnDelay")]
        public int _perConnDelay = 5;
        [XmlElement("IfRetryFail")]
        public bool _ifRetryFail;
        // Seconds.
        [XmlElement("RetryFail")]
        public int _retryFail = 60;
        [XmlElement("ShowWelcomeScreen")]
        public bool _showWelcomeScreen = true;

        // What an import does with an address already in the list: only one of these is true.
        [XmlElement("IfReplaceDup")]
        public bool _ifReplaceDup;
        [XmlElement("IfNoImportDup")]
        public bool _ifNoImportDup = true;
        [XmlElement("IfCreateDup")]
        public bool _ifCreateDup;

        // Arrays, not lists: XmlSerializer replaces an array but would append to a default list.
        [XmlArray("SMTPServers")]
        public SMTPServer[] SMTPServers = new SMTPServer[] { new SMTPServer { Host = "localhost" } };
        [XmlArray("SSLSMTPServers")]
        public SSLSMTPServer[] SSSMTPServers = new SSLSMTPServer[] { new SSLSMTPServer { Host = "localhost" } };

        [XmlArray("EmailBlackList")]
        public List<string> emailBlackList = new List<string>();
        [XmlArray("NameBlackList")]
        public List<string> nameBlackList = new List<string>();
        [XmlArray("DomainBlackList")]
        public List<string> domainBlackList = new List<string>();
        [XmlArray("NoSendList")]
        public List<string> noSendList = new List<string>();

        /// <summary>The servers of the chosen delivery method: the secure list when secure SMTP is chosen.</summary>
        public int SMTPServerCount()
        {
            return _ifSendviaGMail ? SSSMTPServers.Length : SMTPServers.Length;
        }

        /// <summary>The settings file, one folder above the per-version folder the program deletes on exit.</summary>
        public static string FilePath
        {
            get { return Application.UserAppDataPath + "\\..\\QUARITIXBulkSMSsettings.xml"; }
        }

        /// <summary>Reads the settings file; the defaults when there is none.</summary>
        public static SMSClassSettings Load()
        {
            if (!File.Exists(FilePath))
                return new SMSClassSettings();
            using (TextReader reader = new StreamReader(FilePath))
                return (SMSClassSettings)new XmlSerializer(typeof(SMSClassSettings)).Deserialize(reader);
        }

        public void Save()
        {
            using (TextWriter writer = new StreamWriter(FilePath))
                new XmlSerializer(typeof(SMSClassSettings)).Serialize(writer, this);
        }
    }
}
