using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// A profile as saved to disk: sender fields, subject, message, CC, BCC, the recipient rows,
    /// the reminder notes and the attachments. A new object is an empty profile.
    /// </summary>
    public class ClassFile
    {
        [XmlElement("FromEmail")]
        public string _fromEmail = "";
        [XmlElement("FromName")]
        public string _fromName = "";
        [XmlElement("Reply")]
        public string _reply = "";
        [XmlElement("Subject")]
        public string _subject = "";
        [XmlElement("Message")]
        public string _message = "";
        [XmlElement("CC")]
        public string _cc = "";
        [XmlElement("BCC")]
        public string _bcc = "";

        [XmlArray("Addresses")]
        public Address[] _addresses = new Address[0];
        [XmlArray("Notes")]
        public NotesList[] _notes = new NotesList[0];
        [XmlArray("Attachments")]
        public Attachment[] _attachments = new Attachment[0];
    }
}
