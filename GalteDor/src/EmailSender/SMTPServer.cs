using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// One SMTP server of the Options dialog. Password holds the text made by
    /// SMSMWSStringAndFileCrypto.Encrypt, never the plain password.
    /// </summary>
    public class SMTPServer
    {
        [XmlElement("Host")]
        public string Host = "";
        [XmlElement("Port")]
        public int Port = 25;
        [XmlElement("User")]
        public string User = "";
        [XmlElement("Password")]
        public string Password = "";
        [XmlElement("Enabled")]
        public bool Enabled = true;
        [XmlElement("IfLimit")]
        public bool IfLimit;
        [XmlElement("NrPerSession")]
        public int NrPerSession = 100;
        [XmlElement("IfSpecifySender")]
        public bool IfSpecifySender;
        [XmlElement("SenderName")]
        public string SenderName = "";
        [XmlElement("SenderEmail")]
        public string SenderEmail = "";
        [XmlElement("ReplyEmail")]
        public string ReplyEmail = "";
    }
}
