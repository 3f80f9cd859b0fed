-- STAND-IN for the MES (manufacturing execution system), an outside server that can't be had
-- here. This script makes the MES interface tables that FormSystem writes to, in a database of
-- their own on the same MariaDB server; the program reaches it through its "MES" connection
-- string. scripts/setup.sh creates the database formsystem_mes and runs this script.

-- A finished batch (D_WeighingRecord.UploadWeighingRecord) and its weighings.
CREATE TABLE IF NOT EXISTS MES_BatchReport (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    BatchWeight DECIMAL(12,3) NOT NULL,
    ReportTime DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS MES_WeighingRecord (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrderNo VARCHAR(50) NOT NULL,
    Batch INT NOT NULL,
    MaterialNo VARCHAR(50) NULL,
    WeighingValue DECIMAL(12,3) NOT NULL,
    ReportTime DATETIME NOT NULL
);

-- Packing tasks (D_PackingScale.UploadPackingList).
CREATE TABLE IF NOT EXISTS MES_PackingList (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    PackingID BIGINT NOT NULL,
    WorkOrderNo VARCHAR(50) NOT NULL,
    PackingWeight DECIMAL(12,3) NOT NULL,
    ReportTime DATETIME NOT NULL
);

-- The packing's final batches and output (D_PackingScale.UpdateWorkingStateForMES).
CREATE TABLE IF NOT EXISTS MES_WorkingState (
    WorkOrderNo VARCHAR(50) NOT NULL PRIMARY KEY,
    ProductNo VARCHAR(50) NULL,
    Batches VARCHAR(20) NULL,
    Plan VARCHAR(20) NULL,
    Achieve VARCHAR(20) NULL,
    ReportTime DATETIME NOT NULL
);

-- The electronic scales' weights (D_PackingScale.UpdateWorkOrderInfoForMES).
CREATE TABLE IF NOT EXISTS MES_WeightInfo (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MaterialNo VARCHAR(50) NULL,
    Weight VARCHAR(20) NULL,
    Batch VARCHAR(20) NULL,
    MachineType VARCHAR(20) NULL,
    ReportTime DATETIME NOT NULL
);
