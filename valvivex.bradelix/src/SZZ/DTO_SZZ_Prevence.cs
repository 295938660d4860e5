/*
 * Holds five measured values as integers that go to JSON directly under camelCase names. XML reads
 * and writes them through string companion properties with lowercase element names.
 */
using valvivex.bradelix.Helpers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix.SZZ;

[Serializable]
[ComVisible(false)]
public class DTO_SZZ_Prevence
{
    /// <summary>
    /// XmlIgnore keeps the int out of XML, so only the VyskaAsString element appears there; the
    /// same pairing repeats for each value below.
    /// </summary>
    [XmlIgnore]
    [JsonProperty(PropertyName = "vyska")]
    public int Vyska { get; set; }

    /// <summary>
    /// Browsable and EditorBrowsable hide the string companion from designers and IntelliSense, and
    /// JsonIgnore keeps it out of JSON.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement(ElementName = "vyska")]
    [JsonIgnore]
    public string VyskaAsString
    {
        get { return Vyska.ToString(); }
        // Text from XML goes through Helper.ToInt with 0 as its second argument, and the int is
        // taken from the Value of its nullable result.
        set { Vyska = Helper.ToInt(value, 0).Value; }
    }

    [XmlIgnore]
    [JsonProperty(PropertyName = "vaha")]
    public int Vaha { get; set; }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement(ElementName = "vaha")]
    [JsonIgnore]
    public string VahaAsString
    {
        get { return Vaha.ToString(); }
        set { Vaha = Helper.ToInt(value, 0).Value; }
    }

    [XmlIgnore]
    [JsonProperty(PropertyName = "obvodPasu")]
    public int ObvodPasu { get; set; }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement(ElementName = "obvodpasu")]
    [JsonIgnore]
    public string ObvodPasuAsString
    {
        get { return ObvodPasu.ToString(); }
        set { ObvodPasu = Helper.ToInt(value, 0).Value; }
    }

    [XmlIgnore]
    [JsonProperty(PropertyName = "tlakSystolicky")]
    public int TlakSystolicky { get; set; }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement(ElementName = "tlaksystolicky")]
    [JsonIgnore]
    public string TlakSystolickyAsString
    {
        get { return TlakSystolicky.ToString(); }
        set { TlakSystolicky = Helper.ToInt(value, 0).Value; }
    }

    [XmlIgnore]
    [JsonProperty(PropertyName = "tlakDiastolicky")]
    public int TlakDiastolicky { get; set; }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlElement(ElementName = "tlakdiastolicky")]
    [JsonIgnore]
    public string TlakDiastolickyAsString
    {
        get { return TlakDiastolicky.ToString(); }
        set { TlakDiastolicky = Helper.ToInt(value, 0).Value; }
    }
}
