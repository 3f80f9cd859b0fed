-- FormSystem schema (MariaDB). B_Common.CreateProcessDataBase runs this script on a new
-- database; every table is made only when missing, so a second run changes nothing.
-- Columns are named as the models' properties and as the BLL reads them.

-- Settings, read into Mtd.AppConfigList by B_AppConfig.GetAppConfigList.
CREATE TABLE IF NOT EXISTS AppConfig (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    GroupCode VARCHAR(50) NOT NULL,
    ConfigItem VARCHAR(50) NOT NULL,
    ConfigTitle VARCHAR(100) NULL,
    ConfigValue VARCHAR(200) NULL,
    SerialNumber VARCHAR(20) NULL,
    LanguageWordCode VARCHAR(20) NULL,
    UNIQUE KEY UK_AppConfig (GroupCode, ConfigItem)
);

INSERT IGNORE INTO AppConfig (GroupCode, ConfigItem, ConfigTitle, ConfigValue, SerialNumber, LanguageWordCode) VALUES
    ('System', 'Language', 'Language', 'zh-CN', '1', NULL);

-- Operation log: one row per changed field.
CREATE TABLE IF NOT EXISTS OperationLog (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Operator VARCHAR(50) NULL,
    OperatingForm VARCHAR(50) NULL,
    OperatingType VARCHAR(50) NULL,
    OperatingTime DATETIME NOT NULL,
    Field VARCHAR(50) NULL,
    NewValue VARCHAR(500) NULL,
    KEY IX_OperationLog_Time (OperatingTime)
);

-- User levels: a login picks its level and gives that level's password.
CREATE TABLE IF NOT EXISTS Levels (
    LevelID INT NOT NULL PRIMARY KEY,
    LevelName VARCHAR(50) NOT NULL,
    Password VARCHAR(50) NOT NULL DEFAULT '',
    LanguageWordCode VARCHAR(20) NULL
);

INSERT IGNORE INTO Levels (LevelID, LevelName, Password) VALUES
    (1, 'Operator', '123456'),
    (2, 'Engineer', '123456'),
    (3, 'Administrator', '123456');

-- The menu tree; advanced menus are listed only in the advanced rights list.
CREATE TABLE IF NOT EXISTS Menus (
    MenuNo VARCHAR(20) NOT NULL PRIMARY KEY,
    MenuName VARCHAR(50) NOT NULL,
    ParentMenuNo VARCHAR(20) NULL,
    SortID INT NOT NULL DEFAULT 0,
    IsAdvanced TINYINT(1) NOT NULL DEFAULT 0,
    LanguageWordCode VARCHAR(20) NULL
);

INSERT IGNORE INTO Menus (MenuNo, MenuName, ParentMenuNo, SortID, IsAdvanced) VALUES
    ('M01', 'Production', NULL, 1, 0),
    ('M0101', 'Work orders', 'M01', 2, 0),
    ('M0102', 'Recipes', 'M01', 3, 0),
    ('M02', 'Reports', NULL, 4, 0),
    ('M03', 'Settings', NULL, 5, 0),
    ('M0301', 'Menu rights', 'M03', 6, 1),
    ('M0302', 'Clear database', 'M03', 7, 1);

-- Menu rights: which level (user group) may open which menu.
CREATE TABLE IF NOT EXISTS MenuLevels (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MenuNo VARCHAR(20) NOT NULL,
    LevelID INT NOT NULL,
    Enabled TINYINT(1) NOT NULL DEFAULT 0,
    UNIQUE KEY UK_MenuLevels (MenuNo, LevelID)
);

INSERT IGNORE INTO MenuLevels (MenuNo, LevelID, Enabled)
    SELECT m.MenuNo, l.LevelID, CASE WHEN l.LevelID = 3 OR (m.IsAdvanced = 0 AND (l.LevelID = 2 OR m.MenuNo LIKE 'M01%')) THEN 1 ELSE 0 END
    FROM Menus m CROSS JOIN Levels l;

-- Parameters: the default (alarm) parameters and the bucket weighing parameters.
CREATE TABLE IF NOT EXISTS DefaultParameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ParamGroup VARCHAR(20) NOT NULL,
    ParamCode VARCHAR(50) NOT NULL,
    ParamName VARCHAR(100) NULL,
    ParamValue VARCHAR(50) NULL,
    SortID INT NOT NULL DEFAULT 0,
    LanguageWordCode VARCHAR(20) NULL,
    UNIQUE KEY UK_DefaultParameter (ParamGroup, ParamCode)
);

INSERT IGNORE INTO DefaultParameter (ParamGroup, ParamCode, ParamName, ParamValue, SortID) VALUES
    ('Default', 'OverTolerance', 'Alarm when over tolerance', '1', 1),
    ('Default', 'StockLowLimit', 'Bucket stock low limit (kg)', '50', 2),
    ('Bucket', 'Speed1', 'High speed (%)', '80', 1),
    ('Bucket', 'DropDiff', 'Drop difference (kg)', '0.05', 2),
    ('Bucket', 'Tolerance', 'Tolerance (kg)', '0.02', 3),
    ('Bucket', 'Inch', 'Inching time (ms)', '200', 4);

-- Alarms; the text of AlarmCode comes from the word bank.
CREATE TABLE IF NOT EXISTS AlarmLog (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NULL,
    Batch INT NOT NULL DEFAULT 0,
    AlarmGroup VARCHAR(20) NULL,
    AlarmCode VARCHAR(20) NOT NULL,
    AlarmTime DATETIME NOT NULL,
    KEY IX_AlarmLog_Time (AlarmTime)
);

-- Materials (parts); PartClass sorts them (B_Formula's import knows classes 2 and 5).
CREATE TABLE IF NOT EXISTS Parts (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PartNo VARCHAR(50) NOT NULL,
    PartName VARCHAR(100) NULL,
    PartClass VARCHAR(20) NULL,
    EditTime DATETIME NULL,
    UNIQUE KEY UK_Parts (PartNo)
);

-- The machines (mixers) of the line.
CREATE TABLE IF NOT EXISTS Machines (
    MachineID INT NOT NULL PRIMARY KEY,
    MachineCode VARCHAR(20) NOT NULL,
    MachineName VARCHAR(50) NULL
);

INSERT IGNORE INTO Machines (MachineID, MachineCode, MachineName) VALUES
    (1, 'GM1', 'Mixer 1'),
    (2, 'GM2', 'Mixer 2');

-- Buckets (tanks): a bucket number per area, the material bound to it and its stock.
CREATE TABLE IF NOT EXISTS Buckets (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    AreaNo INT NOT NULL DEFAULT 0,
    BucketGroup VARCHAR(20) NULL,
    BucketNo VARCHAR(20) NOT NULL,
    PlcBucketNo INT NOT NULL DEFAULT 0,
    ChannelNum INT NOT NULL DEFAULT 0,
    MaterialNo VARCHAR(50) NULL,
    Stock DECIMAL(12,3) NOT NULL DEFAULT 0,
    EditTime DATETIME NULL,
    MaterialEditTime DATETIME NULL,
    UNIQUE KEY UK_Buckets (AreaNo, BucketNo)
);

-- A mixer's feeding channels, each fed from a bucket.
CREATE TABLE IF NOT EXISTS Channels (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MachineID INT NOT NULL,
    ChannelType INT NOT NULL DEFAULT 0,
    ChannelNo INT NOT NULL,
    BucketID INT NULL
);

-- The buckets chosen to serve one material together.
CREATE TABLE IF NOT EXISTS MultiTanks (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MaterialNo VARCHAR(50) NOT NULL,
    BucketID INT NOT NULL,
    ChannelType INT NULL,
    UNIQUE KEY UK_MultiTanks (MaterialNo, BucketID)
);

-- Every move of bucket stock: Weight is signed (in > 0, out < 0); Source says what moved it.
CREATE TABLE IF NOT EXISTS StockLog (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BucketID INT NULL,
    MaterialNo VARCHAR(50) NULL,
    Weight DECIMAL(12,3) NOT NULL,
    StockAfter DECIMAL(12,3) NULL,
    Source VARCHAR(20) NOT NULL,
    Operator VARCHAR(50) NULL,
    CreateTime DATETIME NOT NULL
);

-- Which machines hold an up-to-date local copy of the material and bucket data.
CREATE TABLE IF NOT EXISTS BasicDataChange (
    MachineName VARCHAR(100) NOT NULL PRIMARY KEY,
    IsChanged TINYINT(1) NOT NULL DEFAULT 1,
    UpdateTime DATETIME NULL
);

-- A recipe's material steps.
CREATE TABLE IF NOT EXISTS FormulaEntry (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MFormulaGUID VARCHAR(50) NOT NULL,
    FormulaType VARCHAR(20) NULL,
    ScaleNo INT NULL,
    MaterialNo VARCHAR(50) NOT NULL,
    MaterialWeight DECIMAL(12,3) NULL,
    StepNo INT NULL,
    Speed1 DECIMAL(12,3) NULL,
    DropDiff DECIMAL(12,3) NULL,
    Tolerance DECIMAL(12,3) NULL,
    Inch DECIMAL(12,3) NULL,
    WeighingSequenceNo VARCHAR(10) NULL,
    ValidFlag TINYINT(1) NOT NULL DEFAULT 1,
    CreateTime DATETIME NULL,
    UpdateTime DATETIME NULL,
    KEY IX_FormulaEntry_Formula (MFormulaGUID),
    KEY IX_FormulaEntry_Material (MaterialNo)
);

-- Material barcodes: a package of a material with its weight; BeUsed once it is put into a
-- bucket or weighed. BarcodeShelfLife: the expiration date is checked for this barcode.
CREATE TABLE IF NOT EXISTS MaterialBarcode (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Barcode VARCHAR(100) NOT NULL,
    BarcodeShelfLife TINYINT(1) NOT NULL DEFAULT 0,
    MaterialNo VARCHAR(50) NOT NULL,
    UnitBarcodeWeight DECIMAL(12,3) NULL,
    ExpirationDate DATETIME NULL,
    BeUsed TINYINT(1) NOT NULL DEFAULT 0,
    WorkOrderNo VARCHAR(50) NULL,
    MaterialIssueNo VARCHAR(50) NULL,
    CreateTime DATETIME NOT NULL,
    UsedTime DATETIME NULL,
    UNIQUE KEY UK_MaterialBarcode (Barcode)
);

-- Recipe groups.
CREATE TABLE IF NOT EXISTS FormulaGroup (
    GroupNo VARCHAR(50) NOT NULL PRIMARY KEY,
    CreateTime DATETIME NULL
);

-- Recipes; their material steps are in FormulaEntry, their mixing steps in FormulaProcess.
CREATE TABLE IF NOT EXISTS Formula (
    GUID VARCHAR(50) NOT NULL PRIMARY KEY,
    FormulaCode VARCHAR(50) NOT NULL,
    FormulaName VARCHAR(100) NULL,
    FormulaGroupNo VARCHAR(50) NULL,
    ProcessID INT NULL,
    IsVerified TINYINT(1) NOT NULL DEFAULT 0,
    VerifiedBy VARCHAR(50) NULL,
    VerifyTime DATETIME NULL,
    CreateTime DATETIME NULL,
    UpdateTime DATETIME NULL,
    UNIQUE KEY UK_Formula (FormulaCode)
);

-- A recipe's mixing steps, in SN order, of the high-speed ('H') or the low-speed ('L') mixer.
CREATE TABLE IF NOT EXISTS FormulaProcess (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FormulaGUID VARCHAR(50) NOT NULL,
    HighLow VARCHAR(1) NOT NULL DEFAULT 'H',
    SN INT NOT NULL,
    ActionID INT NULL,
    MixingTime INT NULL,
    MixingTemp INT NULL,
    RotateSpeed DECIMAL(12,3) NULL,
    Pressure INT NULL,
    PlatformID INT NULL,
    ClosingConditionID INT NULL,
    TurningTimes INT NULL,
    RisingTime INT NULL,
    FallingTime INT NULL,
    KEY IX_FormulaProcess_Formula (FormulaGUID)
);

-- A recipe's carbon-black routing.
CREATE TABLE IF NOT EXISTS FormulaBlowdownRouting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    FormulaGUID VARCHAR(50) NOT NULL,
    StepNo INT NULL,
    ScaleNo INT NULL,
    SequenceNo INT NULL,
    `Interval` INT NULL,
    KEY IX_FormulaBlowdownRouting_Formula (FormulaGUID)
);

-- A recipe's constant-temperature mixing parameters.
CREATE TABLE IF NOT EXISTS FormulaConstantTemperature (
    FormulaGUID VARCHAR(50) NOT NULL PRIMARY KEY,
    ConstantTemperature DECIMAL(12,3) NULL,
    ConstantTime INT NULL,
    MinRotateSpeed DECIMAL(12,3) NULL,
    MaxRotateSpeed DECIMAL(12,3) NULL
);

-- The process library: processes and their steps; FeedType is the process's default feed type.
CREATE TABLE IF NOT EXISTS Process (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ProcCode VARCHAR(50) NOT NULL,
    ProcNum INT NULL,
    IsValid TINYINT(1) NOT NULL DEFAULT 1,
    FeedType VARCHAR(20) NULL,
    EditTime DATETIME NULL,
    UNIQUE KEY UK_Process (ProcCode)
);

CREATE TABLE IF NOT EXISTS ProcessEntry (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ProcID INT NOT NULL,
    ProcNo INT NULL,
    ActionID INT NULL,
    MixingTime INT NULL,
    MixingTemp INT NULL,
    RotateSpeed INT NULL,
    Pressure INT NULL,
    PlatformID INT NULL,
    ClosingConditionID INT NULL,
    TurningTimes INT NULL,
    RisingTime INT NULL,
    FallingTime INT NULL,
    KEY IX_ProcessEntry_Proc (ProcID)
);

-- Work orders: a recipe planned for a number of batches on a line.
CREATE TABLE IF NOT EXISTS WorkOrder (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BU_Code VARCHAR(20) NULL,
    WorkOrderNo VARCHAR(50) NOT NULL,
    FormDate VARCHAR(20) NULL,
    FormDate2 DATETIME NULL,
    LineID VARCHAR(20) NULL,
    ProductNo VARCHAR(50) NULL,
    FormulaGUID VARCHAR(50) NULL,
    OrderBatchNum INT NULL,
    OrderWeight DECIMAL(12,3) NULL,
    MachineID INT NULL,
    TargetBatchNum INT NULL,
    FinishBatchNum INT NULL,
    FinishWeight DECIMAL(12,3) NULL,
    StartTime DATETIME NULL,
    FinishTime DATETIME NULL,
    OrderState INT NULL,
    CreateTime DATETIME NULL,
    UpdateTime DATETIME NULL,
    SortID BIGINT NOT NULL DEFAULT 0,
    RejectsWeight DECIMAL(12,3) NOT NULL DEFAULT 0,
    LotNo VARCHAR(50) NULL,
    UNIQUE KEY UK_WorkOrder (WorkOrderNo)
);

-- The last work-order number given out each day.
CREATE TABLE IF NOT EXISTS WorkOrderNoSeq (
    Day DATE NOT NULL PRIMARY KEY,
    Seq INT NOT NULL
);

-- Weighings: WeighingRecord holds each material weighed for a batch (BucketNo 0: weighed by
-- hand on the rubber scale), RealTimeWeighingRecord what the scales read while weighing
-- (RecordType Scale, Rubber or RubberBarcode).
CREATE TABLE IF NOT EXISTS WeighingRecord (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    ScaleNo VARCHAR(20) NULL,
    ChannelNo INT NOT NULL DEFAULT 0,
    Batch INT NOT NULL,
    StepNo INT NOT NULL DEFAULT 0,
    WeighingValue DECIMAL(12,3) NOT NULL,
    BucketNo INT NOT NULL DEFAULT 0,
    BucketGroupNo VARCHAR(20) NULL,
    AreaNo INT NOT NULL DEFAULT 0,
    MaterialNo VARCHAR(50) NULL,
    Barcode VARCHAR(100) NULL,
    StartTime VARCHAR(30) NULL,
    HighSpeedTime INT NOT NULL DEFAULT 0,
    LowSpeedTime INT NOT NULL DEFAULT 0,
    OperatorID VARCHAR(50) NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_WeighingRecord_Order (WorkOrderNo, Batch),
    KEY IX_WeighingRecord_Time (CreateTime)
);

CREATE TABLE IF NOT EXISTS RealTimeWeighingRecord (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RecordType VARCHAR(20) NOT NULL,
    WorkOrderNo VARCHAR(50) NULL,
    ScaleNo VARCHAR(20) NULL,
    ChannelNo INT NOT NULL DEFAULT 0,
    Batch INT NOT NULL DEFAULT 0,
    StepNo INT NOT NULL DEFAULT 0,
    WeighingValue DECIMAL(12,3) NOT NULL DEFAULT 0,
    BucketNo INT NOT NULL DEFAULT 0,
    AreaNo INT NOT NULL DEFAULT 0,
    MaterialNo VARCHAR(50) NULL,
    Barcode VARCHAR(100) NULL,
    MeasurementIndex INT NOT NULL DEFAULT 0,
    IsLastMeter TINYINT(1) NOT NULL DEFAULT 0,
    CreateTime DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS WeighingRecheckRecord (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    ScaleNo INT NULL,
    StepNo INT NULL,
    Batch INT NULL,
    SettingValue DECIMAL(12,3) NOT NULL,
    WeighingValue DECIMAL(12,3) NOT NULL,
    RecheckingValue DECIMAL(12,3) NOT NULL,
    IsValid TINYINT(1) NOT NULL DEFAULT 1,
    RecheckingTime DATETIME NULL
);

-- A finished batch of a work order and its weight.
CREATE TABLE IF NOT EXISTS WorkOrderCompletion (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    BatchWeight DECIMAL(12,3) NOT NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_WorkOrderCompletion_Order (WorkOrderNo, Batch)
);

-- What the mixer reports for a batch, the plant's temperatures, and each machine's state.
CREATE TABLE IF NOT EXISTS DataCollection (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NULL,
    LineID INT NOT NULL DEFAULT 0,
    Batch INT NOT NULL DEFAULT 0,
    ProcessType VARCHAR(20) NULL,
    MachineType INT NOT NULL DEFAULT 0,
    AttributeID VARCHAR(50) NULL,
    AttributeName VARCHAR(100) NULL,
    AttributeValue VARCHAR(100) NULL,
    DischargeTemp DECIMAL(12,3) NOT NULL DEFAULT 0,
    CreateTime DATETIME NOT NULL,
    KEY IX_DataCollection_Order (WorkOrderNo, Batch)
);

CREATE TABLE IF NOT EXISTS RubberTemperature (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    LineID INT NOT NULL DEFAULT 0,
    MachineType INT NOT NULL DEFAULT 0,
    AttributeID VARCHAR(50) NULL,
    AttributeName VARCHAR(100) NULL,
    AttributeValue VARCHAR(100) NULL,
    CreateTime DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS MachineState (
    LineID INT NOT NULL,
    MachineType INT NOT NULL,
    AttributeID VARCHAR(50) NULL,
    AttributeValue VARCHAR(100) NULL,
    WorkOrderNo VARCHAR(50) NULL,
    UpdateTime DATETIME NOT NULL,
    PRIMARY KEY (LineID, MachineType)
);

-- Man hours: a crew's time on a batch; Minutes when the entry is closed.
CREATE TABLE IF NOT EXISTS ManHours (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Corp VARCHAR(50) NULL,
    MachineID INT NULL,
    WorkOrderNo VARCHAR(50) NULL,
    Batch INT NULL,
    GroupID VARCHAR(50) NULL,
    BeginTime DATETIME NULL,
    EndTime DATETIME NULL,
    Minutes INT NULL
);

-- Scale calibrations.
CREATE TABLE IF NOT EXISTS AutoCalibrateScale (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ScaleNo INT NOT NULL,
    CalibrateType VARCHAR(20) NULL,
    StandardWeight DECIMAL(12,3) NULL,
    ActualWeight DECIMAL(12,3) NULL,
    CalibrateState INT NOT NULL,
    CalibrateTime DATETIME NOT NULL
);

-- Packing tasks of completed work orders; Uploaded once sent to the MES.
CREATE TABLE IF NOT EXISTS PackingList (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    PackingWeight DECIMAL(12,3) NOT NULL,
    Uploaded TINYINT(1) NOT NULL DEFAULT 0,
    CreateTime DATETIME NOT NULL,
    UploadTime DATETIME NULL
);

-- What the mixer reports of its process: values (ProcessDataCollection), events
-- (ProcessTypeRecord) and the Tekrema parameters, values and curves of each batch.
CREATE TABLE IF NOT EXISTS ProcessDataCollection (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    LineID INT NOT NULL DEFAULT 0,
    Batch INT NOT NULL,
    ProcessType INT NOT NULL DEFAULT 0,
    MachineType INT NOT NULL DEFAULT 0,
    AttributeID VARCHAR(50) NULL,
    AttributeName VARCHAR(100) NULL,
    AttributeValue VARCHAR(100) NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_ProcessDataCollection_Order (WorkOrderNo, Batch)
);

CREATE TABLE IF NOT EXISTS ProcessTypeRecord (
    ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    ProcessType INT NOT NULL DEFAULT 0,
    ProcessSN INT NOT NULL DEFAULT 0,
    AttributeGroup VARCHAR(50) NULL,
    AttributeID VARCHAR(50) NULL,
    AttributeName VARCHAR(100) NULL,
    AttributeValue VARCHAR(100) NULL,
    AttributeTime DATETIME NOT NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_ProcessTypeRecord_Order (WorkOrderNo, Batch)
);

CREATE TABLE IF NOT EXISTS TRS_Parameter (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    ParamName VARCHAR(100) NULL,
    ParamValue VARCHAR(100) NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_TRS_Parameter_Order (WorkOrderNo, Batch)
);

CREATE TABLE IF NOT EXISTS TRS_DataCollection (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    AttributeID VARCHAR(50) NULL,
    AttributeValue VARCHAR(100) NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_TRS_DataCollection_Order (WorkOrderNo, Batch)
);

CREATE TABLE IF NOT EXISTS TRS_StepData (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    StepNo INT NOT NULL,
    StepTime INT NOT NULL,
    Temperature DECIMAL(12,3) NULL,
    Power DECIMAL(12,3) NULL,
    Energy DECIMAL(12,3) NULL,
    RotateSpeed DECIMAL(12,3) NULL,
    Pressure DECIMAL(12,3) NULL,
    CreateTime DATETIME NOT NULL,
    KEY IX_TRS_StepData_Order (WorkOrderNo, Batch)
);

-- Crews, shift schemes and their shifts.
CREATE TABLE IF NOT EXISTS WorkGroups (
    GroupNo VARCHAR(50) NOT NULL PRIMARY KEY,
    GroupName VARCHAR(100) NULL,
    CreateTime DATETIME NULL
);

CREATE TABLE IF NOT EXISTS Shifts (
    ShiftGuid VARCHAR(50) NOT NULL PRIMARY KEY,
    ShiftNo VARCHAR(50) NOT NULL,
    ShiftName VARCHAR(100) NULL,
    IsDefault TINYINT(1) NOT NULL DEFAULT 0,
    IsEffect TINYINT(1) NOT NULL DEFAULT 0,
    CreateTime DATETIME NULL,
    UNIQUE KEY UK_Shifts (ShiftNo)
);

CREATE TABLE IF NOT EXISTS ShiftEntry (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ShiftGuid VARCHAR(50) NOT NULL,
    EntryName VARCHAR(100) NULL,
    GroupNo VARCHAR(50) NULL,
    StartTime TIME NOT NULL,
    EndTime TIME NOT NULL,
    SN INT NOT NULL DEFAULT 0,
    KEY IX_ShiftEntry_Shift (ShiftGuid)
);
