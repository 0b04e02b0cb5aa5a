/*
 * Holds the data of one email template as plain settable properties, with recipients kept as
 * sequences of address strings.
 */
using System.Collections.Generic;

namespace DRANEREL.Application.Templates.Email
{
    public class EmailTemplate
    {
        public IEnumerable<string> ToAddresses { get; set; }

        public IEnumerable<string> CcAddresses { get; set; }

        public string Subject { get; set; }

        public string FileName { get; set; }

        public string Body { get; set; }
    }
}
