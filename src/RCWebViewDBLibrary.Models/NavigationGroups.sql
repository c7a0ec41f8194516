-- MariaDB schema of the navigation-groups tables, one table to an entity class of RCWebViewDBLibrary.Models.
-- Deleting a NavigationGroupNode2 row deletes its text node, animation node (with its attributes),
-- associated objects and click destinations.
-- Float members are FLOAT columns, the counterpart of SQL Server's REAL, so that they read back as Single.

CREATE TABLE IF NOT EXISTS Site (
    Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    BaseUrlDecoded VARCHAR(2048) NULL
);

CREATE TABLE IF NOT EXISTS NavigationGroup (
    Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(255) NULL,
    Guid VARCHAR(64) NULL,
    GraphicFile VARCHAR(255) NULL,
    SiteId INT NULL,
    FOREIGN KEY (SiteId) REFERENCES Site (Id)
);

CREATE TABLE IF NOT EXISTS UploadedFile (
    EncodedFileName VARCHAR(255) NOT NULL PRIMARY KEY,
    FileName VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS NavigationGroupFont (
    Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Colour VARCHAR(16) NULL,
    Family VARCHAR(255) NULL,
    Size TINYINT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS NavigationGroupNode2 (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NavigationGroupId INT NOT NULL,
    DisplayIndex INT NULL,
    FOREIGN KEY (NavigationGroupId) REFERENCES NavigationGroup (Id) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS NavigationGroupTextNode (
    NodeId BIGINT NOT NULL PRIMARY KEY,
    DisplayName VARCHAR(1024) NULL,
    PositioningLeft FLOAT NOT NULL,
    PositioningTop FLOAT NOT NULL,
    Width FLOAT NOT NULL,
    Height FLOAT NOT NULL,
    ShowUnits BOOLEAN NULL,
    DisplayAsType TINYINT UNSIGNED NOT NULL,
    ModifiableByEndUser BOOLEAN NULL,
    FontId INT NOT NULL DEFAULT 0,
    FOREIGN KEY (NodeId) REFERENCES NavigationGroupNode2 (Id) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS NavigationGroupAnimationNode (
    NodeId BIGINT NOT NULL PRIMARY KEY,
    AnimationName VARCHAR(255) NULL,
    ConfigVersionId VARCHAR(255) NULL,
    PositioningLeft FLOAT NOT NULL,
    PositioningTop FLOAT NOT NULL,
    Width FLOAT NOT NULL,
    Height FLOAT NOT NULL,
    MaintainAspectRatio BOOLEAN NOT NULL,
    MapLocations TEXT NULL,
    FOREIGN KEY (NodeId) REFERENCES NavigationGroupNode2 (Id) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS NavigationGroupAnimationAttribute (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NodeId BIGINT NOT NULL,
    AttributeName VARCHAR(255) NULL,
    DataType VARCHAR(64) NULL,
    Value TEXT NULL,
    FOREIGN KEY (NodeId) REFERENCES NavigationGroupAnimationNode (NodeId) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS NavigationGroupAssociatedObject (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NodeId BIGINT NOT NULL,
    AssociationIndex INT NOT NULL,
    Name VARCHAR(255) NULL,
    SystemId INT NULL,
    Mnemonic VARCHAR(255) NULL,
    IsEditable BOOLEAN NULL,
    Keyword VARCHAR(255) NULL,
    Url VARCHAR(2048) NULL,
    FOREIGN KEY (NodeId) REFERENCES NavigationGroupNode2 (Id) ON DELETE CASCADE
);

CREATE TABLE IF NOT EXISTS NavigationGroupClickDestination (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    NodeId BIGINT NOT NULL,
    AssociationIndex INT NOT NULL,
    Name VARCHAR(255) NULL,
    SystemId INT NULL,
    Mnemonic VARCHAR(255) NULL,
    IsEditable BOOLEAN NULL,
    Keyword VARCHAR(255) NULL,
    Url VARCHAR(2048) NULL,
    FOREIGN KEY (NodeId) REFERENCES NavigationGroupNode2 (Id) ON DELETE CASCADE
);
