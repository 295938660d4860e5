/*
 * Describes the wait form settings of the configuration. The flags travel through XML as text in
 * _show and _cancelButton, and Show and CancelButton turn that text into bool with ToBool, so
 * XmlSerializer never parses a boolean itself.
 */
using valvivex.bradelix.Helpers;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    public class ContractConfigWaitForm : System.IDisposable
    {
        [XmlElement(ElementName = "show")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string _show { get; set; } = "false";

        /// <summary>
        /// Writing Show stores bool.ToString(), which is "True" or "False", and that text is what a
        /// later serialization emits.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool Show { get => _show.ToBool(); set => _show = value.ToString(); }


        [XmlElement(ElementName = "dlgowner")]
        public int DialogOwner { get; set; }

        /// <summary>
        /// Nullable, so the value stays null when the delay element is absent.
        /// </summary>
        [XmlElement(ElementName = "delay")]
        public int? Delay { get; set; }

        /// <summary>
        /// Kept as a string like _show; a missing element leaves the default "true".
        /// </summary>
        [XmlElement(ElementName = "cancelbutton")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string _cancelButton { get; set; } = "true";

        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool CancelButton => _cancelButton.ToBool();

        [XmlIgnore]
        public bool Disposing { get; set; }

        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
        }
    }
}
