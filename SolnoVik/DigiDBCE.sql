-- The empty database that SolnoVikbase.CreateNewDB copies (embedded as SolnoVik.DigiDBCE.sdf):
-- the schema of version 1.12, made into a SQLite file by the build with sqlite3.
-- Column types are the engine's own (int, smallint, tinyint, bit, real, float, datetime,
-- nvarchar, image); an identity column is INTEGER PRIMARY KEY AUTOINCREMENT. Deleting a parent row
-- deletes its children through the foreign keys.

CREATE TABLE DBInfo (
    Major int NOT NULL,
    Minor int NOT NULL,
    Comment nvarchar(64),
    PRIMARY KEY (Major, Minor)
);

CREATE TABLE Installations (
    InstID INTEGER PRIMARY KEY AUTOINCREMENT,
    Site nvarchar(12) NOT NULL,
    Installation nvarchar(12) NOT NULL,
    Descr nvarchar(35),
    A0Dir smallint NOT NULL DEFAULT 0,
    DepthTop real NOT NULL DEFAULT 0,
    DepthBottom real NOT NULL DEFAULT 0,
    DepthInterval real NOT NULL DEFAULT 0,
    DepthOffset real NOT NULL DEFAULT 0,
    Latitude float NOT NULL DEFAULT 0,
    Longitude float NOT NULL DEFAULT 0,
    Elevation float NOT NULL DEFAULT 0,
    InstrumentConstant int NOT NULL DEFAULT 0,
    OrientationCorr smallint NOT NULL DEFAULT 0,
    DepthUnits smallint NOT NULL DEFAULT 0,
    DisplayUnits tinyint NOT NULL DEFAULT 0
);

CREATE TABLE Surveys (
    SurveyID INTEGER PRIMARY KEY AUTOINCREMENT,
    InstID int NOT NULL REFERENCES Installations (InstID) ON DELETE CASCADE,
    Rdg_Set int NOT NULL DEFAULT 0,
    SurveyDateTime datetime NOT NULL,
    NumPasses smallint NOT NULL DEFAULT 2,
    Num_Depths smallint NOT NULL DEFAULT 0,
    SensorSN nvarchar(12),
    Actl_Cnst int NOT NULL DEFAULT 0,
    Rot_Corr_A float NOT NULL DEFAULT 0,
    Rot_Corr_B float NOT NULL DEFAULT 0,
    Sensitivity_A float NOT NULL DEFAULT 1,
    Sensitivity_B float NOT NULL DEFAULT 1,
    H_Offset_A float NOT NULL DEFAULT 0,
    H_Offset_B float NOT NULL DEFAULT 0,
    Operator nvarchar(12),
    SurveyType smallint NOT NULL DEFAULT 0,
    SettlementCorrected bit NOT NULL DEFAULT 0,
    ReplacedSurvey int NULL,
    CutAtBottom bit NOT NULL DEFAULT 0,
    WaterLevel real NOT NULL DEFAULT 0,
    Bias_A float NOT NULL DEFAULT 0,
    Bias_B float NOT NULL DEFAULT 0
);

CREATE TABLE SurveyData (
    SurveyID int NOT NULL REFERENCES Surveys (SurveyID) ON DELETE CASCADE,
    Depth real NOT NULL,
    A_0 int NOT NULL DEFAULT 0,
    A_180 int NOT NULL DEFAULT 0,
    B_0 int NOT NULL DEFAULT 0,
    B_180 int NOT NULL DEFAULT 0,
    PRIMARY KEY (SurveyID, Depth)
);

CREATE TABLE SoilTypes (
    SoilTypeCode nvarchar(4) NOT NULL PRIMARY KEY,
    SoilType nvarchar(64),
    Color int NOT NULL DEFAULT 0,
    Pattern int NOT NULL DEFAULT 0
);

-- frmBoringLog addresses these columns by position: 3 top, 4 bottom, 5 label, 7 colour, 8 pattern.
CREATE TABLE BoringLog (
    BoringLogID INTEGER PRIMARY KEY AUTOINCREMENT,
    InstID int NOT NULL REFERENCES Installations (InstID) ON DELETE CASCADE,
    SoilTypeCode nvarchar(4),
    DepthTop real NOT NULL DEFAULT 0,
    DepthBottom real NOT NULL DEFAULT 0,
    Label nvarchar(14),
    Description nvarchar(64),
    Color int NOT NULL DEFAULT 0,
    Pattern smallint NOT NULL DEFAULT 0
);

CREATE TABLE Reports (
    ReportID INTEGER PRIMARY KEY AUTOINCREMENT,
    InstID int NULL REFERENCES Installations (InstID) ON DELETE CASCADE,
    ReportName nvarchar(64),
    isTemplate bit NOT NULL DEFAULT 0,
    MarginTop float,
    MarginBottom float,
    MarginLeft float,
    MarginRight float,
    IsLandscape bit,
    PageSize nvarchar(128),
    ReportTitle nvarchar(128),
    TitleFont nvarchar(64),
    TitleFontSize real NOT NULL DEFAULT 10,
    TitleFontStyle smallint NOT NULL DEFAULT 0,
    ShowAnnotations bit NOT NULL DEFAULT 1,
    ShowBorders bit NOT NULL DEFAULT 1
);

CREATE TABLE Plots (
    PlotID INTEGER PRIMARY KEY AUTOINCREMENT,
    ReportID int NOT NULL REFERENCES Reports (ReportID) ON DELETE CASCADE,
    ChartAutoTitle bit NOT NULL DEFAULT 1,
    ChartTitle nvarchar(128),
    DepthTitle nvarchar(128),
    DataAutoTitle bit NOT NULL DEFAULT 1,
    DataTitle nvarchar(128),
    LegendDefaultLocation tinyint NOT NULL DEFAULT 0,
    LegendLocationX int NOT NULL DEFAULT -1,
    LegendLocationY int NOT NULL DEFAULT -1,
    LegendOrientation tinyint NOT NULL DEFAULT 0,
    ShowLegendTime bit NOT NULL DEFAULT 0,
    LocationX int NOT NULL DEFAULT 0,
    LocationY int NOT NULL DEFAULT 0,
    SizeX int NOT NULL DEFAULT 0,
    SizeY int NOT NULL DEFAULT 0,
    PreferredUnits tinyint NOT NULL DEFAULT 0,
    ViewType tinyint NOT NULL DEFAULT 0,
    DepthAutoScale bit NOT NULL DEFAULT 1,
    DepthScaleMin float NOT NULL DEFAULT 0,
    DepthScaleMax float NOT NULL DEFAULT 30,
    DepthUnitMajor float NOT NULL DEFAULT 10,
    DepthUnitMinor float NOT NULL DEFAULT 5,
    DataAutoScale bit NOT NULL DEFAULT 1,
    DataScaleMin float NOT NULL DEFAULT 0,
    DataScaleMax float NOT NULL DEFAULT 10,
    DataUnitMajor float NOT NULL DEFAULT 5,
    DataUnitMinor float NOT NULL DEFAULT 1,
    PlotType int NOT NULL DEFAULT 0,
    PlotAxis int NOT NULL DEFAULT 0,
    IsVertical bit NOT NULL DEFAULT 1,
    SumFromTop bit NOT NULL DEFAULT 0,
    UnitsConversion float NOT NULL DEFAULT 1,
    ShowElevation bit NOT NULL DEFAULT 0,
    ShowInitial bit NOT NULL DEFAULT 1,
    InitialSurveyID int NOT NULL DEFAULT 0,
    AutoIncludes tinyint NOT NULL DEFAULT 0,
    UseDepthOffset bit NOT NULL DEFAULT 0,
    UseOrientation bit NOT NULL DEFAULT 0,
    UseSpiral bit NOT NULL DEFAULT 0,
    UseDepthCorrection bit NOT NULL DEFAULT 0,
    UseRotation bit NOT NULL DEFAULT 0,
    UseBiasShift bit NOT NULL DEFAULT 0,
    UseSensitivity bit NOT NULL DEFAULT 0,
    UseSurveyOffset bit NOT NULL DEFAULT 0,
    ShowAnnotations bit NOT NULL DEFAULT 1,
    TitleFontFamily nvarchar(64),
    TitleFontSize real NOT NULL DEFAULT 10,
    TitleFontStyle smallint NOT NULL DEFAULT 0,
    AxisFontFamily nvarchar(64),
    AxisFontSize real NOT NULL DEFAULT 8,
    AxisFontStyle smallint NOT NULL DEFAULT 0,
    LegendFontFamily nvarchar(64),
    LegendFontSize real NOT NULL DEFAULT 8,
    LegendFontStyle smallint NOT NULL DEFAULT 0,
    ShowBoringLog bit NOT NULL DEFAULT 0,
    BoringLogAlpha tinyint NOT NULL DEFAULT 0,
    BoringLogWidth tinyint NOT NULL DEFAULT 0,
    BoringLogAlignment tinyint NOT NULL DEFAULT 0,
    ShowUncertainty bit NOT NULL DEFAULT 0,
    RandomUncertainty real NOT NULL DEFAULT 0,
    SystematicUncertainty real NOT NULL DEFAULT 0
);

CREATE TABLE PlotZones (
    ZoneID INTEGER PRIMARY KEY AUTOINCREMENT,
    PlotID int NOT NULL REFERENCES Plots (PlotID) ON DELETE CASCADE,
    Zone smallint NOT NULL DEFAULT 0,
    Top real NOT NULL DEFAULT 0,
    Bottom real NOT NULL DEFAULT 0
);

CREATE TABLE PlotSurveySelections (
    PlotID int NOT NULL REFERENCES Plots (PlotID) ON DELETE CASCADE,
    SurveyID int NOT NULL,
    Included bit NOT NULL DEFAULT 1,
    PRIMARY KEY (PlotID, SurveyID)
);

CREATE TABLE PlotAnnotations (
    AnnotationID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID int NOT NULL REFERENCES Plots (PlotID) ON DELETE CASCADE,
    Name nvarchar(64),
    Text nvarchar(512),
    FontFamily nvarchar(64),
    FontSize real NOT NULL DEFAULT 12,
    FontStyle smallint NOT NULL DEFAULT 0,
    Image image,
    LocationX int NOT NULL DEFAULT 0,
    LocationY int NOT NULL DEFAULT 0,
    SizeWidth int NOT NULL DEFAULT 0,
    SizeHeight int NOT NULL DEFAULT 0,
    Rotation int NOT NULL DEFAULT 0,
    BackColor int NOT NULL DEFAULT 0,
    Alignment tinyint NOT NULL DEFAULT 0,
    Visible bit NOT NULL DEFAULT 1
);

CREATE TABLE ReportAnnotations (
    AnnotationID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID int NOT NULL REFERENCES Reports (ReportID) ON DELETE CASCADE,
    Name nvarchar(64),
    Text nvarchar(512),
    FontFamily nvarchar(64),
    FontSize real NOT NULL DEFAULT 12,
    FontStyle smallint NOT NULL DEFAULT 0,
    Image image,
    LocationX int NOT NULL DEFAULT 0,
    LocationY int NOT NULL DEFAULT 0,
    SizeWidth int NOT NULL DEFAULT 0,
    SizeHeight int NOT NULL DEFAULT 0,
    Rotation int NOT NULL DEFAULT 0,
    BackColor int NOT NULL DEFAULT 0,
    Alignment tinyint NOT NULL DEFAULT 0,
    Visible bit NOT NULL DEFAULT 1
);

INSERT INTO DBInfo VALUES (1, 12, 'Created at V1.12');
