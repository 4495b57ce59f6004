-- Sample data of one installation; reloading it puts the database back in this state.
SET FOREIGN_KEY_CHECKS = 0;
TRUNCATE ConfigTreeFilesLink; TRUNCATE ConfigFiles; TRUNCATE ConfigTree; TRUNCATE ShipmentConnection;
TRUNCATE ShipmentStatus; TRUNCATE Address; TRUNCATE Shipment; TRUNCATE Stack; TRUNCATE Actor;
TRUNCATE Location; TRUNCATE Product; TRUNCATE Subcarrier; TRUNCATE Carrier; TRUNCATE AddressType;
TRUNCATE ShipmentStatusType; TRUNCATE Installation; TRUNCATE Country;
SET FOREIGN_KEY_CHECKS = 1;

INSERT INTO Installation (ins_Key, ins_Value, ins_Tag) VALUES
  ('InstallationID', '4711', '6f1c3c52-2a54-4d0e-9b3e-0a6f5d1e2b47'),
  ('MivenixVersion', '7.2.0', '00000000-0000-0000-0000-000000000000'),
  ('TimeZone', 'W. Europe Standard Time', '00000000-0000-0000-0000-000000000000');
INSERT INTO Country (cou_ID, cou_isoA2) VALUES (1, 'NO'), (2, 'SE');
-- Location 1 has a time zone of its own, location 2 takes the installation's.
INSERT INTO Location (loc_ID, loc_timeZone) VALUES (1, 'GMT Standard Time'), (2, NULL);
-- Actors 2 and 4 are virtual installations.
INSERT INTO Actor (act_ID, act_fk_loc, act_virtualInstallationID, act_timeZone) VALUES
  (1, 1, NULL, NULL), (2, 2, '5001', NULL), (4, 2, '5002', NULL);
INSERT INTO Stack (sta_ID, sta_fk_act) VALUES (1, 1), (2, 2);
INSERT INTO Carrier (car_ID) VALUES (1);
INSERT INTO Subcarrier (sub_ID) VALUES (1);
INSERT INTO Product (pro_ID) VALUES (1), (2);
INSERT INTO AddressType (adt_ID) VALUES (1), (2);
-- 1 registered, 5 delivered, 9 returned to sender.
INSERT INTO ShipmentStatusType (stk_ID) VALUES (1), (5), (9);

-- The location node 1 is flagged; its actor nodes are not yet. Carrier, subcarrier and product
-- nodes under actor 1 are flagged.
INSERT INTO ConfigTree (ctr_ID, ctr_fk_loc, ctr_fk_act, ctr_fk_car, ctr_fk_sub, ctr_fk_pro, ctr_doUpload) VALUES
  (1, 1, NULL, NULL, NULL, NULL, 1),
  (2, 1, 1, NULL, NULL, NULL, 0),
  (3, 2, 2, NULL, NULL, NULL, 0),
  (7, 2, 4, NULL, NULL, NULL, 0),
  (4, 1, 1, 1, NULL, NULL, 1),
  (5, 1, 1, 1, 1, NULL, 1),
  (6, 1, 1, 1, 1, 1, 1);
INSERT INTO ConfigFiles (cof_ID, cof_fileName, cof_fileContent) VALUES (1, 'DefaultCountry.ini', 'Country=1');
INSERT INTO ConfigTreeFilesLink (ctf_fk_cof, ctf_fk_ctr) VALUES (1, 1);

-- Shipments 1 and 2 (actor 1) and 3 (virtual actor 2) are pending; 4 is uploaded and has new statuses.
INSERT INTO Shipment (shi_ID, shi_fk_sta, shi_fk_pro, shi_fk_adr, shi_dateModified, shi_dateUploaded, shi_doUpload, shi_guid, shi_submitDate) VALUES
  (1, 1, 1, 1, '2026-12-01 10:00:00.123', NULL, 1, 900001, '2026-12-01 09:00:00'),
  (2, 1, 2, 3, '2026-12-01 11:00:00.456', NULL, 1, 900002, '2026-12-01 09:30:00'),
  (3, 2, 1, 5, '2026-12-02 08:00:00.789', NULL, 1, 900003, '2026-12-02 07:00:00'),
  (4, 1, 1, 7, '2026-11-30 12:00:00.000', '2026-11-30 12:05:00.000', 1, 900004, '2026-11-30 08:00:00');
INSERT INTO Address (adr_ID, adr_kind, adr_fk_shi, adr_fk_adt) VALUES
  (1, 'S', 1, 1), (2, 'A', 1, 2), (3, 'S', 2, 1), (4, 'A', 2, 2),
  (5, 'S', 3, 1), (6, 'A', 3, 2), (7, 'S', 4, 1), (8, 'A', 4, 2);
INSERT INTO ShipmentStatus (shs_ID, shs_fk_shi, shs_fk_stk, shs_date, shs_fk_ssu, shs_doUpload) VALUES
  (1, 1, 1, '2026-12-01 10:00:00', 'operator', 1),
  (2, 3, 1, '2026-12-02 08:00:00', 'operator', 1),
  (3, 4, 1, '2026-11-30 08:00:00', 'operator', 0),
  (4, 4, 5, '2026-12-03 14:00:00', 'driver', 1),
  (5, 4, 9, '2026-12-03 15:00:00', 'driver', 1);
