using System.Runtime.InteropServices;

namespace valvivex.clickbox
{
    /// <summary>What the registration form does: register a new institution or edit an existing account.</summary>
    [ComVisible(false)]
    public enum FormMode { ADD, EDIT, NEW, Registration }

    /// <summary>Who opened the form: the practice software (AIS), the standalone client, or nobody named.</summary>
    [ComVisible(false)]
    public enum FormType { NONE, AIS, STANDALLONE }

    /// <summary>The edition of the product; ARMY when the installed product is the army's one.</summary>
    [ComVisible(false)]
    public enum Speciality { NONE, ARMY }

    /// <summary>The service level of a contract as the server numbers it (0 basic/none, 1 plus, 11 pro).</summary>
    [ComVisible(false)]
    public enum TarifEnum { None = 0, Plus = 1, Profi = 11 }

    /// <summary>The answer of MessageBoxExt: which of its (up to three) buttons was pressed.</summary>
    [ComVisible(false)]
    public enum ExtDialogResult { Cancel, No, YesOk }

    /// <summary>Flags of InsertMenu (winuser.h).</summary>
    [ComVisible(false)]
    public enum MFlags { MF_STRING = 0x0000, MF_BYPOSITION = 0x0400, MF_SEPARATOR = 0x0800 }
}
