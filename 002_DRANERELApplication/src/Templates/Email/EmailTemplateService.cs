/*
 * Gives the base template service its folder for email templates, a fixed path under the user's
 * documents folder that is created when missing.
 */
using System;
using System.IO;

namespace DRANEREL.Application.Templates.Email
{
    public class EmailTemplateService : TemplateService<EmailTemplate>
    {
        public EmailTemplateService(byte[] defaultBytes) : base(defaultBytes) { }

        protected override DirectoryInfo GetTemplateDir()
        {
            var documentsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            var path = Path.Combine(documentsFolder, "Contoso Labs/LatNav .Net/Templates/Email");
            var dir = new DirectoryInfo(path);

            if (!dir.Exists)
            {
                // Create also builds any missing parent folders of the nested path.
                dir.Create();
            }

            return dir;
        }
    }
}
