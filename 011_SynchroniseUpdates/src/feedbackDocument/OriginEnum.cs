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
        /// Created by the server core for a client's update request (upgrade.php).
        /// </summary>
        UPDATED
    }
}
