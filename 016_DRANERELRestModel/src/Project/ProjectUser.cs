/*
 * Links one user to one project and carries their display names. ProjectID and UserID are marked
 * [Required], while ProjectUserID may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Project
{
    public class ProjectUser
    {
        public Guid? ProjectUserID { get; set; }
        [Required]
        public Guid ProjectID { get; set; }
        public string ProjectName { get; set; }
        [Required]
        public Guid UserID { get; set; }
        public string UserName { get; set; }
        public string ProjectCompanyName { get; set; }
    }
}
