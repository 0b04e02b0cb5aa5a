-- Seed of a per-well SQLite database (WellDB). The build turns this file into well.db, which
-- WellRepository.AttachDatabase(createNew) copies to well_<id>.db in the data directory.
-- It holds the DranerelContext tables at user_version 0, the form before the WellDB changes:
-- DbConnectionHelper.UpgradeDatabase then runs V_001 .. V_010 (002 src/Client/Db/WellDB) and
-- stores WellRepository.DbVersion, after which every table and column the EF model maps is
-- there. So, unlike the model, this file still has:
--   WellLocations      without KBHeight, SurfaceNorthing, SurfaceEasting (V_003 adds them);
--   ColorUserSettings  without GraphID (V_004 adds it);
--   GraphLabels        without TrackNumber (V_006 rebuilds the table);
--   Formations         with Source (V_007 rebuilds the table);
--   Reports            with ReportDefinitionID NOT NULL and the x scales (V_009, V_010 rebuild it);
--   Tracks             with text origins, without x scales and inversion flags (V_010 rebuilds it);
--   CurveTypes         the lookup of CurveType values that V_001 adds two rows to (not in the model).
-- Types follow the WellDB changes: guid, bit, smallint, int, float (double), real (Single),
-- datetime, varchar/text COLLATE NOCASE. Foreign keys follow the model's relationships, with
-- ON DELETE CASCADE where EF cascades (required relationships); TrackDefinitions.YAxisID
-- refers to YAxis, the table its values come from. Not Wells.CompanyID, Laterals.UserID and
-- Laterals.KickoffSurveyID: the client keeps no companies or users, and well checkout stores the
-- lateral before its surveys.

BEGIN TRANSACTION;

-- Organization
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
	PRIMARY KEY(`CompanyID`),
	FOREIGN KEY(`PrimaryContactID`) REFERENCES `Contacts`(`ContactID`)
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

CREATE TABLE `PhoneNumbers` (
	`PhoneNumberID`	guid NOT NULL,
	`ContactID`	guid,
	`Number`	varchar ( 100 ) COLLATE NOCASE,
	`Extension`	varchar ( 100 ) COLLATE NOCASE,
	`PhoneNumberTypeId`	smallint NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`PhoneNumberID`),
	FOREIGN KEY(`ContactID`) REFERENCES `Contacts`(`ContactID`)
);

CREATE TABLE `Countries` (
	`CountryID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`IsMeasuredInFeet`	bit NOT NULL DEFAULT 0,
	`ISOAlphaCode`	varchar ( 3 ) COLLATE NOCASE,
	`ISONumberCode`	varchar ( 3 ) COLLATE NOCASE,
	`CreatedDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`CountryID`)
);

CREATE TABLE `Operators` (
	`OperatorID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`OperatorID`)
);

CREATE TABLE `OperatorContacts` (
	`OperatorContactID`	guid NOT NULL,
	`OperatorID`	guid NOT NULL,
	`ContactID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`OperatorContactID`),
	FOREIGN KEY(`ContactID`) REFERENCES `Contacts`(`ContactID`) ON DELETE CASCADE,
	FOREIGN KEY(`OperatorID`) REFERENCES `Operators`(`OperatorID`) ON DELETE CASCADE
);

CREATE TABLE `DirectionalDrillers` (
	`DirectionalDrillerID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`SurveyTemplateId`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`DirectionalDrillerID`)
);

CREATE TABLE `DirectionalDrillerContacts` (
	`DirectionalDrillerContactID`	guid NOT NULL,
	`DirectionalDrillerID`	guid NOT NULL,
	`ContactID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`DirectionalDrillerContactID`),
	FOREIGN KEY(`ContactID`) REFERENCES `Contacts`(`ContactID`) ON DELETE CASCADE,
	FOREIGN KEY(`DirectionalDrillerID`) REFERENCES `DirectionalDrillers`(`DirectionalDrillerID`) ON DELETE CASCADE
);

-- Well
CREATE TABLE `WellLocations` (
	`WellLocationID`	guid NOT NULL,
	`Country`	varchar ( 100 ) COLLATE NOCASE,
	`State`	varchar ( 100 ) COLLATE NOCASE,
	`County`	varchar ( 100 ) COLLATE NOCASE,
	`Field`	varchar ( 100 ) COLLATE NOCASE,
	`Township`	varchar ( 100 ) COLLATE NOCASE,
	`Latitude`	float,
	`Longitude`	float,
	`UsesFeet`	bit NOT NULL DEFAULT 0,
	`Section`	varchar ( 100 ) COLLATE NOCASE,
	`Range`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WellLocationID`)
);

CREATE TABLE `Wells` (
	`WellID`	guid NOT NULL,
	`CompanyID`	guid NOT NULL,
	`OperatorContactID`	guid NOT NULL,
	`DirectionalDrillerContactID`	guid NOT NULL,
	`WellLocationID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Number`	varchar ( 100 ) COLLATE NOCASE,
	`Version`	varchar ( 100 ) COLLATE NOCASE,
	`Closed`	bit NOT NULL DEFAULT 0,
	`EstimatedStartDate`	datetime,
	`EstimatedEndDate`	datetime,
	`Report_Scheme`	varchar ( 10 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WellID`),
	FOREIGN KEY(`DirectionalDrillerContactID`) REFERENCES `DirectionalDrillerContacts`(`DirectionalDrillerContactID`) ON DELETE CASCADE,
	FOREIGN KEY(`OperatorContactID`) REFERENCES `OperatorContacts`(`OperatorContactID`) ON DELETE CASCADE,
	FOREIGN KEY(`WellLocationID`) REFERENCES `WellLocations`(`WellLocationID`) ON DELETE CASCADE
);

CREATE TABLE `WellAssignments` (
	`WellAssignmentID`	guid NOT NULL,
	`AssignedUserID`	guid,
	`AssignedByUserID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`AssignmentStatusID`	smallint NOT NULL,
	`DateAssigned`	datetime NOT NULL,
	`LastSynchUp`	datetime,
	`LastSynchDown`	datetime,
	`DataStatusFlags`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WellAssignmentID`),
	FOREIGN KEY(`AssignedByUserID`) REFERENCES `Users`(`UserID`) ON DELETE CASCADE,
	FOREIGN KEY(`AssignedUserID`) REFERENCES `Users`(`UserID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`) ON DELETE CASCADE
);

CREATE TABLE `Offsets` (
	`OffsetID`	guid NOT NULL,
	`WellLocationID`	guid NOT NULL,
	`OperatorName`	varchar ( 100 ) COLLATE NOCASE,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Number`	varchar ( 100 ) COLLATE NOCASE,
	`NorthDistance`	float,
	`EastDistance`	float,
	`Offset_Type`	varchar ( 1 ) COLLATE NOCASE,
	`Data_Present_Flag`	varchar ( 1 ) COLLATE NOCASE,
	`Note`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`OffsetID`),
	FOREIGN KEY(`WellLocationID`) REFERENCES `WellLocations`(`WellLocationID`) ON DELETE CASCADE
);

CREATE TABLE `WellOffsets` (
	`WellOffsetID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`OffsetID`	guid NOT NULL,
	`IsPrimary`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WellOffsetID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`) ON DELETE CASCADE,
	FOREIGN KEY(`OffsetID`) REFERENCES `Offsets`(`OffsetID`) ON DELETE CASCADE
);

CREATE TABLE `Formations` (
	`FormationID`	guid NOT NULL,
	`OffsetID`	guid NOT NULL,
	`Name`	varchar ( 50 ) COLLATE NOCASE,
	`Source`	varchar ( 50 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`FormationID`),
	FOREIGN KEY(`OffsetID`) REFERENCES `Offsets`(`OffsetID`) ON DELETE CASCADE
);

CREATE TABLE `Laterals` (
	`LateralID`	guid NOT NULL,
	`WellID`	guid,
	`OffsetID`	guid,
	`ParentLateralID`	guid,
	`LASTemplateID`	guid,
	`SurveyTemplateID`	guid,
	`UserID`	guid,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`APICode`	varchar ( 50 ) COLLATE NOCASE,
	`IsPostDrill`	bit,
	`KickoffDepth`	float,
	`KickoffSurveyID`	guid,
	`ProposedAzimuth`	float NOT NULL,
	`NullValue`	float,
	`Step`	float,
	`Sequence`	int NOT NULL,
	`StratigraphicDatumID`	guid,
	`TargetCenterLineDip`	float,
	`CenterLineTargetTSP`	float,
	`CenterLineKbTVD`	float,
	`CenterLineInclination`	float,
	`LastCalculatedMeasureDepth`	float,
	`Data_Present_Flag`	varchar ( 1 ) COLLATE NOCASE,
	`Data_Changed_Flag`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LateralID`),
	FOREIGN KEY(`OffsetID`) REFERENCES `Offsets`(`OffsetID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`),
	FOREIGN KEY(`StratigraphicDatumID`) REFERENCES `Formations`(`FormationID`)
);

CREATE TABLE `LateralNotes` (
	`LatNoteID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`LatNoteTxt`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LatNoteID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `SurveyData` (
	`SurveyDataID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`FileProcessorID`	guid,
	`MeasureDepth`	float NOT NULL,
	`Inclination`	float NOT NULL,
	`Azimuth`	float NOT NULL,
	`TrueVerticalDepth`	float,
	`NorthSouth`	float,
	`EastWest`	float,
	`VerticalSection`	float,
	`DogLegSeverity`	float,
	`BuildupRate`	float,
	`ClosureDistance`	float,
	`ClosureDirection`	float,
	`InclinationRadians`	float,
	`AzimuthRadians`	float,
	`BuildupRateRadians`	float,
	`PlotAzimuth`	float,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`SurveyDataID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `Plans` (
	`PlanID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`IsActive`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`PlanID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `PlanData` (
	`PlanDataID`	guid NOT NULL,
	`PlanID`	guid NOT NULL,
	`FileProcessorID`	guid,
	`MeasureDepth`	float NOT NULL,
	`Inclination`	float NOT NULL,
	`Azimuth`	float NOT NULL,
	`TrueVerticalDepth`	float,
	`NorthSouth`	float,
	`EastWest`	float,
	`VerticalSection`	float,
	`DogLegSeverity`	float,
	`BuildupRate`	float,
	`ClosureDistance`	float,
	`ClosureDirection`	float,
	`InclinationRadians`	float,
	`AzimuthRadians`	float,
	`BuildupRateRadians`	float,
	`PlotAzimuth`	float,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`PlanDataID`),
	FOREIGN KEY(`PlanID`) REFERENCES `Plans`(`PlanID`) ON DELETE CASCADE
);

CREATE TABLE `CurveTypes` (
	`CurveTypeID`	smallint NOT NULL,
	`Name`	varchar ( 50 ) NOT NULL COLLATE NOCASE,
	PRIMARY KEY(`CurveTypeID`)
);

CREATE TABLE `CurveTypeLookups` (
	`CurveTypeLookupID`	guid NOT NULL,
	`Mnemonic`	varchar ( 50 ) COLLATE NOCASE,
	`CurveTypeID`	smallint NOT NULL,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`CurveTypeLookupID`)
);

CREATE TABLE `Curves` (
	`CurveID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`CurveTypeID`	smallint NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Unit`	varchar ( 50 ) COLLATE NOCASE,
	`Description`	varchar ( 255 ) COLLATE NOCASE,
	`ApiCode`	varchar ( 50 ) COLLATE NOCASE,
	`Ordinal`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	`IsCalculated`	bit NOT NULL DEFAULT 0,
	`Expression`	text COLLATE NOCASE,
	PRIMARY KEY(`CurveID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `CurveData` (
	`CurveDataID`	guid NOT NULL,
	`CurveID`	guid NOT NULL,
	`FileProcessorID`	guid,
	`Depth`	float NOT NULL,
	`Value`	float,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`CurveDataID`),
	FOREIGN KEY(`CurveID`) REFERENCES `Curves`(`CurveID`) ON DELETE CASCADE
);

CREATE TABLE `CurveVariables` (
	`CurveVariableID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`CurveID`	guid NOT NULL,
	`DependentCurveID`	guid NOT NULL,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`CurveVariableID`),
	FOREIGN KEY(`DependentCurveID`) REFERENCES `Curves`(`CurveID`) ON DELETE CASCADE,
	FOREIGN KEY(`CurveID`) REFERENCES `Curves`(`CurveID`) ON DELETE CASCADE
);

CREATE TABLE `CurveDataFiles` (
	`CurveDataFileID`	guid NOT NULL,
	`FilePath`	varchar ( 255 ) COLLATE NOCASE,
	`LateralID`	guid NOT NULL,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`CurveDataFileID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `Faults` (
	`FaultID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`MeasureDepth`	float NOT NULL,
	`ThrowValue`	real NOT NULL,
	`Direction`	real NOT NULL,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`FaultID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `FormationPenetrations` (
	`FormationPentrationID`	guid NOT NULL,
	`FormationID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`MeasureDepth`	float NOT NULL,
	`DistanceFromStratigraphicDatum`	float,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`FormationPentrationID`),
	FOREIGN KEY(`FormationID`) REFERENCES `Formations`(`FormationID`) ON DELETE CASCADE,
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `Variances` (
	`VarianceID`	guid NOT NULL,
	`OffsetID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`OffsetShift`	float NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`VarianceID`),
	FOREIGN KEY(`OffsetID`) REFERENCES `Offsets`(`OffsetID`) ON DELETE CASCADE,
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `Clones` (
	`CloneID`	guid NOT NULL,
	`OriginalID`	guid NOT NULL,
	`ClonedID`	guid NOT NULL,
	`CloneOfID`	guid,
	`ParentClonedID`	guid,
	`CloneTypeID`	smallint,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`CloneID`),
	FOREIGN KEY(`CloneOfID`) REFERENCES `Clones`(`CloneID`),
	FOREIGN KEY(`ParentClonedID`) REFERENCES `Clones`(`CloneID`)
);

CREATE TABLE `SeriesDataFiles` (
	`SeriesDataFileID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`SeriesDataTypeID`	smallint NOT NULL,
	`IndexColumn`	int NOT NULL,
	`RowCount`	int NOT NULL,
	`ColumnCount`	int NOT NULL,
	`FilePath`	varchar ( 255 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`SeriesDataFileID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE
);

CREATE TABLE `SeriesDataColumns` (
	`SeriesDataColumnID`	guid NOT NULL,
	`SeriesDataFileID`	guid NOT NULL,
	`ColumnNumber`	int NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`SeriesDataColumnID`),
	FOREIGN KEY(`SeriesDataFileID`) REFERENCES `SeriesDataFiles`(`SeriesDataFileID`) ON DELETE CASCADE
);

-- Charting
CREATE TABLE `XAxis` (
	`XAxisID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`XAxisID`)
);

CREATE TABLE `YAxis` (
	`YAxisID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`YAxisID`)
);

CREATE TABLE `ReportDefinitions` (
	`ReportDefinitionID`	guid NOT NULL,
	`ReportTitle`	varchar ( 255 ) COLLATE NOCASE,
	`MaxNumTracks`	smallint NOT NULL,
	`XAxisID`	guid NOT NULL,
	`ReportXAxisID`	int NOT NULL,
	`InitialXAxisLow`	real,
	`InitialXAxisHigh`	real,
	`InitialXAxisMajor`	real,
	`InitialXAxisMinor`	real,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ReportDefinitionID`),
	FOREIGN KEY(`XAxisID`) REFERENCES `XAxis`(`XAxisID`) ON DELETE CASCADE
);

CREATE TABLE `TrackDefinitions` (
	`TrackDefinitionID`	guid NOT NULL,
	`TrackTitle`	varchar ( 255 ) COLLATE NOCASE,
	`XAxisID`	guid NOT NULL,
	`YAxisID`	guid NOT NULL,
	`RequiredFlag`	bit,
	`InitialYAxisLow`	real,
	`InitialYAxisHigh`	real,
	`InitialYAxisMajor`	real,
	`InitialYAxisMinor`	real,
	`InitialBackgroundColor`	int,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`TrackDefinitionID`),
	FOREIGN KEY(`XAxisID`) REFERENCES `XAxis`(`XAxisID`) ON DELETE CASCADE,
	FOREIGN KEY(`YAxisID`) REFERENCES `YAxis`(`YAxisID`) ON DELETE CASCADE
);

CREATE TABLE `GraphDefinitions` (
	`GraphDefinitionID`	guid NOT NULL,
	`Title`	varchar ( 255 ) COLLATE NOCASE,
	`XAxisID`	guid NOT NULL,
	`YAxisID`	guid NOT NULL,
	`XPlotCurveTypeID`	smallint,
	`YPlotCurveTypeID`	smallint,
	`MultipleFlag`	varchar ( 1 ) COLLATE NOCASE,
	`Required`	bit NOT NULL DEFAULT 0,
	`InitialCurveColor`	int NOT NULL,
	`InitialCurveLineStyle`	smallint NOT NULL,
	`InitialCurveLineWeight`	smallint NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`GraphDefinitionID`),
	FOREIGN KEY(`XAxisID`) REFERENCES `XAxis`(`XAxisID`) ON DELETE CASCADE,
	FOREIGN KEY(`YAxisID`) REFERENCES `YAxis`(`YAxisID`) ON DELETE CASCADE
);

CREATE TABLE `Reports` (
	`ReportID`	guid NOT NULL,
	`LateralID`	guid,
	`WellID`	guid NOT NULL,
	`Name`	varchar ( 60 ) NOT NULL COLLATE NOCASE,
	`ReportDefinitionID`	guid NOT NULL,
	`xScaleLow`	real,
	`xScaleHigh`	real,
	`xScaleMinor`	real,
	`xScaleMajor`	real,
	`Header`	varchar ( 50 ) COLLATE NOCASE,
	`Trailer`	varchar ( 50 ) COLLATE NOCASE,
	`ReportFrequency`	varchar ( 1 ) NOT NULL COLLATE NOCASE,
	`xAxisID`	guid NOT NULL,
	`SchemeOverride`	varchar ( 1 ) NOT NULL COLLATE NOCASE,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`ReportID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`),
	FOREIGN KEY(`ReportDefinitionID`) REFERENCES `ReportDefinitions`(`ReportDefinitionID`),
	FOREIGN KEY(`xAxisID`) REFERENCES `XAxis`(`XAxisID`)
);

CREATE TABLE `Tracks` (
	`TrackID`	guid NOT NULL,
	`ReportID`	guid NOT NULL,
	`TrackDefinitionID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`Name`	varchar ( 60 ) NOT NULL COLLATE NOCASE,
	`PositionOnReport`	smallint NOT NULL,
	`yScaleLow`	real,
	`yScaleHigh`	real,
	`yOrigin`	varchar ( 10 ) COLLATE NOCASE,
	`yScaleMajor`	real,
	`yScaleMinor`	real,
	`xOrigin`	varchar ( 10 ) COLLATE NOCASE,
	`BackgroundColor`	integer DEFAULT 0,
	`Header`	varchar ( 50 ) COLLATE NOCASE,
	`xAxisID`	guid,
	`yAxisID`	guid,
	`SpaceProportion`	smallint NOT NULL,
	`ShowLegend`	bit NOT NULL DEFAULT 0,
	`Deleted`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	PRIMARY KEY(`TrackID`),
	FOREIGN KEY(`ReportID`) REFERENCES `Reports`(`ReportID`),
	FOREIGN KEY(`TrackDefinitionID`) REFERENCES `TrackDefinitions`(`TrackDefinitionID`),
	FOREIGN KEY(`xAxisID`) REFERENCES `XAxis`(`XAxisID`),
	FOREIGN KEY(`yAxisID`) REFERENCES `YAxis`(`YAxisID`)
);

CREATE TABLE `Graphs` (
	`GraphID`	guid NOT NULL,
	`GraphDefinitionID`	guid NOT NULL,
	`TrackID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`XPlotCurveTypeID`	smallint,
	`YPlotCurveTypeID`	smallint,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Color`	int NOT NULL,
	`LineStyle`	smallint NOT NULL,
	`LineWeight`	smallint NOT NULL,
	`ExKeyName`	varchar ( 100 ) COLLATE NOCASE,
	`Extensions`	text COLLATE NOCASE,
	`ZIndex`	int,
	`UseDots`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`GraphID`),
	FOREIGN KEY(`GraphDefinitionID`) REFERENCES `GraphDefinitions`(`GraphDefinitionID`) ON DELETE CASCADE,
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE,
	FOREIGN KEY(`TrackID`) REFERENCES `Tracks`(`TrackID`) ON DELETE CASCADE
);

CREATE TABLE `GraphLabels` (
	`GraphLabelID`	guid NOT NULL,
	`TrackID`	guid NOT NULL,
	`GraphID`	guid,
	`IsXY`	bit NOT NULL DEFAULT 0,
	`XValue`	float NOT NULL,
	`YValue`	float NOT NULL,
	`LabelText`	varchar ( 60 ) COLLATE NOCASE,
	`BorderType`	smallint NOT NULL,
	`IsConnected`	bit NOT NULL DEFAULT 0,
	`Offset`	smallint NOT NULL,
	`Orientation`	smallint NOT NULL,
	`FontName`	varchar ( 24 ) COLLATE NOCASE,
	`FontSize`	smallint NOT NULL,
	`FontBold`	bit NOT NULL DEFAULT 0,
	`FontItalic`	bit NOT NULL DEFAULT 0,
	`Rotate`	smallint NOT NULL,
	`HorizontalAlignment`	smallint NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`GraphLabelID`),
	FOREIGN KEY(`GraphID`) REFERENCES `Graphs`(`GraphID`),
	FOREIGN KEY(`TrackID`) REFERENCES `Tracks`(`TrackID`) ON DELETE CASCADE
);

CREATE TABLE `GraphLabelFormationPenetrations` (
	`GraphLabelFormPenID`	guid NOT NULL,
	`GraphLabelID`	guid NOT NULL,
	`FormationPenetrationID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`GraphLabelFormPenID`),
	FOREIGN KEY(`FormationPenetrationID`) REFERENCES `FormationPenetrations`(`FormationPentrationID`) ON DELETE CASCADE,
	FOREIGN KEY(`GraphLabelID`) REFERENCES `GraphLabels`(`GraphLabelID`) ON DELETE CASCADE
);

CREATE TABLE `ColorUserSettings` (
	`ColorUserSettingID`	guid NOT NULL,
	`ReportID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`TrackID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ColorUserSettingID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE,
	FOREIGN KEY(`ReportID`) REFERENCES `Reports`(`ReportID`) ON DELETE CASCADE,
	FOREIGN KEY(`TrackID`) REFERENCES `Tracks`(`TrackID`)
);

CREATE TABLE `ColorDynamicSegments` (
	`ColorDynamicSegmentID`	guid NOT NULL,
	`ColorUserSettingID`	guid NOT NULL,
	`LineColor`	int NOT NULL,
	`StartMeasureDepth`	float NOT NULL,
	`EndMeasureDepth`	float NOT NULL,
	`IndexUsed`	int NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ColorDynamicSegmentID`),
	FOREIGN KEY(`ColorUserSettingID`) REFERENCES `ColorUserSettings`(`ColorUserSettingID`) ON DELETE CASCADE
);

CREATE TABLE `ReportLastSurveyTexts` (
	`ReportLastSurveyTextID`	guid NOT NULL,
	`ReportID`	guid NOT NULL,
	`LateralID`	guid NOT NULL,
	`MeasureDepth`	float,
	`VerticalSection`	float,
	`TrueVerticalDepth`	float,
	`Dip`	float,
	`VarianceFromTSP0`	float,
	`CenterLineTargetTVD`	float,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ReportLastSurveyTextID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`) ON DELETE CASCADE,
	FOREIGN KEY(`ReportID`) REFERENCES `Reports`(`ReportID`) ON DELETE CASCADE
);

-- Project
CREATE TABLE `Projects` (
	`ProjectID`	guid NOT NULL,
	`CompanyID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Description`	varchar ( 255 ) COLLATE NOCASE,
	`UserID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ProjectID`),
	FOREIGN KEY(`CompanyID`) REFERENCES `Companies`(`CompanyID`) ON DELETE CASCADE,
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`)
);

CREATE TABLE `ProjectWells` (
	`ProjectWellID`	guid NOT NULL,
	`ProjectID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ProjectWellID`),
	FOREIGN KEY(`ProjectID`) REFERENCES `Projects`(`ProjectID`) ON DELETE CASCADE,
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`) ON DELETE CASCADE
);

CREATE TABLE `ProjectOffsets` (
	`ProjectOffsetID`	guid NOT NULL,
	`ProjectID`	guid NOT NULL,
	`OffsetID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ProjectOffsetID`),
	FOREIGN KEY(`OffsetID`) REFERENCES `Offsets`(`OffsetID`) ON DELETE CASCADE,
	FOREIGN KEY(`ProjectID`) REFERENCES `Projects`(`ProjectID`) ON DELETE CASCADE
);

CREATE TABLE `ProjectFormations` (
	`ProjectFormationID`	guid NOT NULL,
	`ProjectID`	guid NOT NULL,
	`FormationID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ProjectFormationID`),
	FOREIGN KEY(`FormationID`) REFERENCES `Formations`(`FormationID`) ON DELETE CASCADE,
	FOREIGN KEY(`ProjectID`) REFERENCES `Projects`(`ProjectID`) ON DELETE CASCADE
);

CREATE TABLE `ProjectUsers` (
	`ProjectUserID`	guid NOT NULL,
	`ProjectID`	guid NOT NULL,
	`UserID`	guid NOT NULL,
	`IsCurrentProject`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ProjectUserID`),
	FOREIGN KEY(`ProjectID`) REFERENCES `Projects`(`ProjectID`) ON DELETE CASCADE,
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`) ON DELETE CASCADE
);

-- Invoices
CREATE TABLE `ServiceOfferings` (
	`ServiceOfferingID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`ServiceOfferingTypeID`	smallint NOT NULL,
	`Rate`	float NOT NULL,
	`CompanyID`	guid,
	`UserID`	guid,
	`StartDate`	datetime,
	`EndDate`	datetime,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ServiceOfferingID`),
	FOREIGN KEY(`CompanyID`) REFERENCES `Companies`(`CompanyID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`)
);

CREATE TABLE `Invoices` (
	`InvoiceID`	guid NOT NULL,
	`InvoiceNumber`	varchar ( 100 ) COLLATE NOCASE,
	`OwnerID`	guid NOT NULL,
	`CompanyID`	guid,
	`InvoiceStatusID`	smallint NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`InvoiceID`),
	FOREIGN KEY(`CompanyID`) REFERENCES `Companies`(`CompanyID`),
	FOREIGN KEY(`OwnerID`) REFERENCES `Users`(`UserID`) ON DELETE CASCADE
);

CREATE TABLE `WellInvoices` (
	`InvoiceID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`WellName`	varchar ( 100 ) COLLATE NOCASE,
	`WellNumber`	varchar ( 100 ) COLLATE NOCASE,
	`RigNumber`	varchar ( 100 ) COLLATE NOCASE,
	`ApiCode`	varchar ( 50 ) COLLATE NOCASE,
	`AfePoNumber`	varchar ( 100 ) COLLATE NOCASE,
	`Formation`	varchar ( 100 ) COLLATE NOCASE,
	`County`	varchar ( 100 ) COLLATE NOCASE,
	`State`	varchar ( 100 ) COLLATE NOCASE,
	`ClientGeologist`	varchar ( 100 ) COLLATE NOCASE,
	`StartDate`	datetime,
	`EndDate`	datetime,
	`Notes`	text COLLATE NOCASE,
	PRIMARY KEY(`InvoiceID`),
	FOREIGN KEY(`InvoiceID`) REFERENCES `Invoices`(`InvoiceID`)
);

CREATE TABLE `InvoiceChanges` (
	`InvoiceChangeID`	guid NOT NULL,
	`InvoiceID`	guid NOT NULL,
	`InvoiceStatusID`	smallint NOT NULL,
	`Changes`	text COLLATE NOCASE,
	`UserID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`InvoiceChangeID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`) ON DELETE CASCADE,
	FOREIGN KEY(`InvoiceID`) REFERENCES `Invoices`(`InvoiceID`) ON DELETE CASCADE
);

CREATE TABLE `LineItems` (
	`LineItemID`	guid NOT NULL,
	`ServiceOfferingID`	guid NOT NULL,
	`InvoiceID`	guid NOT NULL,
	`StartDate`	datetime,
	`EndDate`	datetime,
	`StartDepth`	float,
	`EndDepth`	float,
	`Count`	float,
	`RateOverride`	float,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`LineItemID`),
	FOREIGN KEY(`InvoiceID`) REFERENCES `Invoices`(`InvoiceID`) ON DELETE CASCADE,
	FOREIGN KEY(`ServiceOfferingID`) REFERENCES `ServiceOfferings`(`ServiceOfferingID`) ON DELETE CASCADE
);

-- Import
CREATE TABLE `Templates` (
	`TemplateID`	guid NOT NULL,
	`TemplateTypeID`	smallint NOT NULL,
	`Path`	varchar ( 255 ) COLLATE NOCASE,
	`TemplateXml`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`TemplateID`)
);

CREATE TABLE `FileProcessors` (
	`FileProcessorID`	guid NOT NULL,
	`FileTypeID`	smallint NOT NULL,
	`LateralID`	guid,
	`FilePath`	varchar ( 255 ) COLLATE NOCASE,
	`ErrorText`	text COLLATE NOCASE,
	`RecordsProcessed`	int,
	`ProcessTime`	int,
	`Successful`	bit NOT NULL DEFAULT 0,
	`ExchangeMessageID`	varchar ( 255 ) COLLATE NOCASE,
	`ExchangeAttachmentID`	varchar ( 255 ) COLLATE NOCASE,
	`TemplateID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`FileProcessorID`),
	FOREIGN KEY(`LateralID`) REFERENCES `Laterals`(`LateralID`),
	FOREIGN KEY(`TemplateID`) REFERENCES `Templates`(`TemplateID`)
);

CREATE TABLE `FileSummaries` (
	`FileSummaryID`	guid NOT NULL,
	`FileProcessID`	guid NOT NULL,
	`MinDepth`	float,
	`MaxDepth`	float,
	`Step`	float,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`FileSummaryID`),
	FOREIGN KEY(`FileProcessID`) REFERENCES `FileProcessors`(`FileProcessorID`) ON DELETE CASCADE
);

-- Workflow
CREATE TABLE `WorkflowTypes` (
	`WorkflowTypeID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`Description`	varchar ( 255 ) COLLATE NOCASE,
	`ObjectType`	varchar ( 100 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WorkflowTypeID`)
);

CREATE TABLE `Workflows` (
	`WorkflowID`	guid NOT NULL,
	`WorkflowName`	varchar ( 100 ) COLLATE NOCASE,
	`WorkflowStartingUrl`	varchar ( 255 ) COLLATE NOCASE,
	`WorkflowStepImage`	varchar ( 255 ) COLLATE NOCASE,
	`WorkflowRole`	varchar ( 100 ) COLLATE NOCASE,
	`IsVisible`	bit,
	`WorkflowTypeID`	guid,
	`WorkflowEndingUrl`	varchar ( 255 ) COLLATE NOCASE,
	`NotifyUsersInRoles`	varchar ( 255 ) COLLATE NOCASE,
	`StartsWorkflowID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WorkflowID`),
	FOREIGN KEY(`WorkflowTypeID`) REFERENCES `WorkflowTypes`(`WorkflowTypeID`)
);

CREATE TABLE `UserWorkflowDefinitions` (
	`UserWorkflowDefinitionID`	guid NOT NULL,
	`WorkflowID`	guid NOT NULL,
	`UserWorkflowStep`	int,
	`UserWorkflowStepLink`	varchar ( 255 ) COLLATE NOCASE,
	`UserWorkflowStepDescription`	varchar ( 255 ) COLLATE NOCASE,
	`UserWorkflowStepIcon`	varchar ( 255 ) COLLATE NOCASE,
	`ParentStep`	int,
	`IsExternalLink`	bit,
	`IsVisible`	bit,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`UserWorkflowDefinitionID`),
	FOREIGN KEY(`WorkflowID`) REFERENCES `Workflows`(`WorkflowID`) ON DELETE CASCADE
);

-- Messaging
CREATE TABLE `DistributionLists` (
	`DistributionListID`	guid NOT NULL,
	`Name`	varchar ( 100 ) COLLATE NOCASE,
	`UserID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`DistributionListID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`)
);

CREATE TABLE `DistributionListsContacts` (
	`DistributionListContactID`	guid NOT NULL,
	`DistributionListID`	guid NOT NULL,
	`ContactID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`DistributionListContactID`),
	FOREIGN KEY(`ContactID`) REFERENCES `Contacts`(`ContactID`) ON DELETE CASCADE,
	FOREIGN KEY(`DistributionListID`) REFERENCES `DistributionLists`(`DistributionListID`) ON DELETE CASCADE
);

CREATE TABLE `WellDistributionLists` (
	`WellDistributionListID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`DistributionListID`	guid NOT NULL,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`WellDistributionListID`),
	FOREIGN KEY(`DistributionListID`) REFERENCES `DistributionLists`(`DistributionListID`) ON DELETE CASCADE
);

CREATE TABLE `Messages` (
	`MessageID`	guid NOT NULL,
	`ReceivedFrom`	varchar ( 255 ) COLLATE NOCASE,
	`SentTo`	varchar ( 255 ) COLLATE NOCASE,
	`SendToDistributionListID`	guid,
	`Subject`	varchar ( 255 ) COLLATE NOCASE,
	`Text`	text COLLATE NOCASE,
	`UserID`	guid,
	`ExchangeMessageID`	varchar ( 255 ) COLLATE NOCASE,
	`MessageTypeID`	smallint NOT NULL,
	`MessageStatusID`	smallint NOT NULL,
	`MessagePriorityID`	smallint,
	`WellID`	guid,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`MessageID`),
	FOREIGN KEY(`SendToDistributionListID`) REFERENCES `DistributionLists`(`DistributionListID`),
	FOREIGN KEY(`UserID`) REFERENCES `Users`(`UserID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`)
);

CREATE TABLE `MessageAttachments` (
	`MessageAttachmentID`	guid NOT NULL,
	`MessageID`	guid NOT NULL,
	`ExchangeAttachmentID`	varchar ( 255 ) COLLATE NOCASE,
	`FileName`	varchar ( 255 ) COLLATE NOCASE,
	`FileProcessorID`	guid,
	`Processed`	bit NOT NULL DEFAULT 0,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`MessageAttachmentID`),
	FOREIGN KEY(`FileProcessorID`) REFERENCES `FileProcessors`(`FileProcessorID`),
	FOREIGN KEY(`MessageID`) REFERENCES `Messages`(`MessageID`) ON DELETE CASCADE
);

CREATE TABLE `MessageQueue` (
	`MessageQueueID`	guid NOT NULL,
	`ContactID`	guid NOT NULL,
	`Message`	text COLLATE NOCASE,
	`QueueStatusID`	int NOT NULL,
	`SendAttempts`	int,
	`ErrorText`	text COLLATE NOCASE,
	`MailItem_ID`	int,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`MessageQueueID`),
	FOREIGN KEY(`ContactID`) REFERENCES `Contacts`(`ContactID`) ON DELETE CASCADE
);

-- Notification
CREATE TABLE `ClientCommands` (
	`ClientCommandID`	guid NOT NULL,
	`WellID`	guid NOT NULL,
	`CommandType`	int NOT NULL,
	`Parameters`	text COLLATE NOCASE,
	`IsProcessed`	bit NOT NULL DEFAULT 0,
	`HasError`	bit NOT NULL DEFAULT 0,
	`Message`	text COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`ClientCommandID`),
	FOREIGN KEY(`WellID`) REFERENCES `Wells`(`WellID`) ON DELETE CASCADE
);

CREATE TABLE `Notifications` (
	`NotificationID`	guid NOT NULL,
	`NotificationType`	varchar ( 50 ) COLLATE NOCASE,
	`NotificationText`	text COLLATE NOCASE,
	`NotificationSubject`	varchar ( 255 ) COLLATE NOCASE,
	`CreateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`UpdateDate`	datetime NOT NULL DEFAULT (CURRENT_TIMESTAMP),
	`Deleted`	bit NOT NULL DEFAULT 0,
	PRIMARY KEY(`NotificationID`)
);

-- Charting reference rows that ship with the program: the axes, track definitions and graph
-- definitions that ReportCreator, ReportEditService and the report wizard choose from, with the ids
-- the code compares against (XAxis, YAxis, TrackDefinition, GraphDefinition; the lateral's gamma
-- and wellbore curves take ids of GraphDefinition.DynamicIDs, the ones colour segments follow).
-- A fault graph draws the interpreted faults on a cross section. Curve types are CurveType values
-- (2 DEPTH, 78 WB_VS_Gamma, 79 WB_TVD_Gamma, 80 WB_Gamma_Ray, 81 WB_Adj_Gamma_Ray, 82 Dip,
-- 86 WB_Variance_From_TSP_0, 91 Up_Log, 92 Down_Log); colours are ColorEnum values, line styles LineStyle values.
INSERT INTO `XAxis` (`XAxisID`, `Name`) VALUES
	('b31fd646-e572-4515-80e9-1e65c9981cd6', 'Measured Depth (MD)'),
	('3900cc34-7fc9-418c-95f5-b086e5a2397e', 'True Stratigraphic Position (TSP)'),
	('62ecf086-82aa-452e-a99c-e940bef271d1', 'Vertical Section (VS)');

INSERT INTO `YAxis` (`YAxisID`, `Name`) VALUES
	('4b7902c1-d1ef-444c-bee2-cdc07052906c', 'Measured Depth (MD)'),
	('95d60989-7766-4cd1-99f8-a738ae5c5e0b', 'True Vertical Depth (TVD)'),
	('85f24491-dc24-48f2-844f-ffc8048f2441', 'Dip'),
	('5e850799-e1c9-451c-a43c-c9094989370d', 'Gamma');

INSERT INTO `TrackDefinitions` (`TrackDefinitionID`, `TrackTitle`, `XAxisID`, `YAxisID`, `RequiredFlag`) VALUES
	('12dda6f1-633d-4b64-9797-8b8b32f47b75', 'Gamma Track', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', 0),
	('19f7da4e-e8ac-4ec1-8830-ac237210277a', 'Gamma Track', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '5e850799-e1c9-451c-a43c-c9094989370d', 0),
	('64b9fc83-2ac8-49e0-a682-f74df80a981b', 'Gamma Track', '62ecf086-82aa-452e-a99c-e940bef271d1', '5e850799-e1c9-451c-a43c-c9094989370d', 0),
	('9d47723b-080d-46c2-94d9-743a30cf88d0', 'Wellbore Formation Track', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', 0),
	('329413ff-1f15-4363-ab83-ff991cc96f58', 'Wellbore Formation Track', '62ecf086-82aa-452e-a99c-e940bef271d1', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', 0),
	('f597d331-75c8-4f7f-afc0-672a203c0a63', 'Dip Track', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '85f24491-dc24-48f2-844f-ffc8048f2441', 0),
	('3b540bd7-108b-4683-a470-ecaff1e91507', 'Dip Track', '62ecf086-82aa-452e-a99c-e940bef271d1', '85f24491-dc24-48f2-844f-ffc8048f2441', 0);

INSERT INTO `GraphDefinitions` (`GraphDefinitionID`, `Title`, `XAxisID`, `YAxisID`, `XPlotCurveTypeID`, `YPlotCurveTypeID`, `MultipleFlag`, `Required`, `InitialCurveColor`, `InitialCurveLineStyle`, `InitialCurveLineWeight`) VALUES
	('9ab24cfa-c27c-43c6-b658-0c66017cf86a', 'Gamma', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', 86, 81, 'N', 0, 0, 1, 1),
	('8f5cd6b8-6cc2-4864-8bee-c6d8542426fb', 'Up TSP Log', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', 86, 91, 'N', 0, 2, 1, 1),
	('0d7869af-f89f-4101-916a-c5f1dc03afa6', 'Down TSP Log', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', 86, 92, 'N', 0, 1, 1, 1),
	('5c4baaaf-6d39-42c4-8901-6a626253da9f', 'Formation', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', NULL, NULL, 'F', 0, 0, 1, 2),
	('36f114f2-9f29-467d-a821-abc4e00c4bff', 'Offset', '3900cc34-7fc9-418c-95f5-b086e5a2397e', '5e850799-e1c9-451c-a43c-c9094989370d', NULL, NULL, 'O', 0, 5, 1, 1),
	('8dc3cd93-73f7-4a26-9613-17565de3fa39', 'Gamma', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '5e850799-e1c9-451c-a43c-c9094989370d', 2, 80, 'N', 0, 0, 1, 1),
	('f59ef09e-bae2-4bee-9cb3-194b5c672f87', 'Gamma', '62ecf086-82aa-452e-a99c-e940bef271d1', '5e850799-e1c9-451c-a43c-c9094989370d', 78, 80, 'N', 0, 0, 1, 1),
	('bbe1be85-ac00-4380-9405-2f14e6899167', 'Wellbore', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', 2, 79, 'N', 0, 0, 1, 2),
	('e60f05d3-6165-45a8-b997-3a6f2fac6122', 'Wellbore', '62ecf086-82aa-452e-a99c-e940bef271d1', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', 78, 79, 'N', 0, 0, 1, 2),
	('3957dd14-b7e0-45d6-a63a-dc9195e91251', 'Plan', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', NULL, NULL, 'N', 0, 5, 3, 1),
	('d468dcff-1224-409a-b32a-93e8d3746b5d', 'Plan', '62ecf086-82aa-452e-a99c-e940bef271d1', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', NULL, NULL, 'N', 0, 5, 3, 1),
	('e6daa643-6d3a-4a66-95e6-e8fa1d97e211', 'Formation', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', NULL, NULL, 'F', 0, 0, 1, 1),
	('95f15239-bef8-4a2a-8506-8639e67af798', 'Formation', '62ecf086-82aa-452e-a99c-e940bef271d1', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', NULL, NULL, 'F', 0, 0, 1, 1),
	('ffe68708-88e7-4179-b1f5-5cb781842020', 'Dip', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '85f24491-dc24-48f2-844f-ffc8048f2441', 2, 82, 'N', 0, 1, 1, 1),
	('b04ef7d8-5d09-467c-9d7d-74c636d30e8c', 'Dip', '62ecf086-82aa-452e-a99c-e940bef271d1', '85f24491-dc24-48f2-844f-ffc8048f2441', 78, 82, 'N', 0, 1, 1, 1),
	('da6af0d1-bf82-4be1-af30-252e4d780536', 'Fault', 'b31fd646-e572-4515-80e9-1e65c9981cd6', '95d60989-7766-4cd1-99f8-a738ae5c5e0b', 2, NULL, 'N', 0, 0, 2, 1);

PRAGMA user_version = 0;

COMMIT;
