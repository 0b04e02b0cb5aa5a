using System;
namespace DRANEREL.Rest.Model.User { 
/// <summary>
/// The signed-in user as the server describes it (api/v1/users/current/info).
/// </summary>
public class UserInfo
{
	public Guid UserID{ get; set; }
	public Guid CompanyID{ get; set; }
	public string FirstName{ get; set; }
	public string LastName{ get; set; }
	public string EmailAddress{ get; set; }
	public string[] Roles{ get; set; }
	public bool ResetPassword{ get; set; }
}
}
