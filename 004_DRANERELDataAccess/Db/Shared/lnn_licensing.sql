-- The LnnContext logging and settings tables and the LicensingContext tables that both the
-- client's database (empty.sql) and the server's (server.sql) hold. Each of them reads this file
-- inside its own transaction; the build runs sqlite3 in the project folder.

-- LnnContext: Logging
CREATE TABLE `LogEntries` (
	`LogEntryID`	guid NOT NULL,
	`LogEntryTypeID`	smallint NOT NULL,
	`Message`	text COLLATE NOCASE,
	`Xml`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LogEntryID`)
);

CREATE TABLE `FootageLog` (
	`FootageLogID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`UserID`	guid NOT NULL,
	`MinDepth`	float NOT NULL,
	`MaxDepth`	float NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`FootageLogID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`) ON DELETE CASCADE
);

-- LnnContext: Settings
CREATE TABLE `UserSettings` (
	`UserSettingID`	guid NOT NULL,
	`UserID`	guid NOT NULL,
	`Setting`	varchar ( 255 ) COLLATE NOCASE,
	`Value`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`UserSettingID`)
);

-- LicensingContext
CREATE TABLE `Applications` (
	`ApplicationID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Description`	varchar ( 255 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ApplicationID`)
);

CREATE TABLE `aspnet_Users` (
	`UserId`	guid NOT NULL,
	`ApplicationId`	guid NOT NULL,
	`UserName`	varchar ( 100 ) COLLATE NOCASE,
	`LoweredUserName`	varchar ( 100 ) COLLATE NOCASE,
	`MobileAlias`	varchar ( 100 ) COLLATE NOCASE,
	`IsAnonymous`	bit NOT NULL DEFAULT 0,
	`LastActivityDate`	datetime NOT NULL,
	PRIMARY KEY(`UserId`),
	FOREIGN KEY(`ApplicationId`) REFERENCES `Applications`(`ApplicationID`) ON DELETE CASCADE
);

CREATE TABLE `LicenseHolders` (
	`LicenseHolderID`	guid NOT NULL,
	`CompanyID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`NumberOfUsers`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LicenseHolderID`)
);

CREATE TABLE `LicenseLimitTypes` (
	`LicenseLimitTypeID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Description`	varchar ( 255 ) COLLATE NOCASE,
	`DataType`	varchar ( 50 ) COLLATE NOCASE,
	`IsActive`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LicenseLimitTypeID`)
);

CREATE TABLE `Licenses` (
	`LicenseID`	guid NOT NULL,
	`ApplicationID`	guid NOT NULL,
	`LicenseHolderID`	guid NOT NULL,
	`LicenseLimitTypeID`	guid NOT NULL,
	`PurchaseDate`	datetime NOT NULL,
	`SerialNumber`	varchar ( 100 ) COLLATE NOCASE,
	`IsValid`	bit NOT NULL DEFAULT 0,
	`BaseLicenseXml`	text COLLATE NOCASE,
	`LicenseCheckValue`	text COLLATE NOCASE,
	`IsInUse`	bit NOT NULL DEFAULT 0,
	`IsCheckedOut`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LicenseID`),
	FOREIGN KEY(`ApplicationID`) REFERENCES `Applications`(`ApplicationID`) ON DELETE CASCADE,
	FOREIGN KEY(`LicenseHolderID`) REFERENCES `LicenseHolders`(`LicenseHolderID`) ON DELETE CASCADE,
	FOREIGN KEY(`LicenseLimitTypeID`) REFERENCES `LicenseLimitTypes`(`LicenseLimitTypeID`) ON DELETE CASCADE
);

CREATE TABLE `LicenseUser` (
	`LicenseUserID`	guid NOT NULL,
	`LicenseID`	guid NOT NULL,
	`UserID`	guid NOT NULL,
	`LicenseXml`	text COLLATE NOCASE,
	`MachineProfileHash`	varchar ( 255 ) COLLATE NOCASE,
	`TimeUsage`	datetime,
	`IsCurrentUser`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LicenseUserID`),
	FOREIGN KEY(`LicenseID`) REFERENCES `Licenses`(`LicenseID`) ON DELETE CASCADE,
	FOREIGN KEY(`UserID`) REFERENCES `aspnet_Users`(`UserId`) ON DELETE CASCADE
);
