-- Tables of the temporary goods receipt page, with the seed rows its jobs read.
CREATE TABLE hospital_settings (HON_INVENTORYDECIMAL INT, HON_DECIMAL INT, HON_CENTRALSTORE CHAR(1));
INSERT INTO hospital_settings VALUES (3, 2, 'Y');

CREATE TABLE hospital (hsp_code INT PRIMARY KEY, hsp_name VARCHAR(60));
INSERT INTO hospital VALUES (1, 'City Hospital'), (2, 'Town Hospital');

CREATE TABLE store_counter (psc_code INT PRIMARY KEY, PSN_PURCHTAXMRPWISE CHAR(1), psc_cess DECIMAL(5,2),
  psc_supp_item CHAR(1), psc_gst CHAR(1), psc_gstin VARCHAR(15), psc_igst CHAR(1));
INSERT INTO store_counter VALUES (1, 'Y', 1.00, 'Y', 'Y', '32AABCC1234D1Z5', 'Y'), (2, 'N', 0.00, 'N', 'N', '', 'N');

CREATE TABLE user_rights (usr_id INT, screen VARCHAR(30), print_right CHAR(1), convert_right CHAR(1));
INSERT INTO user_rights VALUES (1, 'TemporaryGRN', 'Y', 'Y'), (2, 'TemporaryGRN', 'N', 'N');

CREATE TABLE store (str_code INT PRIMARY KEY, hsp_code INT, str_name VARCHAR(60));
INSERT INTO store VALUES (10, 1, 'Main Store');
CREATE TABLE outlet (ou_code INT PRIMARY KEY, hsp_code INT, ou_name VARCHAR(60), ou_type CHAR(1));
INSERT INTO outlet VALUES (20, 1, 'Ward Pharmacy', 'W');

CREATE TABLE temp_grn (tgr_slno INT PRIMARY KEY, psc_code INT, grn_no INT, grn_date DATE, dated DATE,
  supplier VARCHAR(60), interstate CHAR(1), cancelled CHAR(1) DEFAULT 'N', cancel_reason VARCHAR(200), cancel_user INT);
INSERT INTO temp_grn (tgr_slno, psc_code, grn_no, grn_date, dated, supplier, interstate) VALUES
  (1, 1, 101, '2026-12-01', '2026-11-30', 'Medline Traders', 'Y'),
  (2, 1, 102, '2026-12-02', '2026-12-01', 'Medline Traders', 'N'),
  (3, 1, 103, '2026-12-03', '2026-12-02', 'Apex Pharma', 'N'),
  (4, 1, 104, '2026-12-04', '2026-12-03', 'Apex Pharma', 'N');

CREATE TABLE temp_grn_item (tgi_id INT PRIMARY KEY, tgr_slno INT, item_code VARCHAR(20), item_name VARCHAR(80));
INSERT INTO temp_grn_item VALUES (11, 1, 'PCM500', 'paracetamol 500mg tablet'), (12, 1, 'AMX250', 'amoxicillin 250mg capsule'),
  (21, 2, 'PCM500', 'paracetamol 500mg tablet'), (31, 3, 'AMX250', 'amoxicillin 250mg capsule'),
  (41, 4, 'PCM500', 'paracetamol 500mg tablet');

CREATE TABLE temp_grn_batch (tgi_id INT, Batch VARCHAR(20), ExpDate VARCHAR(7), Qty DECIMAL(10,2), Free DECIMAL(10,2),
  Rate DECIMAL(10,3), TaxPer DECIMAL(5,2), TaxAmnt DECIMAL(10,2), orgMRP DECIMAL(10,3), MRP DECIMAL(10,3), offer CHAR(1));
INSERT INTO temp_grn_batch VALUES (11, 'B1001', '06/2028', 10, 0, 12.5, 12, 0, 16, 15.75, 'N'),
  (11, 'B1002', '07/2028', 5, 2, 12.5, 12, 0, 16, 15.75, 'Y'),
  (12, 'A2001', '01/2029', 20, 0, 4.25, 5, 0, 6.5, 6.5, 'N'),
  (21, 'B1003', '08/2028', 10, 0, 12.5, 12, 15, 16, 15.75, 'N'),
  (31, 'A2002', '02/2029', 10, 0, 4.25, 5, 2.13, 6.5, 6.5, 'N'),
  (41, 'B1004', '09/2028', 10, 0, 12.5, 12, 15, 16, 15.75, 'N');

CREATE TABLE direct_store_issue (tgr_slno INT, hsp_code INT, issue_type CHAR(1), destination INT,
  issued_by VARCHAR(60), received_by VARCHAR(60));
INSERT INTO direct_store_issue VALUES (2, 1, 'S', 10, 'Ravi', 'Anil');
