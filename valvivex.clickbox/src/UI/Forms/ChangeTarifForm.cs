/*
 * A modal dialog that lets the user pick a service level for the account in SapID. Levels are
 * coded as 0 basic, 1 plus and 11 pro, and -1 means no account is chosen yet. Setting SapID asks
 * TenantsInfoService for the account count and the current level, then applies them on the UI
 * thread. The Tarif setter drives the Pro row, the form height and the radio selection. Radio and
 * agreement changes re-evaluate whether OK is enabled. OK writes the chosen code back into Tarif,
 * and a billing confirmation can turn the result into Cancel.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using valvivex.clickbox.Classes;
using valvivex.clickbox.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using valvivex.clickbox.UI.Controls;

namespace valvivex.clickbox.UI.Forms
{
	[ComVisible(false)]
	public partial class ChangeTarifForm : Form
	{
		/// <summary>
		/// Indexes into layout.RowStyles: row 4 holds rbPlus, row 5 rbPro and row 6 checkAgreement,
		/// so these values must follow the designer layout.
		/// </summary>
		private enum Rows
		{
			BasicTarif = 4,
			ProTarif = 5,
			Agreement = 6
		}

		/// <summary>
		/// Used only when the localized price-list URL resource is null.
		/// </summary>
		private const string pricesUrl = "https://vendor.example/#cen%C3%ADk";
		/// <summary>
		/// Multiplied by countOfInstitution for the billing confirmation; 3 accounts give 2160,
		/// shown in the culture's N format.
		/// </summary>
		private const int priceForBasic = 720;
		/// <summary>
		/// Windows message sent for system menu commands; its WParam carries the command id.
		/// </summary>
		private const int WM_SYSCOMMAND = 0x0112;

		/// <summary>
		/// Command id of the service-login item inserted into the system menu; WndProc compares
		/// WParam with it.
		/// </summary>
		private const int _systemLogin = 13005;
		private string _sapId = string.Empty;
		private bool _isChangePossible = true;
		private bool _isServiceLogin;
		private bool _isSignatureRequired;
		private int tarif = -1;
		private TenantsInfoService tenantsInfoService;
		/// <summary>
		/// Filled by GetInstitutionCount. Zero switches the OK text to activation and skips the
		/// billing confirmation.
		/// </summary>
		private int countOfInstitution;

		/// <summary>
		/// Id zdravotnického zařízení. Pokud je dialog vyvolán z formu pro výběr neaktivních zařízení, je parametr prázdný,
		/// protož zatím není znám.
		/// </summary>
		public string SapID
		{
			get { return _sapId; }
			set
			{
				_sapId = value;
				Text = string.Format(Localization.GetResource("ChangeTarif"), value);

				// With Wait the lookup blocks the caller. Otherwise it runs on a task off the UI
				// thread, which is why GetInstitutionCount routes UI changes through SafeCall.
				if (Wait)
				{
					GetInstitutionCount();
				}
				else
				{
					TaskFactory factory = new TaskFactory();
					factory.StartNew(() => { GetInstitutionCount(); });
				}
			}
		}

		private void GetInstitutionCount()
		{
			// The out variable shadows the field. The result goes through the Tarif setter, which
			// refreshes the Pro row, the height and the selection.
			countOfInstitution = tenantsInfoService.GetInstitutionCount(SapID, out int tarif);
			this.SafeCall(() =>
			{
				Tarif = tarif;
				btnOK.Text = countOfInstitution == 0 ? "Aktivovat úroveň služby" : string.Format("Nastavit pro všechny účty ({0})", countOfInstitution);
			});
		}

		/// <summary>
		/// Určuje, zda proběhlo servisní přihlášení.
		/// </summary>
		public bool IsServiceLogin
		{
			get { return _isServiceLogin; }
			set
			{
				_isServiceLogin = value;
				SetRadioButtonEnabled();
				// Reassigning the same value reruns the setter, so Pro visibility and radio states
				// follow the new login state.
				Tarif = Tarif;
			}
		}

		public bool IsSignatureAssigned { get; set; }

		public bool IsSignatureRequired
		{
			get => _isSignatureRequired;
			set
			{
				_isSignatureRequired = value;
				// Only toggles visibility; the Agreement row height is set in the constructor.
				checkAgreement.Visible = value;
			}
		}

		/// <summary>
		/// Umožňuje povolit nebo zakázat změnu. Není-li změna možná, zobrazí se tlačítko s vysvětlením a volba úrovně je zakázána (kromě servisního přihlášení).
		/// </summary>
		public bool IsChangePossible
		{
			get { return _isChangePossible; }
			set
			{
				_isChangePossible = value;
				btnWhyNotChange.Visible = !value;
				SetRadioButtonEnabled();
			}
		}

		/// <summary>
		/// Tarif účtu nastavený k datu změny, ev. aktuální stav účtu.
		/// </summary>
		public int Tarif
		{
			get { return tarif; }
			private set
			{
				tarif = value;

				// Example: tarif 1 in AIS mode without service login hides rbPro and collapses its
				// row to 0, and CalcFormHeight shrinks the form.
				bool showProTarif = value == 11 || IsServiceLogin || FormType == FormType.STANDALLONE; // pokud tarif =11 anebo servisní přihlášení nebo standalonní klient
				rbPro.Visible = showProTarif;
				layout.RowStyles[(int)Rows.ProTarif].Height = showProTarif ? 35 : 0.0f;
				CalcFormHeight();

				SelectTarif();
			}
		}

		public FormType FormType { get; set; }

		public bool Wait { get; set; }

		/// <summary>
		/// Inicializuje formulář.
		/// </summary>
		/// <param name="xmlUser">Uživatel běžící služby.</param>
		/// <param name="IcoZZ">IČO vlastníka účtu.</param>
		/// <param name="tarif">Ev. aktuální stav tarifu pro zařízení (SapID). -1 = volba zařízení (sapid), 0 = basic, 1 = plus, 11 = pro.</param>
		/// <param name="IsSaved">Informace, zda byl účet již uložen na server.</param>
		/// <param name="formType">Režim, v němž je služba spuštěna.</param>
		public ChangeTarifForm(Xml xmlUser, int IcoZZ, int tarif = -1, bool IsSaved = false, FormType formType = FormType.AIS)
		{
			InitializeComponent();
			// Reading Handle creates the window. A separator goes in at menu position 5 and the
			// service-login item at 6.
			IntPtr sysMenu = NativeMethods.GetSystemMenu(this.Handle, false);
			NativeMethods.InsertMenu(sysMenu, 5, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_SEPARATOR), 0, string.Empty);
			NativeMethods.InsertMenu(sysMenu, 6, ((int)MFlags.MF_BYPOSITION | (int)MFlags.MF_STRING), _systemLogin, Localization.GetResource("SysMenu.ServicceLogin"));
			FormType = formType;
			teICO.Text = IcoZZ.ToString();
			// Example: a saved account on tarif 1 gives false, while tarif 0 or an unsaved account
			// gives true.
			IsChangePossible = tarif < 1 || !IsSaved;
			Tarif = tarif;
			// Standalone mode collapses the Pro row after the setter sized it; a later Tarif
			// assignment recomputes it.
			layout.RowStyles[(int)Rows.ProTarif].Height = FormType == FormType.STANDALLONE ? 0 : layout.RowStyles[(int)Rows.ProTarif].Height;
			// With no account chosen (-1), the agreement row and control are hidden and the
			// signature counts as not assigned.
			layout.RowStyles[(int)Rows.Agreement].Height = tarif < 0 ? 0 : layout.RowStyles[(int)Rows.Agreement].Height;
			checkAgreement.Visible = tarif >= 0;
			IsSignatureAssigned = tarif >= 0;

			Localization.LocalizeForm(this, "ChangeTarif");
			rbBasic.Text = Localization.GetResource("Tarif.Basic.Name");
			rbPlus.Text = Localization.GetResource("Tarif.Plus.Name");
			rbPro.Text = Localization.GetResource("Tarif.Profi.Name");

			tenantsInfoService = new TenantsInfoService(xmlUser);
		}

		/// <summary>
		/// Zobrazí dialog pro změnu úrovně služby pro aktivní nebo neaktivní účet.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			// In standalone mode, without service login and unless the current level is plus, row
			// 4 and rbPlus are hidden.
			if (FormType == FormType.STANDALLONE && !IsServiceLogin && Tarif != 1)
			{
				layout.RowStyles[(int)Rows.BasicTarif].Height = 0;
				rbPlus.Visible = false;
			}

			CalcFormHeight();
			return base.ShowDialog();
		}

		private void SetRadioButtonEnabled()
		{
			rbBasic.Enabled = IsChangePossible || IsServiceLogin;
			rbPlus.Enabled = IsChangePossible || IsServiceLogin;
			rbPro.Enabled = IsChangePossible || IsServiceLogin;
			// The ICO box is editable under service login, or while its current text fails
			// validation.
			lblICO.Enabled = teICO.Enabled = IsServiceLogin || !ValidationHelper.ValidateICO(teICO, echoToConsole: true);
		}

		private void SelectTarif()
		{
			this.SafeCall(() =>
			{
				switch (Tarif)
				{
					// Forcing IsChangePossible reruns SetRadioButtonEnabled; no radio is checked
					// here.
					case -1:
						IsChangePossible = true;
						rbBasic.Enabled = rbPlus.Enabled = true;
						break;
					case 1:
						rbPlus.Checked = true;
						rbPro.Checked = rbBasic.Checked = false;
						rbBasic.Enabled = IsServiceLogin;
						break;
					case 11:
						rbPro.Checked = true;
						rbPlus.Checked = rbBasic.Checked = false;
						rbBasic.Enabled = rbPlus.Enabled = IsServiceLogin;
						break;
					// Covers 0 and any unlisted code, which select basic.
					default:
						rbBasic.Checked = true;
						rbPlus.Checked = rbPro.Checked = false;
						break;
				}
			});
		}

		private void SetEnableForOkButton(object sender, EventArgs e)
		{
			// OK needs a possible change with the signature either assigned or not required, or
			// service login with the signature assigned. Example: Tarif 1 with rbPlus checked
			// stays disabled because nothing would change.
			bool isEnabled = (IsChangePossible && ((IsSignatureRequired && IsSignatureAssigned) || !IsSignatureRequired)) || (IsServiceLogin && IsSignatureAssigned);

			if (rbBasic.Checked)
			{
				btnOK.Enabled = Tarif != 0 && isEnabled;
			}
			else if (rbPlus.Checked)
			{
				btnOK.Enabled = Tarif != 1 && isEnabled;
			}
			else if (rbPro.Checked)
			{
				btnOK.Enabled = Tarif != 11 && isEnabled;
			}
		}

		private void CalcFormHeight()
		{
			// Fixed allowance for the percent row, which the loop skips. Designer rows give
			// 16+33+28+28+28+49 = 182, so 392 plus the 46 button panel sets Height 438.
			int rowsH = 210;
			for (int i = 0; i < layout.RowCount; i++)
			{
				if (layout.RowStyles[i].SizeType != SizeType.Percent)
				{
					rowsH += (int)layout.RowStyles[i].Height;
				}
			}

			Height = rowsH + pnlButtons.Height;
		}

		#region EVENTS
		private void OnAgreementChanged_checkAgreement(object sender, EventArgs e)
		{
			IsSignatureAssigned = checkAgreement.IsChecked;
			SetEnableForOkButton(sender, e);
		}

		private void OnClick_btnCancel(object sender, EventArgs e)
		{
			// An enabled OK means a pending selection, so closing asks for confirmation first.
			if (btnOK.Enabled)
			{
				if (MessageBox.Show(Localization.GetResource("ChangeTarif.QuestionBeforeClose"),
					Localization.GetResource("ChangeTarif.Dialog.QuestionCaption"),
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					return;
				}
			}

			Close();
		}

		private void OnClick_btnOK(object sender, EventArgs e)
		{
			// btnOK carries DialogResult.OK, so the dialog closes with OK unless this handler sets
			// Cancel.
			Tarif = rbPro.Checked ? 11 : (rbPlus.Checked ? 1 : 0);

			// Only plus chosen without service login and with existing accounts needs the billing
			// agreement. Any button result other than 0 cancels the dialog.
			if (Tarif == 1 && !IsServiceLogin && countOfInstitution > 0)
			{
				StringBuilder text = new StringBuilder();
				text.Append("Závazně tímto objednávám změnu úrovně služby VALVIVEX CLICKBOX");
				text.AppendLine(" pro všechny již založené komunikační účty.");
				text.AppendLine("");
				text.Append("Na základě platného ceníku, bude společností MelviLix Medical Česká republika, s.r.o.");
				text.Append(" vystavena faktura na objednané služby ve výši " + (priceForBasic * countOfInstitution).ToString("N"));
				text.AppendLine(" Kč/rok bez DPH.");
				text.AppendLine("");
				text.AppendLine("**Více na vendor.example**");

				if (MessageBoxExt.Show(text.ToString(), Localization.GetResource("Dialog.Caption.Warning"),
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, Localization.GetResource("Dialog.Agree"), Localization.GetResource("Dialog.DontAgree")) != 0)
				{
					DialogResult = DialogResult.Cancel;
				}
			}
		}

		private void OnClick_btnCeník(object sender, EventArgs e)
		{
			string url = Localization.GetResource("url.cenik") ?? pricesUrl;
			Logger.Info("Open prices", new LoggerParams("url", url));
			Process.Start(new ProcessStartInfo() { FileName = url, UseShellExecute = true });
		}

		private void OnClick_btnWhyNotChange(object sender, EventArgs e)
		{
			MessageBox.Show(Localization.GetResource("ChangeTarif.WhyNotChangeMessage"), Localization.GetResource("Dialog.Caption.Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void OnLeave_teICO(object sender, EventArgs e)
		{
			// Skipped when focus moved to Cancel, and only a non-empty, valid ICO triggers
			// re-evaluation.
			if (!btnCancel.Focused && teICO.Text.IsNotNullOrEmpty() && ValidationHelper.ValidateICO(teICO, echoToConsole: false))
			{
				SetEnableForOkButton(sender, e);
			}
		}
		#endregion

		/// <summary>
		/// Returns the certificate held by the agreement control.
		/// </summary>
		internal CertificateManipulator GetAssignedCertificate()
		{
			return checkAgreement.certMan;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_SYSCOMMAND)
			{
				// The service-login dialog's OK sets IsServiceLogin, and the message still reaches
				// base.WndProc.
				if (m.WParam.ToInt32() == _systemLogin)
				{
					ServisniPristupForm form = new ServisniPristupForm();
					IsServiceLogin = form.ShowDialog() == DialogResult.OK;
				}
			}

			base.WndProc(ref m);
		}
	}
}
