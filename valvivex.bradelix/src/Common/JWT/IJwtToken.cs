namespace valvivex.bradelix.Common.JWT
{
    /// <summary>
    /// A client-assertion token that the eHealth token endpoint exchanges for an access token.
    /// </summary>
    public interface IJwtToken
    {
    }
}
