/*
 * Shared helpers for the WinForms client: they turn on visual styles, own one lazily created user
 * preferences store and can delete it, wrap a native handle as an owner window, and build the help
 * file path. On a mapped network drive that path is rewritten to the share's remote name. They
 * also pick the window icon by matching the static HostProduct string and paint a DataGridView
 * cell as an icon, text, or both, greyed out when disabled. Last, they detect design-time hosting.
 * HostProduct should be set before GetDefaultIcon is called, since the icon depends on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using valvivex.clickbox.Properties;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
	/// <summary>
	/// Pomocné metody pro cust. rozhraní.
	/// </summary>
	internal static class UIHelper
	{
		/// <summary>
		/// Explicitně použije kód umožňující používat vzhled Windows XP.
		/// </summary>
		public static void ApplyVisualSettings()
		{
			// This only has an effect when it runs before the first window is created.
			Application.EnableVisualStyles();
		}

		// používá se při šířce stejné jako 100% na monitoru 1920x1080
		public static int FormScalingFactor = 100;
		private static string helpFile { get; set; } = "clickbox.chm";

		/// <summary>
		/// Holds the executing assembly's version number as text; it is read once, when the class
		/// is first used.
		/// </summary>
		public static string PnModuleVersion = String.Format("{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
		/// <summary>
		/// An empty value matches none of the host product names in GetDefaultIcon, so the default
		/// icon is used.
		/// </summary>
		public static string HostProduct = "";

		/// <summary>
		/// Zajišťuje přístup k uživatelským nastavením.
		/// </summary>
		/// <returns>Objekt umožňující přístup k uživatelským nastavením.</returns>
		public static IUserPreferencesPersistor GetUserPreferencesPersistor()
		{
			// The store is created on the first call and reused after that. If the constructor
			// throws, the error is logged and null is returned, and the next call tries again.
			if (userPreferencesPersistor == null)
			{
				try
				{
					userPreferencesPersistor = new UserPreferences("UserPreferenceseClickboxClient.xml");
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}

			return userPreferencesPersistor;
		}
		static private IUserPreferencesPersistor userPreferencesPersistor = null;

		/// <summary>
		/// Smaže vše uložené v uživatelských nastavéních.
		/// </summary>
		public static void DeleteUserPreferences()
		{
			try
			{
				// The store is created here if it does not exist, because the delete goes through
				// its instance.
				if (userPreferencesPersistor == null) // pokud není inicializovaný nastavení tak se aspon znova nainicializuje
					userPreferencesPersistor = new UserPreferences("UserPreferenceseClickboxClient.xml");
				userPreferencesPersistor.DeleteAll();
				// Clearing the field makes the next GetUserPreferencesPersistor build a fresh
				// store. When the file is missing, that store starts empty, because
				// UserPreferences.LoadData ignores FileNotFoundException.
				userPreferencesPersistor = null;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Returns null for a zero handle. A handle that belongs to a WinForms control gives that
		/// control; any other handle is looked up through NativeWindow.
		/// </summary>
		public static IWin32Window WindowFromHandle(IntPtr handle)
		{
			IWin32Window window = null;
			if (handle != IntPtr.Zero)
			{
				window = Control.FromHandle(handle);
				if (window == null) { window = NativeWindow.FromHandle(handle); }
			}
			return window;
		}

		/// <summary>
		/// Returns the bare help file name unless the current directory is on a network drive with
		/// a drive letter. For Z:\apps on a mapped drive, the result is the connection's remote
		/// name + "\apps\" + the help file name. Any exception is logged, and the result falls back
		/// to the bare name.
		/// </summary>
		internal static string HelpUrl
		{
			get
			{
				string retVal = helpFile;
				try
				{
					string curDir = Directory.GetCurrentDirectory();

					string driveLetter = Directory.GetDirectoryRoot(curDir);
					DriveInfo driveInfo = new DriveInfo(driveLetter);
					if (driveInfo.DriveType == DriveType.Network)
					{
						// Only paths shaped like "X:\..." go on, because the drive letter and the
						// text after the third character are both cut out of the path by position.
						if ((curDir.Substring(1, 1) == ":") && (curDir.Substring(2, 1) == @"\"))
						{
							StringBuilder existingConnectionRemoteName = new StringBuilder(255);
							int existingConnectionRemoteNameLength = existingConnectionRemoteName.Capacity;

							NativeMethods.WNetGetConnection(driveLetter.Substring(0, 2), existingConnectionRemoteName, ref existingConnectionRemoteNameLength);
							// A remote name that is still empty counts as a failure. The throw
							// sends the code to the catch, so the bare help file name is returned.
							if (existingConnectionRemoteName.Length == 0) { throw new Exception("WNetGetConnection asi ohlásil chybu (par. " + driveLetter + ")."); }
							retVal = existingConnectionRemoteName.ToString() + @"\" + curDir.Substring(3) + (curDir.EndsWith(@"\") ? "" : @"\") + helpFile;
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}

				Logger.Result(new LoggerParams("HelpFileName", retVal));
				return retVal;
			}
		}

		/// <summary>
		/// Vrací ikonu odpovídajcí nastavené aplikaci
		/// </summary>
		/// <returns>Ikona aplikace.</returns>
		public static Icon GetDefaultIcon()
		{

			// Each check compares HostProduct with a name from the resources, in order, and the
			// first match picks the icon; an unknown value falls through to the default icon.
			if (HostProduct == Resources.PRODUCT_NAME_FOR_AMICUS)
			{
				return Resources.Amicus;
			}

			if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDOKTOR)
			{
				return Resources.Pcdoktor;
			}

			if (HostProduct == Resources.PRODUCT_NAME_FOR_PCDENT)
			{
				return Resources.Pcdent;
			}

			if (HostProduct == Resources.PRODUCT_NAME_FOR_DENTIST)
			{
				return Resources.Dentist;
			}

			if (HostProduct == Resources.PRODUCT_NAME_FOR_MEDICUS)
			{
				return Resources.Medicus;
			}

			//defaultní hodnota
			return Resources.VALVIVEX;
		}


		/// <summary>
		/// Draws the whole cell itself and marks the event handled so the grid skips its own
		/// painting. For a 41x21 cell with no padding, the client area is 40x20. A MiddleCenter
		/// cell then gets an 18x18 icon moved right by (40-18)/2 = 11. Any other alignment puts the
		/// icon 4 pixels in, with the text starting 5 pixels after it.
		/// </summary>
		public static void PaintDataGridViewCell(DataGridViewCellPaintingEventArgs e, Icon icon, string text, bool enabled)
		{
			e.Handled = true;

			bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;

			//Paint the Background
			e.PaintBackground(e.ClipBounds, selected);

			//Calculate the client area
			Rectangle clientBounds = e.CellBounds;
			clientBounds.Width -= 1;
			clientBounds.Height -= 1;
			clientBounds.Offset(e.CellStyle.Padding.Left, e.CellStyle.Padding.Top);
			clientBounds.Width = clientBounds.Width - e.CellStyle.Padding.Horizontal;
			clientBounds.Height = clientBounds.Height - e.CellStyle.Padding.Vertical;

			//Calculate the image client area 
			Rectangle imageBounds = clientBounds;
			if (icon != null)
			{
				if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter) //image
				{
					imageBounds.Offset(0, 1);
					imageBounds.Height -= 2;

					int pad = 1;
					if (imageBounds.Width - imageBounds.Height > 0) //odsunutí ikony doprava je-li široká políčko
					{
						pad = (imageBounds.Width - imageBounds.Height) / 2;
					}
					imageBounds.Offset(pad, 0);
					imageBounds.Width = imageBounds.Height;
				}
				else //icon + text
				{
					imageBounds.Offset(4, 1);
					imageBounds.Height -= 2;
					imageBounds.Width = imageBounds.Height;
				}
			}

			if ((icon != null))
			{
				if (enabled)
				{
					e.Graphics.DrawIcon(icon, imageBounds);
				}
				else
				{
					// This matrix mixes each colour channel toward a weighted grey, keeps 10% of
					// the original channel, and scales alpha to 0.6, so the icon looks faded.
					float alfa = 0.1f;
					ColorMatrix colorMatrix = new ColorMatrix(new float[][]{
																				new float[] {(1 - alfa) * 0.3086f + alfa, (1 - alfa) * 0.3086f, (1 - alfa) * 0.3086f, 0.0f, 0.0f},
																				new float[] {(1 - alfa) * 0.6094f, (1 - alfa) * 0.6094f + alfa, (1 - alfa) * 0.6094f, 0.0f, 0.0f},
																				new float[] {(1 - alfa) * 0.0820f, (1 - alfa) * 0.0820f, (1 - alfa) * 0.0820f + alfa, 0.0f, 0.0f},
																				new float[] {0.0f, 0.0f, 0.0f, 0.6f, 0.0f},
																				new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
																			});
					ImageAttributes attributes = new ImageAttributes();
					attributes.SetColorMatrix(colorMatrix);

					e.Graphics.DrawImage(icon.ToBitmap(), imageBounds, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, attributes);
				}
			}

			//Calculate the text client area.
			if (!String.IsNullOrEmpty(text))
			{
				Rectangle textBounds = clientBounds;
				if (icon != null)
				{
					// Only the left edge moves and the width stays the same. The Intersect below
					// then trims the overhang on the right, so the text stays inside the client
					// area.
					textBounds.X = imageBounds.Right + 5;
				}
				textBounds.Intersect(clientBounds);

				//Draw the text                
				using (SolidBrush brush = new SolidBrush(selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor))
				{
					using (StringFormat format = new StringFormat())
					{
						format.Alignment = StringAlignment.Near;
						format.LineAlignment = StringAlignment.Center;
						format.FormatFlags = StringFormatFlags.NoWrap;
						format.Trimming = StringTrimming.EllipsisCharacter;
						e.Graphics.DrawString(text, e.CellStyle.Font, brush, textBounds, format);
					}
				}
			}

		}

        /// <summary>
        /// The first Site found while walking up the parent chain decides the result. If no control
        /// has a Site, the method falls back to LicenseManager, then to comparing the process name
        /// with the shown string, ignoring case.
        /// </summary>
        internal static bool IsDesignMode(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("ctrl");
            }

            // 1. check Site is Design or by containership
            Control p = control;
            do
            {
                if (p.Site != null) { return p.Site.DesignMode; }
                p = p.Parent;
            }
            while (p != null);

            // 2. check LicenseManager
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) { return true; }

            // 3. check ProcessName is DevEnv
            using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
            {
                if (String.Equals(process.ProcessName.Trim(), "devenv", StringComparison.InvariantCultureIgnoreCase)) { return true; }
            }

            return false;
        }
    }
}
