namespace VALVIVEX.Tools.Serialization
{
    /// <summary>
    /// The file methods take full paths; the text and file forms should agree for the same type.
    /// </summary>
    public interface ISerialization
    {
        /// <summary>
        /// Serializacja
        /// </summary>
        string Serialize<TSource>(TSource source);

        /// <summary>
        /// Serializacia do suboru
        /// </summary>
        void SerializeToFile<TSource>(TSource source, string fileFullPath);

        /// <summary>
        /// Deserializacia zo suboru
        /// </summary>
        TTarget DeserializeFromFile<TTarget>(string fileFullPath);

        /// <summary>
        /// Deserializacia
        /// </summary>
        TTarget Deserialize<TTarget>(string text);
    }
}
