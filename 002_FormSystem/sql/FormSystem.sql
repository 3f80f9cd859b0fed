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
