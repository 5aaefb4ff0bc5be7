/*
 * Holds one contact's details as public fields that XmlSerializer maps to named XML elements, so a
 * contact can be written to XML and read back. The parameterless constructor lets the serializer
 * create an instance and then fill its fields from elements. The long constructor fills every
 * field at once for code that builds a contact directly. No field is checked or given a default
 * beyond the language's own: strings start null, the flag false and the number zero.
 */
using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// Summary description for Address.
    /// </summary>
    public class Address
    {
        /// <summary>
        /// XmlSerializer creates the object through this constructor and then sets each field from
        /// its element; fields missing from the XML keep null, false or zero.
        /// </summary>
        public Address() { }
        /// <summary>
        /// Stores each argument unchanged, including null or empty strings. Callers must pass the
        /// arguments in this exact positional order, since nearly all are strings; pCarrier comes
        /// before pChecked here even though the assignments below run in a different order.
        /// </summary>
        public Address(string pEmail,
           string pTitle,
           string pName,
           string pJobTitle,
           string pCompany,
           string pMemo,
           string pStatus,
           string pCarrier,
           bool pChecked,
           int image,
           string pFirstName,
           string pLastName,
           string pNickName,
           string pGroupClassification,
           string pHomePhone,
           string pWorkPhone,
           string pWorkPhoneExt,
           string pWorkFax,
           string pMobile,
           string pOtherPhone,
           string pWorkAddress,
           string pWorkCity,
           string pWorkState,
           string pWorkZipCode,
           string pWorkCountry,
           string pWorkWebSite
            )
        {

            this._email = pEmail;
            this._title = pTitle;
            this._name = pName;
            this._jobTitle = pJobTitle;
            this._company = pCompany;
            this._memo = pMemo;
            this._status = pStatus;
            this._checked = pChecked;
            this._image = image;
            this._carrier = pCarrier;

            this._firsName = pFirstName;
            this._lastName = pLastName;
            this._nickName = pNickName;
            this._groupClassification = pGroupClassification;
            this._homePhone = pHomePhone;
            this._workPhone = pWorkPhone;
            this._workPhoneExt = pWorkPhoneExt;
            this._workFax = pWorkFax;
            this._mobile = pMobile;
            this._otherPhone = pOtherPhone;

            this._workAddress = pWorkAddress;
            this._workCity = pWorkCity;
            this._workState = pWorkState;
            this._workZipCode = pWorkZipCode;
            this._workCountry = pWorkCountry;
            this._workWebSite = pWorkWebSite;
            

        }
        /// <summary>
        /// Each XmlElement attribute fixes the element name in the XML apart from the field name,
        /// so renaming a field keeps stored data readable but changing the attribute text does not.
        /// </summary>
        [XmlElement("Email")]
        public string _email;

        [XmlElement("Title")]
        public string _title;

        [XmlElement("Name")]
        public string _name;

        [XmlElement("JobTitle")]
        public string _jobTitle;

        [XmlElement("Company")]
        public string _company;

        [XmlElement("Memo")]
        public string _memo;

        [XmlElement("Status")]
        public string _status;

        [XmlElement("Carrier")]
        public string _carrier;

        [XmlElement("Checked")]
        public bool _checked;

        [XmlElement("Image")]
        public int _image;

        /// <summary>
        /// The element name is spelled FirsName; XML read in must use that exact spelling, or the
        /// first name stays null.
        /// </summary>
        [XmlElement("FirsName")]
        public string _firsName;

        [XmlElement("LastName")]
        public string _lastName;

        [XmlElement("NickName")]
        public string _nickName;

        [XmlElement("GroupClassification")]
        public string _groupClassification;

        [XmlElement("HomePhone")]
        public string _homePhone;

        [XmlElement("WorkPhone")]
        public string _workPhone;

        [XmlElement("WorkPhoneExt")]
        public string _workPhoneExt;

        [XmlElement("WorkFax")]
        public string _workFax;

        [XmlElement("Mobile")]
        public string _mobile;

        [XmlElement("OtherPhone")]
        public string _otherPhone;

        [XmlElement("WorkAddress")]
        public string _workAddress;

        [XmlElement("WorkCity")]
        public string _workCity;

        [XmlElement("WorkState")]
        public string _workState;

        [XmlElement("WorkZipCode")]
        public string _workZipCode;

        [XmlElement("WorkCountry")]
        public string _workCountry;

        [XmlElement("WorkWebSite")]
        public string _workWebSite;






    }
}
