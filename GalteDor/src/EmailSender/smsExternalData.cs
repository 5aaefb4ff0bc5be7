/*
 * Defines the XML layout of an exported recipient list: an ExternalData root with an Addresses
 * element holding one entry per recipient, each a flat row of string elements. XmlSerializer
 * drives both directions, so the public fields, their element names and the parameterless
 * constructors make up the file format.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EmailSender
{
    /// <summary>
    /// The XML file of recipients written by Export and read by Import.
    /// </summary>
    [XmlRoot("ExternalData")]
    public class smsExternalData
    {
        /// <summary>
        /// Deserializing adds items to the list already here; because it starts empty, the list
        /// read back holds just the file's entries, in file order.
        /// </summary>
        [XmlArray("Addresses")]
        public List<ExtAddress> Addresses = new List<ExtAddress>();

        /// <summary>
        /// Appends with no check: nulls and repeated recipients are kept, in call order.
        /// </summary>
        public void AddAddress(ExtAddress pAddress)
        {
            Addresses.Add(pAddress);
        }
    }

    /// <summary>
    /// One recipient of an XML import or export: the Address fields without status, carrier,
    /// checked state and image.
    /// </summary>
    public class ExtAddress
    {
        /// <summary>
        /// XmlSerializer needs this constructor to create entries while reading.
        /// </summary>
        public ExtAddress() { }
        /// <summary>
        /// The arguments are positional and all strings, so two swapped arguments still compile. A
        /// null argument is stored as null, which XmlSerializer leaves out of the file; reading
        /// that file back gives "" from the field default.
        /// </summary>
        public ExtAddress(string pEmail, string pTitle, string pName, string pJobTitle, string pCompany, string pMemo,
            string pFirstName, string pLastName, string pNickName, string pGroupClassification, string pHomePhone,
            string pWorkPhone, string pWorkPhoneExt, string pWorkFax, string pMobile, string pOtherPhone,
            string pWorkAddress, string pWorkCity, string pWorkState, string pWorkZipCode, string pWorkCountry,
            string pWorkWebSite)
        {
            _email = pEmail;
            _title = pTitle;
            _name = pName;
            _jobTitle = pJobTitle;
            _company = pCompany;
            _memo = pMemo;
            _firsName = pFirstName;
            _lastName = pLastName;
            _nickName = pNickName;
            _groupClassification = pGroupClassification;
            _homePhone = pHomePhone;
            _workPhone = pWorkPhone;
            _workPhoneExt = pWorkPhoneExt;
            _workFax = pWorkFax;
            _mobile = pMobile;
            _otherPhone = pOtherPhone;
            _workAddress = pWorkAddress;
            _workCity = pWorkCity;
            _workState = pWorkState;
            _workZipCode = pWorkZipCode;
            _workCountry = pWorkCountry;
            _workWebSite = pWorkWebSite;
        }

        // Same tags as Address. Empty elements read back as "", missing ones as "".
        [XmlElement("Email")] public string _email = "";
        [XmlElement("Title")] public string _title = "";
        [XmlElement("Name")] public string _name = "";
        [XmlElement("JobTitle")] public string _jobTitle = "";
        [XmlElement("Company")] public string _company = "";
        [XmlElement("Memo")] public string _memo = "";
        /// <summary>
        /// The tag is FirsName, not FirstName; renaming it would stop existing files from filling
        /// this field.
        /// </summary>
        [XmlElement("FirsName")] public string _firsName = "";
        [XmlElement("LastName")] public string _lastName = "";
        [XmlElement("NickName")] public string _nickName = "";
        [XmlElement("GroupClassification")] public string _groupClassification = "";
        [XmlElement("HomePhone")] public string _homePhone = "";
        [XmlElement("WorkPhone")] public string _workPhone = "";
        [XmlElement("WorkPhoneExt")] public string _workPhoneExt = "";
        [XmlElement("WorkFax")] public string _workFax = "";
        [XmlElement("Mobile")] public string _mobile = "";
        [XmlElement("OtherPhone")] public string _otherPhone = "";
        [XmlElement("WorkAddress")] public string _workAddress = "";
        [XmlElement("WorkCity")] public string _workCity = "";
        [XmlElement("WorkState")] public string _workState = "";
        [XmlElement("WorkZipCode")] public string _workZipCode = "";
        [XmlElement("WorkCountry")] public string _workCountry = "";
        [XmlElement("WorkWebSite")] public string _workWebSite = "";
    }
}
