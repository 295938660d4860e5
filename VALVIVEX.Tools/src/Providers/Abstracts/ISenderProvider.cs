using VALVIVEX.Tools.Recipients.Abstracts;
using VALVIVEX.Tools.Senders.Abstracts;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a sender by recipient type.
    /// The sender is picked by recipient.
    /// </summary>
    public interface ISenderProvider: IProvider
    {
        TSender GetSender<TSender>(RecipientType recipientType) where TSender:ISender;
    }

}
