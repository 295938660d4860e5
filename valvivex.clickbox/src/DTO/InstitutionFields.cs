/*
 * Holds one institution's registration data for data-bound forms. Most properties keep a private
 * backing field and assign it through SetField, which raises PropertyChanged only when the value
 * changes; plain auto-properties raise nothing. Some setters drive others: CorporateSapId
 * recomputes MnetEnabled, and each list setter refreshes its comma-joined string twin, which is
 * the property that notifies. The tariff is kept as an int and read through TarifEnum, TarifName
 * and InternalAccount. Dispose empties the lists and disposes Status once, and the name check
 * measures OrganizationName in UTF-8 bytes against a 50-byte limit.
 */
using valvivex.clickbox.Classes;
using valvivex.clickbox.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace valvivex.clickbox.dto
{
    [ComVisible(false)]
    public class InstitutionFields : INotifyPropertyChanged, IDisposable
    {
        #region Además

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// https://stackoverflow.com/questions/1315621/implementing-inotifypropertychanged-does-a-better-way-exist
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            // Compares with EqualityComparer<T>.Default, so strings compare by content: setting
            // Ico to "123" twice stores it once and raises one event. The bool result tells the
            // caller whether anything changed.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// Plain auto-properties: assigning them raises no PropertyChanged, so bound controls are
        /// not told about changes to them.
        /// </summary>
        public bool? Superpincreated { get; set; }
        public bool? ClickboxActivationLink { get; set; }
        public bool? LifeRegistered { get; set; }
        public bool? ClickboxRegistered { get; set; }
        public string ClickboxActivationDate { get; internal set; }
        public string LifeRegistrationDate { get; internal set; }
        public string LifeActivationDate { get; internal set; }
        public string ClickboxActivationLinkDate { get; internal set; }
        public bool? Active { get; internal set; }
        public bool? LifeActivated { get; internal set; }

        private bool _testAccount = default;


        public CertificateManipulator CM { get; set; }

        #endregion Además

        #region Particiapntinfo get
        public bool TestAccount
        {
            get => _testAccount;
            // The event carries the C# property name, so bindings keyed on it refresh the control.
            set => SetField(ref _testAccount, value, nameof(TestAccount));
        }

        private string _lifeKey = string.Empty;
        public string LifeKey
        {
            get => _lifeKey;
            // Every text field raises its own property name, so a listener can tell which field
            // changed from the event alone.
            set => SetField(ref _lifeKey, value, nameof(LifeKey));
        }

        private string _valvivexNumber = string.Empty;
        public string ValvivexNumber
        {
            get => _valvivexNumber;
            set => SetField(ref _valvivexNumber, value, nameof(ValvivexNumber));
        }

        private string _lifeUID = string.Empty;
        public string LifeUID
        {
            get => _lifeUID;
            set => SetField(ref _lifeUID, value, nameof(LifeUID));
        }

        private string _organizationName = string.Empty;
        public string OrganizationName
        {
            get => _organizationName;
            set => SetField(ref _organizationName, value, nameof(OrganizationName));
        }

        private string _zarizeni = string.Empty;
        public string Zarizeni
        {
            get => _zarizeni;
            set => SetField(ref _zarizeni, value, nameof(Zarizeni));
        }

        private string _corpotateSapId = string.Empty;
        public string CorporateSapId
        {
            get => _corpotateSapId;
            set
            {
                SetField(ref _corpotateSapId, value, nameof(CorporateSapId));
                // Runs on every assignment, even when SetField found no change: a non-empty SAP id
                // sets MnetEnabled to false, and an empty or null one sets it back to true.
                MnetEnabled = string.IsNullOrEmpty(value);
            }
        }

        private string _tenantSapId = default;
        public string TenantSapId
        {
            // A null tenant id falls back to CorporateSapId, so assigning null restores the
            // fallback; changing CorporateSapId raises no TenantSapId event even though this
            // getter's result changes.
            get => _tenantSapId ?? CorporateSapId;
            set => SetField(ref _tenantSapId, value, nameof(TenantSapId));
        }

        private string _ico = string.Empty;

        public string Ico
        {
            get => _ico;
            set => SetField(ref _ico, value, nameof(Ico));
        }

        private string _pracoviste = string.Empty;
        public string Pracoviste
        {
            get => _pracoviste;
            set => SetField(ref _pracoviste, value, nameof(Pracoviste));
        }

        private string _street = string.Empty;
        public string Street
        {
            get => _street;
            set => SetField(ref _street, value, nameof(Street));
        }

        private string _cisloPopisne = string.Empty;
        public string CisloPopisne
        {
            get => _cisloPopisne;
            set => SetField(ref _cisloPopisne, value, nameof(CisloPopisne));
        }

        private string _cisloOrientacni = string.Empty;
        public string CisloOrientacni
        {
            get => _cisloOrientacni;
            set => SetField(ref _cisloOrientacni, value, nameof(CisloOrientacni));
        }

        /// <summary>
        /// Computed on each read without an event: "12" and "3" give "12/3", and an empty
        /// orientation number gives just "12".
        /// </summary>
        public string HouseNumber => CisloPopisne + (Helper.IsNotNullOrEmpty(CisloOrientacni) ? "/" + CisloOrientacni : "");

        private string _psc = string.Empty;
        public string Psc
        {
            get => _psc;
            set => SetField(ref _psc, value, nameof(Psc));
        }

        private string _city = string.Empty;
        public string City
        {
            get => _city;
            set => SetField(ref _city, value, nameof(City));
        }

        /// <summary>
        /// Unlike its neighbours, Sidlo is an auto-property and notifies nothing.
        /// </summary>
        public string Sidlo { get; set; } = string.Empty;

        private string _mnet = string.Empty;
        public string Mnet
        {
            get => _mnet;
            set => SetField(ref _mnet, value, nameof(Mnet));
        }
        /// <summary>
        /// Starts true, which matches the empty default of CorporateSapId.
        /// </summary>
        private bool _mnetIsEnabled = true;
        public bool MnetEnabled
        {
            get => _mnetIsEnabled;
            set => SetField(ref _mnetIsEnabled, value, nameof(MnetEnabled));
        }

        private string _phoneOffice = string.Empty;
        public string PhoneOffice
        {
            get => _phoneOffice;
            set => SetField(ref _phoneOffice, value, nameof(PhoneOffice));
        }

        private string _phoneMobile = string.Empty;
        public string PhoneMobile
        {
            get => _phoneMobile;
            set => SetField(ref _phoneMobile, value, nameof(PhoneMobile));
        }

        private string _emailRegistr = string.Empty;
        public string EmailRegistr
        {
            get => _emailRegistr;
            set => SetField(ref _emailRegistr, value, nameof(EmailRegistr));
        }

        private string _emailContact = string.Empty;
        public string EmailContact
        {
            get => _emailContact;
            set => SetField(ref _emailContact, value, nameof(EmailContact));
        }

        private string _iczListAsString = string.Empty;
        public string IczListAsString
        {
            get => _iczListAsString;
            set => SetField(ref _iczListAsString, value, nameof(IczListAsString));
        }

        private List<string> _iczList = new List<string>();
        public List<string> IczList
        {
            get => _iczList;
            set
            {
                // The given list object is stored as is, and only the string twin raises
                // PropertyChanged: ["1","2"] gives "1,2". Later Add or Remove calls on the list
                // leave IczListAsString unchanged, and a null value makes string.Join throw after
                // the field is already assigned.
                _iczList = value;
                IczListAsString = string.Join(",", value);
            }
        }

        private string _icpListAsString = string.Empty;
        public string IcpListAsString
        {
            get => _icpListAsString;
            set => SetField(ref _icpListAsString, value, nameof(IcpListAsString));
        }

        private List<string> _icpList = new List<string>();
        public List<string> IcpList
        {
            get => _icpList;
            set
            {
                // Same pattern as IczList: the stored list is joined with commas into
                // IcpListAsString, which is the property that notifies.
                _icpList = value;
                IcpListAsString = string.Join(",", value);
            }
        }

        public BindingList<ParticipantDoktor> DoktorList { get; set; } = new BindingList<ParticipantDoktor>();

        public List<dto.Ico> Availableico { get; set; } = new List<dto.Ico>();

        public LifeStatus Status { get; set; }

        private string _odbListAsString = string.Empty;
        public string OdbListAsString
        {
            get => _odbListAsString;
            set => SetField(ref _odbListAsString, value, nameof(OdbListAsString));
        }

        private List<string> _odbList = new List<string>();
        public List<string> OdbList
        {
            get => _odbList;
            set
            {
                // Same pattern again, feeding OdbListAsString.
                _odbList = value;
                OdbListAsString = string.Join(",", value);
            }
        }

        public string ActivationDate { get; protected set; }

        /// <summary>
        /// -1 is the starting tariff before any value is assigned; Tarif raises no change
        /// notification.
        /// </summary>
        private int tarif = -1;
        public int Tarif { get => tarif; set => tarif = value; }
        #region  Tarif
        /// <summary>
        /// Reads as 1 or 0; on write only 1 means true, so 2 or -1 clear TestAccount.
        /// </summary>
        public int InternalAccount { get => TestAccount ? 1 : 0; set => TestAccount = value == 1; }

        /// <summary>
        /// A plain cast in both directions with no range check, so any int stored in Tarif passes
        /// through unchanged.
        /// </summary>
        public TarifEnum TarifEnum { get => (TarifEnum)Tarif; set => Tarif = (int)value; }

        public string TarifName => TarifHelper.TarifToName(TarifEnum);

        public bool TarifVerified { get; set; } = true;
        #endregion
        public bool Disposing { get; private set; } = false;
        public void Dispose()
        {
            // The Disposing flag makes repeated calls return at once.
            if (Disposing)
                return;           
            Disposing = true;
            DoktorList.Clear();
            DoktorList.Clear();
            IcpList.Clear();
            _icpList.Clear();
            IczList.Clear();
            _iczList.Clear();
            OdbList.Clear();
            _odbList.Clear();
            // Status is disposed and then set to null, so later reads see null.
            if (Status != null)
            {
                Status.Dispose();
                Status = null;
            }

        }
        #endregion

        #region Check Values

        public int InstitutionNameLength()
        {
            // Counts UTF-8 bytes, not characters: "Škola" has 5 characters but 6 bytes, because Š
            // takes two bytes.
            return Encoding.UTF8.GetByteCount(OrganizationName);
        }
        /// <summary>
        /// Test character limit and display a warning message if set to false
        /// </summary>
        public bool TestLengthInstitutonName(bool showMessage = true)
        {
            // The limit is 50 bytes. The message showing the byte count appears only when the name
            // is too long and showMessage is true, and the return value is the same either way.
            var ret = InstitutionNameLength() <= 50;
            if (!ret & showMessage)
            {
                MessageBox.Show(Localization.GetResource("RegistrFormControl.InstitutionNameIsLong", InstitutionNameLength()), Localization.GetResource("Dialog.Caption.Warning"));
            }
            return ret;
        } 
        #endregion
    }
}
