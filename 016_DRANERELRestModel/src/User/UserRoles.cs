/*
 * Sets the role names for one user. Roles is marked [Required], so null fails validation but an
 * empty array does not.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.User { 
public class UserRoles
{
	public Guid UserID{ get; set; }
	[Required]
	public string[] Roles{ get; set; }
}
}
