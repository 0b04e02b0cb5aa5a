-- Seed of the client's local SQLite database. The build turns this file into empty.db, which
-- Initializer.InitializeSqliteDatabase("LnnDB") copies into place when the LnnDB file does not
-- exist yet. Nothing else creates a database file at start-up, so AuthDB uses this same file:
-- it holds the LnnContext tables (logging, settings, transfer, and the Users, Companies and
-- Contacts tables that FootageLog.User brings into that model) and the LicensingContext tables.
-- No LnnDB change exists, so user_version stays 0 and the upgrade at start-up only stores the
-- version. Types and collation follow the WellDB changes, as in well.sql.

BEGIN TRANSACTION;

.read Db/Shared/lnn_licensing.sql

-- LnnContext: Transfer
CREATE TABLE `SyncTracking` (
	`SyncTrackingID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`IsSuccessful`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`SyncTrackingID`)
);

CREATE TABLE `DataState` (
	`DataStateID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`OffsetNeedsSave`	bit NOT NULL DEFAULT 0,
	`StartDepth`	float NOT NULL,
	`EndDepth`	float NOT NULL,
	`Flags`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`DataStateID`)
);

CREATE TABLE `DeleteQueue` (
	`DeleteQueueID`	guid NOT NULL,
	`Table`	varchar ( 100 ) COLLATE NOCASE,
	`PKName`	varchar ( 100 ) COLLATE NOCASE,
	`DeletePK`	guid NOT NULL,
	`BlobPath`	varchar ( 255 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	`LateralID`	guid NOT NULL,
	PRIMARY KEY(`DeleteQueueID`)
);

-- LnnContext: Organization
CREATE TABLE `Companies` (
	`CompanyID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Address1`	varchar ( 100 ) COLLATE NOCASE,
	`Address2`	varchar ( 100 ) COLLATE NOCASE,
	`City`	varchar ( 100 ) COLLATE NOCASE,
	`StateProv`	varchar ( 100 ) COLLATE NOCASE,
	`Country`	varchar ( 100 ) COLLATE NOCASE,
	`PrimaryContactID`	guid,
	`PhoneNumber`	varchar ( 100 ) COLLATE NOCASE,
	`ManageWellFeet`	bit NOT NULL DEFAULT 0,
	`Feet`	int NOT NULL,
	`RealTimeDataMonitoring`	bit,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	`PrimaryContact_ContactID`	guid,
	PRIMARY KEY(`CompanyID`),
	FOREIGN KEY(`PrimaryContact_ContactID`) REFERENCES `Contacts`(`ContactID`)
);

CREATE TABLE `Users` (
	`UserID`	guid NOT NULL,
	`CompanyID`	guid NOT NULL,
	`FirstName`	varchar ( 100 ) COLLATE NOCASE,
	`LastName`	varchar ( 100 ) COLLATE NOCASE,
	`EmailAddress`	varchar ( 255 ) COLLATE NOCASE,
	`UserStateFlag`	int,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`UserID`),
	FOREIGN KEY(`CompanyID`) REFERENCES `Companies`(`CompanyID`) ON DELETE CASCADE
);

CREATE TABLE `Contacts` (
	`ContactID`	guid NOT NULL,
	`UserID`	guid,
	`FirstName`	varchar ( 100 ) COLLATE NOCASE,
	`LastName`	varchar ( 100 ) COLLATE NOCASE,
	`DisplayName`	varchar ( 100 ) COLLATE NOCASE,
	`Title`	varchar ( 100 ) COLLATE NOCASE,
	`Company`	varchar ( 100 ) COLLATE NOCASE,
	`EmailAddress`	varchar ( 255 ) COLLATE NOCASE,
	`AddressLine1`	varchar ( 100 ) COLLATE NOCASE,
	`City`	varchar ( 100 ) COLLATE NOCASE,
	`StateProv`	varchar ( 100 ) COLLATE NOCASE,
	`ContactFlags`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ContactID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`)
);

-- LicensingContext: the client's activation and licence
CREATE TABLE `Activation` (
	`ActivationID`	guid NOT NULL,
	`LicenseID`	guid NOT NULL,
	`SerialNumber`	varchar ( 100 ) COLLATE NOCASE,
	`MachineMacAddress`	varchar ( 100 ) COLLATE NOCASE,
	`ReferenceId`	int NOT NULL,
	`ProfileHash`	varchar ( 255 ) COLLATE NOCASE,
	`DateActivated`	datetime NOT NULL,
	`AllowNewMachine`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ActivationID`),
	FOREIGN KEY(`LicenseID`) REFERENCES `Licenses`(`LicenseID`) ON DELETE CASCADE
);

CREATE TABLE `ClientLicenses` (
	`ClientLicenseID`	guid NOT NULL,
	`SerialNumber`	varchar ( 100 ) COLLATE NOCASE,
	`LicenseID`	guid NOT NULL,
	`LicenseTypeID`	guid NOT NULL,
	`UserID`	guid NOT NULL,
	`LicenseXML`	text COLLATE NOCASE,
	`LicenseCheckValue`	text COLLATE NOCASE,
	`IsCheckedOut`	bit NOT NULL DEFAULT 0,
	`ClientLicenseExpirationDate`	datetime,
	`IsActive`	bit NOT NULL DEFAULT 0,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`ClientLicenseID`)
);

PRAGMA user_version = 0;

COMMIT;
