namespace valvivex.clickbox {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizationSlovak {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationSlovak() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("valvivex.clickbox.LocalizationSlovak", typeof(LocalizationSlovak).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Dialog_Caption_Question {
            get {
                return ResourceManager.GetString("Dialog.Caption.Question", resourceCulture);
            }
        }

        internal static string Dialog_Caption_Warning {
            get {
                return ResourceManager.GetString("Dialog.Caption.Warning", resourceCulture);
            }
        }

        internal static string Dialog_ItemIsShort {
            get {
                return ResourceManager.GetString("Dialog.ItemIsShort", resourceCulture);
            }
        }

        internal static string Dialog_MandatoryError {
            get {
                return ResourceManager.GetString("Dialog.MandatoryError", resourceCulture);
            }
        }

        internal static string Dialog_Question_CancelRegistration {
            get {
                return ResourceManager.GetString("Dialog.Question.CancelRegistration", resourceCulture);
            }
        }

        internal static string InstutionRegisterForm {
            get {
                return ResourceManager.GetString("InstutionRegisterForm", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_ActivationKeyCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.ActivationKeyCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnCancel {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnCancel", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnDoctorDelete {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnDoctorDelete", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnDoctorEdit {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnDoctorEdit", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnDoktorAdd {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnDoktorAdd", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnDoktorDelete {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnDoktorDelete", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnDoktorEdit {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnDoktorEdit", resourceCulture);
            }
        }

        internal static string InstutionRegisterForm_btnIcpEdit {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnIcpEdit", resourceCulture);
            }
        }

        internal static string InstutionRegisterForm_btnIczEdit {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnIczEdit", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnOdbEdit {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnOdbEdit", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_btnOK {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.btnOK", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_DoctorsHeader {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.DoctorsHeader", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_EmailCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.EmailCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_grid_DoctorName_HeaderText {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.grid.DoctorName.HeaderText", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_grid_ICL_HeaderText {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.grid.ICL.HeaderText", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_grid_Phone_HeaderText {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.grid.Phone.HeaderText", resourceCulture);
            }
        }

        internal static string InstutionRegisterForm_IcpCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.IcpCaption", resourceCulture);
            }
        }

        internal static string InstutionRegisterForm_IczCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.IczCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_LifeNumberCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.LifeNumberCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_LifeUidCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.LifeUidCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_MNETCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.MNETCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_OdbCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.OdbCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_OrganizationICO {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.OrganizationICO", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_OrganizationNameCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.OrganizationNameCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_PhoneMobileCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.PhoneMobileCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_PhoneOfficeCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.PhoneOfficeCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_SapIdCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.SapIdCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_WorklaceHeader {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.WorklaceHeader", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_WorkplaceAddressHouseNumberCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.WorkplaceAddressHouseNumberCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_WorkplaceAdressCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.WorkplaceAdressCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_WorkplaceCityCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.WorkplaceCityCaption", resourceCulture);
            }
        }
        
        internal static string InstutionRegisterForm_WorkplaceNameCaption {
            get {
                return ResourceManager.GetString("InstutionRegisterForm.WorkplaceNameCaption", resourceCulture);
            }
        }
        
        internal static string ItemsEditForm {
            get {
                return ResourceManager.GetString("ItemsEditForm", resourceCulture);
            }
        }
        
        internal static string ItemsEditForm_btnAdd {
            get {
                return ResourceManager.GetString("ItemsEditForm.btnAdd", resourceCulture);
            }
        }
        
        internal static string ItemsEditForm_btnCancel {
            get {
                return ResourceManager.GetString("ItemsEditForm.btnCancel", resourceCulture);
            }
        }
        
        internal static string ItemsEditForm_btnDelete {
            get {
                return ResourceManager.GetString("ItemsEditForm.btnDelete", resourceCulture);
            }
        }
        
        internal static string ItemsEditForm_btnSave {
            get {
                return ResourceManager.GetString("ItemsEditForm.btnSave", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_AviableDoctorCaption {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.AviableDoctorCaption", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_btnAddDoctor {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.btnAddDoctor", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_btnCancel {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.btnCancel", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_btnOK {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.btnOK", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_btnRemoveDoctor {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.btnRemoveDoctor", resourceCulture);
            }
        }
        
        internal static string ParticipationDoktorForm_ParticipationDoktorCaption {
            get {
                return ResourceManager.GetString("ParticipationDoktorForm.ParticipationDoktorCaption", resourceCulture);
            }
        }
    }
}
