/*
 * Wraps one attachment file path for XML serialization as a File element; the serializer uses the
 * empty constructor.
 */
using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// Summary description for Attachment.
    /// </summary>
    public class Attachment
    {
        public Attachment() { }
        public Attachment(string pFile)
        {
            this._file = pFile;
        }
        [XmlElement("File")]
        public string _file;
    }
}
