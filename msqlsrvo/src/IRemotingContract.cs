namespace MSQL.Interface
{
    /// <summary>
    /// Remote entry point: one call by name with its arguments passed by reference.
    /// </summary>
    public interface IRemotingContract
    {
        object NetDo(string routine, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10, ref object v11, ref object v12, ref object v13, ref object v14, ref object v15, ref object v16);

        string NetXecute(string command);
    }
}
