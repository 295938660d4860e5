/*
 * Maps one institution record between XML and the fields inherited from InstitutionFields, and
 * builds the tariff request sent for it. Load reads a flat list of elements into the fields
 * through TryValue, TryBoolValue and TryIntValue, which all read the xmlSource that Load assigns
 * first. InsertToXml and Save write the same fields back under a data element with matching
 * element names, so a saved record loads again. Doctors travel either as full doktor elements or
 * as encoded doctor_ entries, and both readers merge them into DoktorList. BuildNccTarifInfoJson
 * and BuildNccTarifInfoXml turn the loaded state into a CREATE or UPDATE request.
 */
using valvivex.clickbox.dto;
using valvivex.clickbox.DTO;
using valvivex.clickbox.Tools;
using valvivex.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Institution : InstitutionFields, IDisposable
    {
        /// <summary>
        /// Format string for argument-null exceptions; {0} receives the parameter name through
        /// Helper.Format.
        /// </summary>
        private const string ArgumentNullMessage = "Předaný parameter '{0}' má hodnotu NULL.";
        /// <summary>
        /// Source document of the last Load; the Try*Value helpers read from it, so they return
        /// their defaults until Load has assigned it.
        /// </summary>
        private Xml xmlSource { get; set; }

        public Institution()
        {
        }

        public void Dispose()
        {
            // Null-conditional because xmlSource stays null if Load was never called.
            xmlSource?.RemoveAll();
            base.Dispose();
        }

        public XmlDocument InsertToXml(XmlDocument targetXml, bool doktorWithoutNumbers = false)
        {
            // Works on a parsed copy of targetXml, so the caller's document is not modified; a
            // null target gives an empty document without a root.
            XDocument sourceDoc = targetXml == null ? new XDocument() : XDocument.Parse(targetXml.OuterXml);
            var root = sourceDoc.Root;

            // Skips null values and values whose text is empty, so unset fields produce no
            // element; it captures root, so calls made after the branch below write into the data
            // element chosen there.
            void Add(string key, object value)
            {
                if (value == null || Helper.IsNullOrEmpty(value.ToString())) return;
                root.Add(new XElement(key, value));
            }

            // With no target, data becomes the document root; with a target, a new data child is
            // appended to its existing root and all fields go inside that child.
            if (root == null)
            {
                sourceDoc.Add(new XElement("data"));
                root = sourceDoc.Root;
            }
            else
            {
                sourceDoc.Root.Add(new XElement("data"));
                root = sourceDoc.Root.Element("data");
            }

            Add("cgmnumber", ValvivexNumber);
            Add("institutionkey", LifeKey);
            Add("vxinstitutionuid", LifeUID);
            Add("organisationname", OrganizationName);
            Add("zarizeni", Zarizeni);
            Add("sapid", CorporateSapId);
            Add("tenantsapid", TenantSapId);
            Add("ico", Ico);
            Add("pracoviste", Pracoviste);
            Add("street", Street);
            Add("popisne", CisloPopisne);
            Add("orientacni", CisloOrientacni);
            Add("housenumber", HouseNumber);
            Add("postalcode", Psc);
            Add("city", City);
            Add("mnet", Mnet);
            Add("phoneoffice", PhoneOffice);
            Add("phonemobile", PhoneMobile);
            Add("email", EmailRegistr);
            Add("communicationemail", EmailContact);
            // The tariff is written as its integer enum value, which is never null, so this
            // element is always present.
            Add("tarif", (int)TarifEnum);
            Add("internal", InternalAccount);
            Add("activationdate", ActivationDate);
            Add("clickboxactivationdate", ClickboxActivationDate);
            Add("liferegistrationdate", LifeRegistrationDate);
            Add("lifeactivationdate", LifeActivationDate);
            Add("clickboxactivationlinkdate", ClickboxActivationLinkDate);
            Add("active", Active);
            Add("lifeactivated", LifeActivated);

            foreach (var icz in IczList) Add("icz", icz);

            // ICP codes are split into groups of 25: the first group uses icp, later ones icp_1,
            // icp_2 and so on; 60 codes give 25 icp, 25 icp_1 and 10 icp_2, which Load reads back
            // until it meets an empty group.
            var countInGroup = 0;
            var group = 0;
            foreach (var icp in IcpList)
            {
                Add("icp" + (group == 0 ? "" : string.Format("_{0}", group)), icp);
                countInGroup++;

                // countInGroup reaches 25 after the 25th add, which moves the following codes to
                // the next group.
                if (countInGroup > 24)
                {
                    group++;
                    countInGroup = 0;
                }
            }

            foreach (var odb in OdbList) Add("odb", odb);

            foreach (var iter in DoktorList)
            {
                // Full mode writes every doctor, active or not, as a nested doktor element
                // appended to the document root, which is the data element only when no target was
                // given.
                if (doktorWithoutNumbers)
                {
                    sourceDoc.Root.Add(new XElement("doktor",
                        new XElement("firstname", iter.Firstname),
                        new XElement("lastname", iter.Lastname),
                        new XElement("idclk", iter.IdClk),
                        new XElement("idais", iter.IdAis),
                        new XElement("phone", iter.Phone),
                        new XElement("odb", iter.Odbornost),
                        new XElement("icp", iter.Icp),
                        new XElement("participant", iter.Active.ToString().ToLower())
                    ));
                }
                else
                {
                    // Compact mode keeps only active doctors, one element each named doctor_ plus
                    // IdAis and holding the Base64 form of DoktorHash; Load decodes these when no
                    // doktor element exists.
                    if (iter.Active)
                    {
                        Add("doctor_" + iter.IdAis, valvivex.Tools.Base64.Encode(iter.DoktorHash));
                    }
                }
            }

            return valvivex.Tools.Xml.XmlTool.ToXmlDocument(sourceDoc);
        }

        /// <summary>
        /// Save XML based on the Institution object
        /// </summary>
        /// <returns>XmlDocument: output XML</returns>
        public XmlDocument Save(bool doktorWithoutNumbers = false) => InsertToXml(null, doktorWithoutNumbers);

        /// <summary>
        /// Load Institution object from xml doc
        /// </summary>
        /// <param name="sourceXml">xml document - storage facility entry</param>
        /// <param name="participant">doctor?</param>
        /// <returns></returns>
        public bool Load(XmlDocument sourceXml, bool participant = false)
        {
            // A null document throws before the try block, so it is not turned into a false result
            // like other failures.
            if (sourceXml == null) throw new ArgumentNullException($"Předaný parameter 'sourceXml' má hodnotu NULL");

            try
            {
                // Must be assigned before any Try*Value call, since those helpers read this field.
                xmlSource = new Xml(sourceXml);

                LifeKey = TryValue("institutionkey");
                ValvivexNumber = TryValue("cgmnumber");
                LifeUID = TryValue("vxinstitutionuid");
                InternalAccount = TryIntValue("internal");
                // TarifEnum changes only when tarif parses to an integer that the enum defines;
                // otherwise it keeps its prior value.
                if (Int32.TryParse(TryValue("tarif"), out var tarifInt) && Enum.IsDefined(typeof(TarifEnum), tarifInt))
                {
                    TarifEnum = (TarifEnum)Enum.Parse(typeof(TarifEnum), tarifInt.ToString());
                }
                Superpincreated = TryBoolValue("superpincreated");
                ClickboxActivationLink = TryBoolValue("clickboxactivationlink");
                ClickboxRegistered = TryBoolValue("clickboxactivated", null);
                LifeRegistered = TryBoolValue("liferegistered", null);

                ClickboxActivationDate = TryValue("clickboxactivationdate");
                LifeRegistrationDate = TryValue("liferegistrationdate");
                LifeActivationDate = TryValue("lifeactivationdate");
                ClickboxActivationLinkDate = TryValue("clickboxactivationlinkdate");

                Active = TryBoolValue("active", null);
                LifeActivated = TryBoolValue("lifeactivated", null);

                // The same internal element feeds both the integer InternalAccount and this flag;
                // a missing element gives false, and 1 or true gives true.
                TestAccount = TryBoolValue("internal", false) ?? false;

                // SAP IDs are resolved only when the record has a non-empty ico; the token wrapper
                // is disposed at the end of this block.
                if (!string.IsNullOrEmpty(xmlSource.SelectSingleValue("ico")))
                {
                    using var tokenWrapper = new Classes.TokenWrapper(true);
                    // With a LifeUID the stored sapid wins and the token's corporate ID is the
                    // fallback; without one the order is reversed. The ?? falls through only when
                    // the element is missing, since an empty element yields an empty string.
                    CorporateSapId = !Helper.IsNullOrEmpty(LifeUID)
                        ? TryValue("sapid") ?? tokenWrapper.CorporateAccountSapId
                        : tokenWrapper.CorporateAccountSapId ?? TryValue("sapid");

                    // The tenant ID falls back from the stored tenantsapid to the token's tenant
                    // ID and then to the stored sapid.
                    TenantSapId = TryValue("tenantsapid") ??
                                  tokenWrapper.TenatAccountSapId ??
                                  TryValue("sapid");
                }

                // Each availableico element adds an entry with ico and ID both set to its text;
                // the list is appended to, not cleared, here.
                foreach (XmlNode nodeAvailableIco in xmlSource.DocumentElement.SelectNodes("availableico"))
                {
                    var itemIco = new Ico() { ico = nodeAvailableIco.InnerText, ID = nodeAvailableIco.InnerText };
                    Availableico.Add(itemIco);
                }
                Ico = TryValue("ico");
                OrganizationName = TryValue("organisationname");
                Zarizeni = TryValue("zarizeni");
                Pracoviste = TryValue("pracoviste");
                Street = TryValue("street");
                CisloPopisne = TryValue("popisne");
                CisloOrientacni = TryValue("orientacni");

                //Pokus o doplnění CisloPopisne a CisloOrientacni z Housenumber
                if (Helper.IsNullOrEmpty(CisloPopisne) && TryValue("housenumber") != null)
                {
                    // Used only when popisne is empty and housenumber exists: 12/3a gives
                    // CisloPopisne 12 and CisloOrientacni 3a, while 12 alone sets only
                    // CisloPopisne and leaves the orientacni value read above.
                    string[] housenumber = TryValue("housenumber").Split('/');
                    if (housenumber.Length > 0) CisloPopisne = housenumber[0];
                    if (housenumber.Length > 1) CisloOrientacni = housenumber[1];
                }

                Psc = FormaterHelper.FormatPSC(TryValue("postalcode"));
                City = TryValue("city");
                PhoneOffice = FormaterHelper.FormatPhoneNumber(TryValue("phoneoffice"));
                PhoneMobile = FormaterHelper.FormatPhoneNumber(TryValue("phonemobile"));
                EmailRegistr = TryValue("email");
                EmailContact = TryValue("communicationemail");
                // activationdate falls back to clickboxactivationdate only when the first element
                // is missing.
                ActivationDate = TryValue("activationdate") ?? TryValue("clickboxactivationdate");
                Mnet = TryValue("mnet");

                // These lists are replaced on each Load; bracketed values such as [a, b] are
                // expanded by XmlNodeListToStringList.
                IczList = XmlNodeListToStringList(sourceXml.DocumentElement.SelectNodes("icz"));
                OdbList = XmlNodeListToStringList(sourceXml.DocumentElement.SelectNodes("odb"));

                // Pass 0 replaces IcpList with the icp elements; each later pass appends icp_1,
                // icp_2 and so on, and the loop stops after the first group with no elements, so a
                // gap ends reading even if higher groups exist.
                int i = 0;
                bool moreGroups = true;
                while (moreGroups)
                {
                    if (i == 0)
                    {
                        IcpList = XmlNodeListToStringList(sourceXml.DocumentElement.SelectNodes("icp"));
                    }
                    else
                    {
                        XmlNodeList icpList = sourceXml.DocumentElement.SelectNodes(string.Format("icp_{0}", i));
                        moreGroups = icpList.Count > 0;
                        if (IcpList == null) IcpList = new List<string>();
                        IcpList.AddRange(XmlNodeListToStringList(icpList));
                    }
                    i++;
                }


                // A single doktor element selects full-mode reading, with participant passed as
                // cbDoktors so that true only updates doctors already in DoktorList; otherwise
                // encoded doctor_ entries are decoded and appended.
                if (sourceXml.DocumentElement.SelectSingleNode("doktor") != null)
                {
                    DoctorGridRowFromXml(sourceXml.DocumentElement.SelectNodes("doktor"), participant);
                }
                else
                {
                    DoctorGridRowFromXml(sourceXml, "doctor_");
                }

                // Falls back to the facility and workplace, e.g. Zarizeni A and Pracoviste B give
                // A, B; an empty Pracoviste gives just A.
                if (Helper.IsNullOrEmpty(OrganizationName))
                {
                    OrganizationName = Zarizeni;
                    OrganizationName += !Helper.IsNullOrEmpty(Pracoviste) ? ", " + Pracoviste : "";
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure after xmlSource is set is logged and reported as false, leaving the
                // fields read so far in place.
                logger.Logger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Load of Institution( xml doc + name of element wiith xml) 
        /// </summary>
        /// <param name="sourceXml"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public bool LoadFromElementName(XmlDocument sourceXml, string elementName)
        {
            if (sourceXml == null) throw new ArgumentNullException(Helper.Format(ArgumentNullMessage, nameof(sourceXml)));

            if (elementName == null) throw new ArgumentNullException(Helper.Format(ArgumentNullMessage, nameof(elementName)));

            try
            {
                bool result;
                // When the named child exists, only its subtree is loaded; otherwise the whole
                // document is treated as the record.
                if (sourceXml.DocumentElement?.SelectSingleNode(elementName) != null)
                {
                    using var xmlSource = new Xml(sourceXml.DocumentElement.SelectSingleNode(elementName)?.OuterXml);
                    result = Load(xmlSource);
                }

                else
                {
                    result = Load(sourceXml);
                }

                // Status is loaded even when Load failed, from the item child if present, else
                // from the root element, and it is replaced on every call.
                Status = new LifeStatus();
                using var xml = new Xml(sourceXml.DocumentElement.SelectSingleNode("item") != null
                                    ? sourceXml.DocumentElement.SelectSingleNode("item")?.OuterXml
                                    : sourceXml.DocumentElement.OuterXml);
                Status.Load(xml);

                return result;
            }
            catch (Exception e)
            {
                logger.Logger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Merges doktor elements from an XML string into DoktorList, appending doctors that match
        /// no existing one.
        /// </summary>
        public void AddedDoctor(string xmlData)
        {
            using var xml = new Xml(xmlData);
            DoctorGridRowFromXml(xml.DocumentElement.SelectNodes("doktor"));
        }

        /// <summary>
        /// UPDATE requests omit Ico, and LifeInstitutionUid is null when LifeUID is empty; both SAP
        /// IDs come only from the token reader here, whereas the XML variant prefers this object's
        /// own values. ValidTo is a sortable local time without a zone.
        /// </summary>
        public JObject BuildNccTarifInfoJson(bool isUpdateExists) => JObject.FromObject(new NccMetadata
        {
            Action = isUpdateExists ? "UPDATE" : "CREATE",
            CorporateAccountSapId = ComStarter.TokenReader?.CorporateAccountSapId,
            TenantSapId = ComStarter.TokenReader?.TenantSapId,
            Tarif = Tarif,
            Ico = isUpdateExists == false && Helper.IsNotNullOrEmpty(Ico) ? Ico : null,
            LifeInstitutionUid = Helper.IsNotNullOrEmpty(LifeUID) ? LifeUID : null,
            Icz = IczList,
            SignatureInfo = {
                    Issuer = CM.certificate.Issuer,
                    Serial = CM.certificate.SerialNumber,
                    ValidTo = CM.certificate.NotAfter.ToString("yyyy-MM-ddTHH:mm:ss"),
                    Subject = {
                            CN = CM.Subject.CN,
                            OU = CM.Subject.OU,
                            O = CM.Subject.O
                        },
                    Fingerprint = CM.certificate.Thumbprint
            }
        });

        /// <summary>
        /// Builds the same request as XML with a fixed element order; missing signature values fall
        /// back to a fixed issuer text and to the current time for validTo.
        /// </summary>
        public XDocument BuildNccTarifInfoXml(bool isUpdateExists)
        {
            var xml = new XDocument(new XElement("data"));

            // The corporate ID prefers the value resolved by Load, then the token reader; the
            // tenant ID additionally falls back to this corporate ID.
            string corporateAccountSapId = CorporateSapId ?? ComStarter.TokenReader?.CorporateAccountSapId;
            xml.Root.Add(new XElement("corporateAccountSapId", corporateAccountSapId));
            xml.Root.Add(new XElement("tenantSapId", TenantSapId ?? ComStarter.TokenReader?.TenantSapId ?? corporateAccountSapId));

            if (!Helper.IsNullOrEmpty(Ico) && isUpdateExists == false)
            {
                xml.Root.Add(new XElement("ico", Ico));
            }

            if (IczList?.Count > 0)
            {
                foreach (var icz in IczList)
                {
                    xml.Root.Add(new XElement("icz", icz));
                }
            }

            xml.Root.Add(new XElement("action", isUpdateExists ? "UPDATE" : "CREATE"));

            if (!Helper.IsNullOrEmpty(LifeUID))
            {
                xml.Root.Add(new XElement("lifeInstitutionUid", LifeUID));
            }

            // An unset tariff of -1 is sent as 0; every other value passes through.
            xml.Root.Add(new XElement("tarif", Tarif != -1 ? Tarif : 0));

            xml.Root.Add(new XElement("signatureInfo",
                                      new XElement("issuer", CM?.certificate?.Issuer ?? "MelviLix Medical ČR."),
                                      new XElement("serial", CM?.certificate?.SerialNumber),
                                      new XElement("validTo", (CM?.certificate?.NotAfter ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss")),
                                      new XElement("fingerprint", CM?.certificate?.Thumbprint),
                                      new XElement("subject",
                                                   new XElement("cn", CM?.Subject?.CN),
                                                   new XElement("ou", CM?.Subject?.OU),
                                                   new XElement("o", CM?.Subject?.O)
                                                  )
                                     )
                     );
            return xml;
        }

        /// <summary>
        /// Loads doctors from the given doktor nodes and merges them into the doctor list
        /// </summary>
        /// <param name="nodes">xml doc</param>
        /// <param name="cbDoktors"></param>
        /// <returns></returns>
        private BindingList<ParticipantDoktor> DoctorGridRowFromXml(XmlNodeList nodes, bool cbDoktors = false)
        {
            // A doctor matches when IdAis, first name and last name are all equal; a match is
            // marked active, and only its empty Icp, Odbornost, IdClk and Phone are filled from
            // the node.
            foreach (XmlElement doc in nodes)
            {
                ParticipantDoktor doktor = new ParticipantDoktor(doc);
                bool pridat = false;
                foreach (ParticipantDoktor participant in DoktorList)
                {
                    if (participant.IdAis == doktor.IdAis &&
                        (participant.Firstname == doktor.Firstname &&
                         participant.Lastname == doktor.Lastname))
                    {
                        pridat = true;
                        participant.Active = true;
                        if (Helper.IsNullOrEmpty(participant.Icp)) participant.Icp = doktor.Icp;
                        if (Helper.IsNullOrEmpty(participant.Odbornost)) participant.Odbornost = doktor.Odbornost;
                        if (Helper.IsNullOrEmpty(participant.IdClk)) participant.IdClk = doktor.IdClk;
                        if (Helper.IsNullOrEmpty(participant.Phone)) participant.Phone = doktor.Phone;
                    }
                }

                // Unmatched doctors are appended unless cbDoktors is set, in which case they are
                // dropped.
                if (!cbDoktors && pridat == false)
                {
                    DoktorList.Add(doktor);
                }
            }

            return DoktorList;
        }

        /// <summary>
        /// Loads encoded doctors from the elements whose name contains the given node name
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        private BindingList<ParticipantDoktor> DoctorGridRowFromXml(XmlDocument xml, string nodeName)
        {
            if (xml == null) throw new ArgumentNullException(Helper.Format(ArgumentNullMessage, nameof(xml)));
            if (nodeName == null) throw new ArgumentNullException(Helper.Format(ArgumentNullMessage, nameof(nodeName)));
            // The foreach casts every root child to XmlElement, so a text or comment child throws
            // InvalidCastException; entries are appended without a duplicate check, and those that
            // fail to decode are skipped.
            foreach (XmlElement node in xml.DocumentElement)
            {
                // Uses Contains rather than a prefix test, so any element name that includes
                // nodeName qualifies.
                if (node.Name.Contains(nodeName) && ParticipantDoktor.Decode(node.InnerText, out ParticipantDoktor doktor))
                {
                    DoktorList.Add(doktor);
                }
            }

            return DoktorList;
        }

        private List<string> XmlNodeListToStringList(XmlNodeList nodeList)
        {
            var seznam = new List<string>();
            if (nodeList == null) return seznam;
            foreach (XmlElement item in nodeList)
            {
                // A value in brackets is a list: [a, b ,c] gives a, b and c, each trimmed; other
                // text is kept unchanged, including surrounding spaces.
                if (item.InnerText.Contains("[") && item.InnerText.Contains("]"))
                {
                    string[] seznam_tmp = item.InnerText.Replace("[", "").Replace("]", "").Split(',');
                    foreach (string itemTmp in seznam_tmp) seznam.Add(itemTmp.Trim());
                }
                else
                {
                    seznam.Add(item.InnerText);
                }
            }

            return seznam;
        }

        /// <summary>
        /// Convert string XML node to bool type
        /// </summary>
        /// <param name="xpath">string XML node</param>
        /// <param name="vychozi">default return values</param>
        /// <returns>bool</returns>
        private bool? TryBoolValue(string xpath, bool? vychozi = false)
        {
            // A missing element, an unloaded source or empty text gives vychozi; otherwise the
            // lowercased text gives true when it occurs within true or 1, so True and 1 give true
            // while false and 0 give false.
            string hodnota = xmlSource?.DocumentElement.SelectSingleNode(xpath)?.InnerText.ToLower();
            return Helper.IsNullOrEmpty(hodnota) == false ? "true".Contains(hodnota) || "1".Contains(hodnota) : vychozi;
        }

        /// <summary>
        /// Convert string XML node
        /// </summary>
        /// <param name="xpath">string XML node</param>
        /// <param name="vychozi">default return values</param>
        /// <returns>string</returns>
        private string TryValue(string xpath, string vychozi = null)
        {
            // Only a missing element returns vychozi; an empty element returns an empty string.
            return xmlSource?.DocumentElement.SelectSingleNode(xpath)?.InnerText ?? vychozi;
        }

        /// <summary>
        /// Convert string XML node to int type
        /// </summary>
        /// <param name="xpath">string XML node</param>
        /// <param name="vychozi">default return values</param>
        /// <returns>int</returns>
        private int TryIntValue(string xpath, int vychozi = 0)
        {
            // Missing, empty or non-numeric text returns vychozi; abc gives 0 with the default.
            var hodnota = xmlSource?.DocumentElement.SelectSingleNode(xpath)?.InnerText;
            if (Helper.IsNullOrEmpty(hodnota)) return vychozi;
            if (int.TryParse(hodnota, out var i) == false) return vychozi;
            return i;
        }
    }
}
