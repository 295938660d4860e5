namespace valvivex.lib.ADEL
{
    /// <summary>
    /// The base of the ADEL client interfaces.
    /// </summary>
    public interface IAdel
    {
    }
}
