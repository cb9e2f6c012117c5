-- A small old DMM database (the tables and columns ImportDmmDatabase reads), in Jet's column types.
-- Jet's true is -1. Two installations on site DAM: I-1, an InSite one (32-bit readings too, its
-- constant in Setting, a boring log), and I-2 with three surveys, whose set 1 is the newest, and a saved
-- report of two graphs.
-- Display 2 is a template.
CREATE TABLE tblInstallation (InstID COUNTER PRIMARY KEY, Site TEXT(6), Inst TEXT(6), [Desc] TEXT(35),
    A0Dir TEXT(10), Deep REAL, Shallow REAL, Interval REAL, Orientation FLOAT, DepthOffset FLOAT,
    Stickup SMALLINT, ElevationOffset FLOAT, CableUnits TEXT(10), InstrConstant SMALLINT);
INSERT INTO tblInstallation VALUES (7, 'DAM', 'I-1', 'toe drain', '180 deg', 8, 2, 2, 0, 0, NULL, 0, 'Metric', 25000);
INSERT INTO tblInstallation VALUES (9, 'DAM', 'I-2', 'crest', '090', 8, 2, 2, 5.5, 0.5, 1, 120.25, 'English', 20000);

CREATE TABLE tblInstallationData (InstallationCode INTEGER, ElevationOffset FLOAT, Orientation FLOAT, DepthOffset FLOAT);

CREATE TABLE tblSurvey (SurveyID COUNTER PRIMARY KEY, Pointer INTEGER, Rdg_Set INTEGER, Date_Read DATETIME,
    Time_Read DATETIME, Actl_Sens TEXT(12), Rot_Corr_A FLOAT, Rot_Corr_B FLOAT, Offset_A FLOAT, Offset_B FLOAT,
    Actl_Cnst SMALLINT, Operator TEXT(20), Spiral BIT, Full_Set BIT, Num_Depths SMALLINT, Sensitivity_A FLOAT,
    Sensitivity_B FLOAT, SettlementCorrected BIT, ReplacedSurvey INTEGER);
INSERT INTO tblSurvey VALUES (1, 7, 1, '2021-05-04', '1899-12-30 14:30:00', 'P-88', 0, 0, 0, 0, -32767, 'RB', 0, -1, 4, 1, 1, 0, NULL);
INSERT INTO tblSurvey VALUES (2, 9, 1, '2022-02-11', '1899-12-30 09:00:00', 'P-12', 0, 0, 0, 0, 20000, 'JS', 0, -1, 4, 1, 1, 0, NULL);
INSERT INTO tblSurvey VALUES (3, 9, 2, '2020-03-15', '1899-12-30 10:30:00', 'P-12', 0.001, 0, 2, -1, 20000, 'JS', 0, -1, 4, 0, 1, 0, NULL);
INSERT INTO tblSurvey VALUES (4, 9, 3, '2020-06-20', '1899-12-30 15:45:00', 'P-12', 0, 0, 0, 0, 20000, 'AK', 0, -1, 4, 1, 1, 0, NULL);

-- the SyviRix correction row of I-2's set 3
CREATE TABLE tblSurveyData (Pointer INTEGER, Rdg_Set INTEGER, GraphCode SMALLINT, RotationA REAL, RotationB REAL,
    OffsetA REAL, OffsetB REAL, SensitivityA REAL, SensitivityB REAL);
INSERT INTO tblSurveyData VALUES (9, 3, -1, 0, 0, 4.5, -2, 1.002, 1);

CREATE TABLE Data (Pointer INTEGER, Rdg_Set INTEGER, Depth FLOAT, A_0 SMALLINT, A_180 SMALLINT, B_0 SMALLINT, B_180 SMALLINT,
    A_0_Long INTEGER, A_180_Long INTEGER, B_0_Long INTEGER, B_180_Long INTEGER);
INSERT INTO Data VALUES (7, 1, 2, 310, -290, 55, -61, 310, -290, 55, -61);
INSERT INTO Data VALUES (7, 1, 4, 320, -300, 57, -63, 320, -300, 57, -63);
INSERT INTO Data VALUES (7, 1, 6, 335, -311, 60, -64, 335, -311, 60, -64);
INSERT INTO Data VALUES (7, 1, 8, 350, -326, 62, -66, 350, -326, 62, -66);
INSERT INTO Data VALUES (9, 1, 2, 120, -100, 40, -38, 120, -100, 40, -38);
INSERT INTO Data VALUES (9, 1, 4, 110, -92, 35, -33, 110, -92, 35, -33);
INSERT INTO Data VALUES (9, 1, 6, 95, -80, 30, -28, 95, -80, 30, -28);
INSERT INTO Data VALUES (9, 1, 8, 80, -64, 22, -20, 80, -64, 22, -20);
INSERT INTO Data VALUES (9, 2, 2, 132, -110, 41, -37, 132, -110, 41, -37);
INSERT INTO Data VALUES (9, 2, 4, 118, -98, 36, -32, 118, -98, 36, -32);
INSERT INTO Data VALUES (9, 2, 6, 99, -83, 30, -27, 99, -83, 30, -27);
INSERT INTO Data VALUES (9, 2, 8, 81, -65, 22, -20, 81, -65, 22, -20);
INSERT INTO Data VALUES (9, 3, 2, 160, -139, 45, -33, 160, -139, 45, -33);
INSERT INTO Data VALUES (9, 3, 4, 136, -115, 38, -30, 136, -115, 38, -30);
INSERT INTO Data VALUES (9, 3, 6, 107, -90, 31, -26, 107, -90, 31, -26);
INSERT INTO Data VALUES (9, 3, 8, 82, -66, 22, -20, 82, -66, 22, -20);

-- InSite: the constant of I-1's afternoon survey (keys padded to 6)
CREATE TABLE Setting (Ref0 TEXT(20), Ref1 TEXT(20), Ref2 TEXT(20), [Value] TEXT(20));
INSERT INTO Setting VALUES ('InstrConstant', 'DAM   :I-1   ', '2021-05-04 14:30:00', '25000');

CREATE TABLE tblSavedGraph (GraphNo INTEGER, Site TEXT(6), Inst TEXT(6));
INSERT INTO tblSavedGraph VALUES (31, 'DAM   ', 'I-1   ');
CREATE TABLE tblBH (GraphNo INTEGER, LayerNo SMALLINT, StrataName TEXT(80), DepthFrom REAL, DepthTo REAL, Pattern SMALLINT, Colour SMALLINT);
INSERT INTO tblBH VALUES (31, 1, 'Fill', 0, 3, 5, 10);
INSERT INTO tblBH VALUES (31, 2, 'Silty clay with gravel', 3, 8, 21, 40);

CREATE TABLE tblDisplay (DisplayID COUNTER PRIMARY KEY, InstCode INTEGER, IsATemplate BIT, DisplayType TEXT(1),
    DisplayName TEXT(50), PaperX FLOAT, PaperY FLOAT, MarginTop FLOAT, MarginBottom FLOAT, MarginLeft FLOAT,
    MarginRight FLOAT, IsPortrait BIT, TitleBlockTop REAL, TitleBlockLeft REAL, TitleBlockBorder BIT, ShowTitleBlock BIT,
    CompanyName1 TEXT(50), CompanyName2 TEXT(50), CompanyName3 TEXT(50), CompanyName4 TEXT(50), CompanyName5 TEXT(50),
    CompanyName6 TEXT(50), CompanyName7 TEXT(50), CompanyName8 TEXT(50), CompanyNameFont1 TEXT(50),
    CompanyNameFont5 TEXT(50), TitleLinesLeftMargin REAL, TitleLinesRightMargin REAL, LogoEnable BIT,
    CompanyIcon TEXT(255), LogoLeft REAL, LogoRight REAL, LogoTop REAL, LogoBottom REAL);
INSERT INTO tblDisplay VALUES (1, 9, 0, 'D', 'I-2 change', 8.5, 11, 0.5, 0.5, 0.75, 0.5, -1, 80, 0, -1, -1,
    'Dam Survey Ltd', 'Crest line', '', '', 'Job 417', 'Checked', '', '', 'Arial, 10', 'Arial, 8', 2, 60, 0, '', 0, 0, 0, 0);
INSERT INTO tblDisplay VALUES (2, 0, 0, 'T', 'Tilt template', 8.5, 11, 0.5, 0.5, 0.5, 0.5, -1, 80, 0, 0, 0,
    '', '', '', '', '', '', '', '', '', '', 2, 60, 0, '', 0, 0, 0, 0);

CREATE TABLE tblGraph (GraphID COUNTER PRIMARY KEY, DisplayCode INTEGER, Invisible BIT, Floats SMALLINT,
    AutoGraphTitle BIT, GraphTitle TEXT(50), YScaleManual BIT, AutoDataTitle BIT, YTitle TEXT(50), YMax FLOAT,
    YMin FLOAT, YInc FLOAT, YSkip FLOAT, XTitle TEXT(50), XScaleManual BIT, XMax FLOAT, XMin FLOAT, XInc FLOAT,
    XSkip FLOAT, InitialSet INTEGER, GraphFont TEXT(50), AxisScaleFont TEXT(50), AxisTitleFont TEXT(50),
    GraphX1 SMALLINT, GraphY1 SMALLINT, GraphX2 SMALLINT, GraphY2 SMALLINT, PlotAxis SMALLINT, GraphType SMALLINT,
    IsElevation BIT, ShowLegendTimes BIT, SumFrom TEXT(1), CF REAL, DepthUnits REAL, UseOffset BIT,
    AutoDepthAdjust BIT, UseOrientation BIT, UseRotation BIT, UseSensitivity BIT, UseSpiral BIT,
    ZoneStart0 SMALLINT, ZoneStop0 SMALLINT, ZoneStart1 SMALLINT, ZoneStop1 SMALLINT, ZoneStart2 SMALLINT,
    ZoneStop2 SMALLINT, ZoneStart3 SMALLINT, ZoneStop3 SMALLINT, ZoneStart4 SMALLINT, ZoneStop4 SMALLINT);
INSERT INTO tblGraph VALUES (1, 1, 0, 2, -1, 'A axis', 0, -1, 'Displacement', 10, -10, 5, 1, 'Depth', 0, 10, 0, 2, 1,
    2, 'Arial, 10', 'Arial, 8', 'Arial, 8', 0, 0, 50, 80, 1, 1, 0, -1, 'B', 25.4, 1, -1, 0, 0, 0, 0, 0,
    0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO tblGraph VALUES (2, 1, 0, 2, -1, 'B axis', 0, -1, 'Displacement', 10, -10, 5, 1, 'Depth', 0, 10, 0, 2, 1,
    2, 'Arial, 10', 'Arial, 8', 'Arial, 8', 50, 0, 100, 80, 2, 1, 0, -1, 'B', 25.4, 1, -1, 0, 0, 0, 0, 0,
    0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO tblGraph VALUES (3, 2, 0, 3, -1, 'Tilt', 0, -1, 'Tilt', 10, -10, 5, 1, 'Depth', 0, 10, 0, 2, 1,
    0, 'Arial, 10', 'Arial, 8', 'Arial, 8', 0, 0, 100, 80, 3, 4, 0, 0, 'T', 1, 0, 0, 0, 0, 0, 0, 0,
    0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

-- I-2's A graph always shows set 3, its B graph never shows set 1
CREATE TABLE tblGraphData (GraphCode INTEGER, Survey SMALLINT, Include BIT, Exclude BIT);
INSERT INTO tblGraphData VALUES (1, 3, -1, 0);
INSERT INTO tblGraphData VALUES (2, 1, 0, -1);
