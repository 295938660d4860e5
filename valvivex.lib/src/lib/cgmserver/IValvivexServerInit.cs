namespace valvivex.lib.cgmserver
{
    /// <summary>
    /// Init2 takes all its settings through a single IInitStruct.
    /// </summary>
    public interface IValvivexServerInit
    {
        void Close();
        void Init2(IInitStruct initStruct);
        /// <summary>
        /// Handle okna odesílajícího požadavek, využívá se například pro dialogy
        /// </summary>
        object ComMsmHandle { get; set; }
    }
}
