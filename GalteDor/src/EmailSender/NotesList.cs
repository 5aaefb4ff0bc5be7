/*
 * Holds one note as public string fields serialized to named XML elements: title, date, ByWho,
 * ToWho, message, priority and type. XmlSerializer uses the empty constructor, and the other
 * constructor copies its seven arguments in order.
 */
using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// Summary description for NotesList.
    /// </summary>
    public class NotesList
    {
        public NotesList() { }
        public NotesList(
            string noteTitle,
            string noteDate,
            string byWho,
            string toWho,
            string noteMessage,
            string notePriority,
            string noteType)
        {

            this._noteTitle = noteTitle;
            // The date is kept as plain text, so its format is whatever the caller supplies;
            // nothing parses or checks it.
            this._noteDate = noteDate;
            this._byWho = byWho;
            this._toWho = toWho;
            this._noteMessage = noteMessage;
            this._NotePriority = notePriority;
            this._noteType = noteType;

        }
        [XmlElement("NoteTitle")]
        public string _noteTitle;
        [XmlElement("NoteDate")]
        public string _noteDate;
        [XmlElement("ByWho")]
        public string _byWho;
        [XmlElement("ToWho")]
        public string _toWho;
        [XmlElement("NoteMessage")]
        public string _noteMessage;
        [XmlElement("NotePriority")]
        public string _NotePriority;
        [XmlElement("NoteType")]
        public string _noteType;

    }
}
