-- MariaDB schema of an installation database (standing in for SQL Server): the tables and
-- columns the SmartClient reads or writes, and the procedures behind its named queries.
DROP PROCEDURE IF EXISTS SmartClientUpdateUploaded;
DROP PROCEDURE IF EXISTS SmartClientReset;
DROP TABLE IF EXISTS ConfigTreeFilesLink, ConfigFiles, ConfigTree, ShipmentConnection, ShipmentStatus,
  Address, Shipment, Stack, Actor, Location, Product, Subcarrier, Carrier, AddressType,
  ShipmentStatusType, Installation, Country;

CREATE TABLE Country (cou_ID INT AUTO_INCREMENT PRIMARY KEY, cou_isoA2 CHAR(2));
CREATE TABLE Installation (
  ins_ID INT AUTO_INCREMENT PRIMARY KEY,
  ins_Key VARCHAR(100) NOT NULL,
  ins_Value VARCHAR(255),
  ins_Tag CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
  ins_Description VARCHAR(1000),
  ins_LongDescription LONGTEXT,
  ins_Created DATETIME(3),
  ins_Updated DATETIME(3));
CREATE TABLE Location (loc_ID INT AUTO_INCREMENT PRIMARY KEY, loc_timeZone VARCHAR(100));
CREATE TABLE Actor (
  act_ID INT AUTO_INCREMENT PRIMARY KEY,
  act_fk_loc INT REFERENCES Location (loc_ID),
  act_virtualInstallationID VARCHAR(50),
  act_timeZone VARCHAR(100));
CREATE TABLE Stack (sta_ID INT AUTO_INCREMENT PRIMARY KEY, sta_fk_act INT REFERENCES Actor (act_ID));
CREATE TABLE Carrier (car_ID INT AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE Subcarrier (sub_ID INT AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE Product (pro_ID INT AUTO_INCREMENT PRIMARY KEY);
CREATE TABLE AddressType (adt_ID INT PRIMARY KEY);
CREATE TABLE ShipmentStatusType (stk_ID INT PRIMARY KEY);
CREATE TABLE Shipment (
  shi_ID INT AUTO_INCREMENT PRIMARY KEY,
  shi_fk_sta INT REFERENCES Stack (sta_ID),
  shi_fk_pro INT REFERENCES Product (pro_ID),
  shi_fk_adr INT,
  shi_dateModified DATETIME(3),
  shi_dateUploaded DATETIME(3),
  shi_doUpload TINYINT(1),
  shi_guid BIGINT,
  shi_submitDate DATETIME(3),
  shi_transmitDate DATETIME(3),
  shi_expireDate DATETIME(3),
  shi_importDate DATETIME(3),
  shi_pickupDate DATETIME(3));
CREATE TABLE Address (
  adr_ID INT AUTO_INCREMENT PRIMARY KEY,
  adr_kind CHAR(1) NOT NULL,
  adr_fk_shi INT REFERENCES Shipment (shi_ID),
  adr_fk_adt INT REFERENCES AddressType (adt_ID));
CREATE TABLE ShipmentStatus (
  shs_ID INT AUTO_INCREMENT PRIMARY KEY,
  shs_fk_shi INT NOT NULL REFERENCES Shipment (shi_ID),
  shs_fk_stk INT REFERENCES ShipmentStatusType (stk_ID),
  shs_date DATETIME(3),
  shs_fk_ssu VARCHAR(50),
  shs_doUpload TINYINT(1));
CREATE TABLE ShipmentConnection (
  scn_ID INT AUTO_INCREMENT PRIMARY KEY,
  scn_fk_shi_parent INT REFERENCES Shipment (shi_ID),
  scn_fk_shi_child INT REFERENCES Shipment (shi_ID));
CREATE TABLE ConfigTree (
  ctr_ID INT AUTO_INCREMENT PRIMARY KEY,
  ctr_fk_loc INT REFERENCES Location (loc_ID),
  ctr_fk_act INT REFERENCES Actor (act_ID),
  ctr_fk_car INT REFERENCES Carrier (car_ID),
  ctr_fk_sub INT REFERENCES Subcarrier (sub_ID),
  ctr_fk_pro INT REFERENCES Product (pro_ID),
  ctr_doUpload TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE ConfigFiles (cof_ID INT AUTO_INCREMENT PRIMARY KEY, cof_fileName VARCHAR(255), cof_fileContent BLOB);
CREATE TABLE ConfigTreeFilesLink (ctf_fk_cof INT REFERENCES ConfigFiles (cof_ID), ctf_fk_ctr INT REFERENCES ConfigTree (ctr_ID));

DELIMITER //
-- Acknowledges what was sent. data: <root><Element Id DateMax DateMod StatusId/>...</root>.
-- IsConfig: the ConfigTree nodes Id are no longer pending. IsReset: the shipments Id are pending
-- again. Otherwise: shipment Id is uploaded at DateMax unless it was modified after DateMod, and
-- status StatusId is no longer pending. Returns the number of elements.
CREATE PROCEDURE SmartClientUpdateUploaded(IN data LONGTEXT, IN IsConfig BOOLEAN, IN IsReset BOOLEAN)
BEGIN
  DECLARE n INT DEFAULT ExtractValue(data, 'count(/root/Element)');
  DECLARE i INT DEFAULT 1;
  DECLARE vId INT;
  DECLARE vStatusId INT;
  DECLARE vDateMax DATETIME(3);
  DECLARE vDateMod DATETIME(3);
  WHILE i <= n DO
    SET vId = ExtractValue(data, CONCAT('/root/Element[', i, ']/@Id'));
    SET vStatusId = ExtractValue(data, CONCAT('/root/Element[', i, ']/@StatusId'));
    SET vDateMax = ExtractValue(data, CONCAT('/root/Element[', i, ']/@DateMax'));
    SET vDateMod = ExtractValue(data, CONCAT('/root/Element[', i, ']/@DateMod'));
    IF IsConfig THEN
      UPDATE ConfigTree SET ctr_doUpload = 0 WHERE ctr_ID = vId;
    ELSEIF IsReset THEN
      UPDATE Shipment SET shi_dateUploaded = NULL, shi_doUpload = 1 WHERE shi_ID = vId;
    ELSE
      UPDATE Shipment SET shi_dateUploaded = vDateMax WHERE shi_ID = vId AND shi_dateModified = vDateMod;
      UPDATE ShipmentStatus SET shs_doUpload = 0 WHERE shs_ID = vStatusId;
    END IF;
    SET i = i + 1;
  END WHILE;
  SELECT n AS Result;
END //
-- Puts the shipments uploaded between startDate and endDate back in the queue; returns their number.
CREATE PROCEDURE SmartClientReset(IN startDate DATETIME(3), IN endDate DATETIME(3))
BEGIN
  UPDATE Shipment SET shi_dateUploaded = NULL, shi_doUpload = 1
    WHERE shi_dateUploaded BETWEEN startDate AND endDate;
  SELECT ROW_COUNT() AS Result;
END //
DELIMITER ;
