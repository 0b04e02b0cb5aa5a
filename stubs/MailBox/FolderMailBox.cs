// Stand-in for the mailbox EmailImporter reads (the server's mail account, not in this
// repository): an IMailBox over a folder. Each message is a folder under Inbox/ holding
// message.txt (header lines "From: ", "Subject: ", "Date: " in ISO form) and its attachments as
// the other files. Moving a message moves its folder to <folder>/; a reply is written to
// Sent/<message>.txt as "To:", "Subject:", a blank line and the body.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Email.MailBox;

namespace MailBox.StandIn
{
    public class FolderMailBox : IMailBox
    {
        private readonly string _root;

        public FolderMailBox(string root, string emailAddress)
        {
            _root = root;
            EmailAddress = emailAddress;
        }

        public string EmailAddress { get; }

        public Task<IEnumerable<IEmail>> GetEmailsAsync(bool includeAttachments)
        {
            var inbox = Path.Combine(_root, "Inbox");
            var emails = Directory.Exists(inbox) ? Directory.GetDirectories(inbox).Select(d => new FolderEmail(d, includeAttachments)).ToList() : new List<FolderEmail>();
            return Task.FromResult<IEnumerable<IEmail>>(emails);
        }

        public Task ReplyToEmailAsync(IEmail email, string body)
        {
            var sent = Directory.CreateDirectory(Path.Combine(_root, "Sent")).FullName;
            File.WriteAllText(Path.Combine(sent, Path.GetFileName(((FolderEmail)email).Folder) + ".txt"),
                $"To: {email.FromAddress}\nSubject: RE: {email.Subject}\n\n{body}\n");
            return Task.CompletedTask;
        }

        public Task MoveEmailAsync(IEmail email, string folder)
        {
            var message = (FolderEmail)email;
            var target = Directory.CreateDirectory(Path.Combine(_root, folder)).FullName;
            Directory.Move(message.Folder, Path.Combine(target, Path.GetFileName(message.Folder)));
            return Task.CompletedTask;
        }

        private class FolderEmail : IEmail
        {
            public FolderEmail(string folder, bool includeAttachments)
            {
                Folder = folder;
                var header = File.ReadAllLines(Path.Combine(folder, "message.txt")).TakeWhile(l => l.Length > 0)
                    .ToDictionary(l => l.Substring(0, l.IndexOf(':')), l => l.Substring(l.IndexOf(':') + 1).Trim());
                FromAddress = header["From"];
                Subject = header["Subject"];
                Date = DateTime.Parse(header["Date"], CultureInfo.InvariantCulture);
                Attachments = includeAttachments
                    ? Directory.GetFiles(folder).Where(f => Path.GetFileName(f) != "message.txt").OrderBy(f => f).Select(f => new FileAttachment(f)).ToList()
                    : new List<FileAttachment>();
            }

            public string Folder { get; }
            public DateTime Date { get; }
            public string FromAddress { get; }
            public string Subject { get; }
            public IEnumerable<IEmailAttachment> Attachments { get; }
        }

        private class FileAttachment : IEmailAttachment
        {
            private readonly string _path;

            public FileAttachment(string path)
            {
                _path = path;
            }

            public string FileName => Path.GetFileName(_path);

            public byte[] GetBytes() => File.ReadAllBytes(_path);
        }
    }
}
