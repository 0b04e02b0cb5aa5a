using System.Collections.Generic;
using System.Threading.Tasks;

namespace DRANEREL.Email.MailBox
{
    /// <summary>
    /// A mailbox that EmailImporter reads data files from; the caller supplies it.
    /// </summary>
    public interface IMailBox
    {
        string EmailAddress { get; }

        Task<IEnumerable<IEmail>> GetEmailsAsync(bool includeAttachments);

        Task ReplyToEmailAsync(IEmail email, string body);

        Task MoveEmailAsync(IEmail email, string folder);
    }
}
