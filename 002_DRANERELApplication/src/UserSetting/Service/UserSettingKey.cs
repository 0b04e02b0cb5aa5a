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
        FS,
        // Keys of the LatNavNet client; settings are stored under the key's name, so these are
        // the names its saved settings carry.
        RecentViews,
        WindowState,
        UseServerUrl,
        UserPassword,
        SecurityToken,
        FullUserName,
        TimeZoneId,
        QuickReportPath,
        ReportCompleteOpenReport,
        ReportCompleteEmailReport,
        ReportCompleteSelectedTemplate,
        Lateral_OperatorTimeZone,
        Lateral_Report_Path,
        ReportCreatePdf_ShowShading,
        ReportCreatePdf_RotateTsp
	}
}
