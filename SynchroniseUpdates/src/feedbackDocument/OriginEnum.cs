#region Using Directives



#endregion

namespace feedbackDocument
{
    /// <summary>
    /// Tells the feedback document whether it was created by the server or by a client.
    /// </summary>
    public enum OriginEnum
    {
        cgmserver,
        client,
        /// <summary>
        /// Written by the server core when it answers a client's update request.
        /// </summary>
        UPDATED
    }
}
