/*
 * Applies Windows NT security and sharing through WMI classes. SetShare builds a six-entry DACL
 * from Win32_Trustee and Win32_ace objects and writes it to the folder. It then creates the share
 * through the Share wrapper with an empty DACL, and finally writes a two-entry read DACL to the
 * share's security setting. DelShare removes a share by its upper-cased name.
 * SetSolnenixFolderRights reads the folder's current descriptor, appends one Users entry and
 * writes the descriptor back. Folder paths lose their trailing backslashes before they go into WMI
 * object paths, and a nonzero WMI return value becomes an ApplicationException.
 */
using System;
using System.Security.AccessControl;
using System.Management;
using conftool.ROOT.CIMV2.Win32;
using System.Diagnostics;
using System.ComponentModel;

namespace conftool
{
	/// <summary>
	/// Zprostředkuje NetShareAdd pro Windows NT4 a vyšší
	/// </summary>
	public class ConfToolNt
	{

		/// <summary>
		/// The steps must stay in this order: folder security, then share creation, then share
		/// security, because the share's security setting can only be bound once the share exists.
		/// A failure at any step throws, and the steps already applied are not undone.
		/// </summary>
		static public void SetShare(string shareName, string folderPath)
		{
      // Administrators: full control
      ManagementObject trusteeAdministrators = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeAdministrators["SIDString"] = "S-1-5-32-544";

      ManagementObject aceAdmin_F = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceAdmin_F["AccessMask"] = 2032127;
      aceAdmin_F["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceAdmin_F["AceType"] = 0; // ACCESS_ALLOWED
      aceAdmin_F["Trustee"] = trusteeAdministrators;

      // Anonymous logon: read and execute
      ManagementObject trusteeAnonymous = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeAnonymous["SIDString"] = "S-1-5-7";

      ManagementObject aceAnonymous_R = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceAnonymous_R["AccessMask"] = 1179817;
      aceAnonymous_R["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceAnonymous_R["AceType"] = 0; // ACCESS_ALLOWED
      aceAnonymous_R["Trustee"] = trusteeAnonymous;

      // Creator owner: full control, inherited only
      ManagementObject trusteeOwner = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeOwner["SIDString"] = "S-1-3-0";

      ManagementObject aceOwner_F = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceOwner_F["AccessMask"] = 2032127;
      // Adding INHERIT_ONLY (8) to 3 gives 11, so this entry does not apply to the folder itself
      // and only to files and folders created beneath it.
      aceOwner_F["AceFlags"] = 11; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE | INHERIT_ONLY_ACE
      aceOwner_F["AceType"] = 0; // ACCESS_ALLOWED
      aceOwner_F["Trustee"] = trusteeOwner;

      // Everyone: read and execute
      ManagementObject trusteeEveryone = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeEveryone["SIDString"] = "S-1-1-0";
     
      ManagementObject aceEveryone_R = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceEveryone_R["AccessMask"] = 1179817;
      aceEveryone_R["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceEveryone_R["AceType"] = 0; // ACCESS_ALLOWED
      aceEveryone_R["Trustee"] = trusteeEveryone;

      // SYSTEM: full control
      ManagementObject trusteeSystem = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeSystem["SIDString"] = "S-1-5-18";

      ManagementObject aceSystem_F = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceSystem_F["AccessMask"] = 2032127;
      aceSystem_F["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceSystem_F["AceType"] = 0; // ACCESS_ALLOWED
      aceSystem_F["Trustee"] = trusteeSystem;

      // Users: modify
      ManagementObject trusteeUser = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeUser["SIDString"] = "S-1-5-32-545";

      ManagementObject aceUser_F = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceUser_F["AccessMask"] = 1245631;
      aceUser_F["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceUser_F["AceType"] = 0; // ACCESS_ALLOWED
      aceUser_F["Trustee"] = trusteeUser;

      ManagementObject NewFolderSD = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
      NewFolderSD["ControlFlags"] = 32772; // = SE_DACL_PRESENT (4) + SE_SELF_RELATIVE (32768)
      // The array order becomes the entry order in the DACL that is sent to the folder.
      NewFolderSD["DACL"] = new ManagementBaseObject[] { 
        aceAdmin_F,
        aceAnonymous_R,
        aceOwner_F,
        aceEveryone_R,
        aceSystem_F,
        aceUser_F
      };
      // The trimmed path is embedded in single quotes in the WMI object path, so "C:\Data\"
      // becomes Path='C:\Data'.
      LogicalfileSecuritySetting NewFolderSS = new LogicalfileSecuritySetting(new ManagementPath("Win32_LogicalfileSecuritySetting.Path='" + folderPath.TrimEnd(new char[] { '\\' }) + "'"));
      uint hr = 0;
      try
      {
        // Exceptions thrown by the WMI call and nonzero return codes are wrapped separately below,
        // each inside its own ApplicationException.
        hr = NewFolderSS.SetSecurityDescriptor(NewFolderSD);
      }
      catch (Exception e)
      {
        throw new ApplicationException("Selhalo nastaveni noveho security descriptoru na adresar " + folderPath, e);
      }
      if (hr != 0)
        throw new ApplicationException(
          "Selhalo nastaveni noveho security descriptoru na adresar " + folderPath + " s chybou.",
          new Win32Exception((int)hr));

      ManagementObject NewFolderSD2 = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
      NewFolderSD2["ControlFlags"] = 32772; // = SE_DACL_PRESENT (4) + SE_SELF_RELATIVE (32768)
      // The share is created with this empty-DACL descriptor, and ShareSD replaces it once
      // creation has succeeded.
      NewFolderSD2["DACL"] = new ManagementBaseObject[] { };
      Share SharenameShare = new Share();
      try
      {
        // The share name is upper-cased here, as DelShare also does, and the trailing-backslash
        // trim matches the folder step so both steps refer to the same path.
        Share.Create_SOLNENIX(NewFolderSD2, "ADRESAR PRO AKTUALIZACI PROGRAMU NORDVALE", shareName.ToUpper(), folderPath.TrimEnd(new char[] { '\\' }), 0);
      }
      catch (Exception e)
      {
        throw new ApplicationException(
          "Selhalo vytvoreni nove sdilene slozky " + shareName + "v adresari " + folderPath,
          e);
      }

      ManagementObject ShareSD = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
			ShareSD["ControlFlags"]     = 32772; // = SE_DACL_PRESENT (4) + SE_SELF_RELATIVE (32768)
      // Share-level access is limited to the two read entries reused from the folder DACL; the
      // full-control and modify entries are applied only to the folder.
      ShareSD["DACL"] = new ManagementBaseObject[] { 
        aceAnonymous_R,        
        aceEveryone_R,
      };
			
			// set permissions
      LogicalShareSecuritySetting Share_Security = new LogicalShareSecuritySetting(new ManagementPath(string.Format("Win32_LogicalShareSecuritySetting='{0}'", shareName)));
			// hr is reset so that a stale status from the folder step cannot be mistaken for the
			// share step's result.
			hr = 0;
      try
      {
        hr = Share_Security.SetSecurityDescriptor(ShareSD);
      }
      catch (Exception e)
      {
        throw new ApplicationException(
          "Selhalo nastaveni noveho security descriptoru na sdilene slozce " + shareName ,
          e);
      }
      if(hr != 0)
        throw new ApplicationException(
          "Selhalo nastaveni noveho security descriptoru na sdilene slozce " + shareName + " s chybou.",
					new Win32Exception((int)hr));
		}

    /// <summary>
    /// Binds to the existing share instance by its upper-cased name and deletes it. The return
    /// value of Delete is not inspected, so only exceptions reach the caller.
    /// </summary>
    static public void DelShare(string shareName)
    {
      Trace.WriteLine("Mažu sdílenou složku " + shareName + " ...");
      Share SharenameShare = new Share(shareName.ToUpper());
      SharenameShare.Delete();
      Trace.WriteLine("... složka smazána");
    }

		/// <summary>
		/// Appends a Users modify entry to whatever DACL the folder already has. No check is made
		/// for an existing identical entry, so each call adds one more entry: a 4-entry DACL
		/// becomes 5 entries, and a second run makes it 6.
		/// </summary>
		static public void SetSolnenixFolderRights(string folderPath)
    {
      ManagementBaseObject FolderSD;
      uint hr = 0;
      LogicalfileSecuritySetting FolderSS = new LogicalfileSecuritySetting(new ManagementPath("Win32_LogicalfileSecuritySetting.Path='" + folderPath.TrimEnd(new char[] { '\\' }) + "'"));
      try
      {
        hr = FolderSS.GetSecurityDescriptor(out FolderSD);
      }
      catch (Exception e)
      {
        throw new ApplicationException("Selhalo vyzvednuti security descriptoru na adresare " + folderPath, e);
      }
      if (hr != 0)
        throw new ApplicationException(
          "Selhalo vyzvednuti security descriptoru u adresare " + folderPath + " s chybou.",
          new Win32Exception((int)hr));

      // If the returned descriptor carries no DACL array, aCLs is null and the next line throws
      // NullReferenceException, which is not wrapped in ApplicationException.
      ManagementBaseObject[] aCLs = FolderSD["DACL"] as ManagementBaseObject[];

      // One extra slot is allocated for the new entry, and the copy keeps the existing entries in
      // their original order at the front.
      ManagementBaseObject[] targetACLs = new ManagementBaseObject[aCLs.Length + 1];
      aCLs.CopyTo(targetACLs, 0);

      // Users: modify
      ManagementObject trusteeUser = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
      trusteeUser["SIDString"] = "S-1-5-32-545";

      ManagementObject aceUser_F = new ManagementClass(new ManagementPath("Win32_ace"), null);
      aceUser_F["AccessMask"] = 1245631;
      aceUser_F["AceFlags"] = 3; // OBJECT_INHERIT_ACE | CONTAINER_INHERIT_ACE
      aceUser_F["AceType"] = 0; // ACCESS_ALLOWED
      aceUser_F["Trustee"] = trusteeUser;

      targetACLs[targetACLs.Length - 1] = aceUser_F;

      FolderSD["DACL"] = targetACLs;
      hr = 0;
      try
      {
        // The whole fetched descriptor is written back, so only the DACL changes and its other
        // properties keep their read values.
        hr = FolderSS.SetSecurityDescriptor(FolderSD);
      }
      catch (Exception e)
      {
        throw new ApplicationException(
          "Selhalo nastaveni noveho security descriptoru na adresar " + folderPath,
          e);
      }
      if(hr != 0)
        throw new ApplicationException(
          "Selhalo nastaveni noveho security descriptoru na adresar " + folderPath + " s chybou.",
					new Win32Exception((int)hr));
		}

  }
}
