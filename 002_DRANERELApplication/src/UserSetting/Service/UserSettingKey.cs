namespace DRANEREL.Application.UserSetting.Service
{
	/// <summary>
	/// Keys for user settings, stored by name or number.
	/// </summary>
	public enum UserSettingKey
	{
		ReportPath,
		PasswordSalt,
		UserLogon,
		PasswordHash,
		UserName,
		UserCompanyID,
		HideHelpGuides,
		LateralFormPenPercentInZoneStart,
		LateralPercentInZoneStartMD,
		LateralPercentInZoneEndMD,
		ShowShading,
		ReportRotateTSP,
		ReportTimeZone,
		ReportCompleteUpload,
		ReportCompleteOpen,
		ReportCompleteOpenFolder,
		ReportCompleteEmail,
		ReportTemplate,
		ReportEmailTemplate,
        FS
	}
}
