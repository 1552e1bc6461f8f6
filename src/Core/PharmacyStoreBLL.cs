/*
 * Runs the pharmacy database reads and writes the receipt page needs: receipt numbering, hospital
 * settings, user rights, saved receipts, store and outlet lookups, direct issues and cancellation.
 * Every public method passes its SQL and values to Query. Query opens a new connection for each
 * call, binds the values by position and returns the rows as a DataTable. Writes go through the
 * same path and discard the empty table it returns.
 */
using System.Configuration;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using MySqlConnector;

namespace Cylaza.Mediware.CAS.Core
{
    public class PharmacyStoreBLL
    {
        /// <summary>
        /// Runs the SQL with the values as parameters @p0, @p1, ... and returns the rows it reads, in
        /// a named table, since a table kept in ViewState is serialised with its schema.
        /// </summary>
        internal static DataTable Query(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["Pharmacy"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                // The value at index i binds to @p{i}, so callers must pass values in the order of
                // those numbers, not in the order the placeholders appear in the SQL text.
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                con.Open();
                DataTable dt = new DataTable("rows");
                dt.Load(cmd.ExecuteReader());
                return dt;
            }
        }

        public string getGrnNo(object storeCounter)
        {
            // Numbering runs per store counter. If the store's highest grn_no is 104, the result
            // is "105". With no rows MAX gives NULL, IFNULL turns it into 0, and the result is
            // "1".
            return Conversions.ToString(Query("SELECT IFNULL(MAX(grn_no), 0) + 1 FROM temp_grn WHERE psc_code = @p0", storeCounter).Rows[0][0]);
        }

        public DataTable GetInventorySettingsForHospital()
        {
            return Query("SELECT HON_INVENTORYDECIMAL, HON_DECIMAL FROM hospital_settings");
        }

        public DataTable GetStoreParams(string storeCounter)
        {
            return Query("SELECT * FROM store_counter WHERE psc_code = @p0", storeCounter);
        }

        public DataTable GetSpecificRights(object userId, string screen)
        {
            return Query("SELECT print_right, convert_right FROM user_rights WHERE usr_id = @p0 AND screen = @p1", userId, screen);
        }

        public DataTable GetHospitals()
        {
            return Query("SELECT hsp_code, hsp_name FROM hospital ORDER BY hsp_code");
        }

        public DataTable GetTempGrn(string grnSlno)
        {
            // Both dates are formatted in SQL as dd/mm/yyyy text, so callers get strings such as
            // "01/12/2026", not date values.
            return Query("SELECT grn_no, DATE_FORMAT(grn_date, '%d/%m/%Y') grn_date, DATE_FORMAT(dated, '%d/%m/%Y') dated, supplier, interstate FROM temp_grn WHERE tgr_slno = @p0", grnSlno);
        }

        public DataTable GetTempGrnItems(string grnSlno)
        {
            return Query("SELECT tgi_id, item_code, item_name FROM temp_grn_item WHERE tgr_slno = @p0 ORDER BY tgi_id", grnSlno);
        }

        public DataTable GetTempGrnBatches(string grnSlno)
        {
            // The join keeps only batches whose item belongs to this receipt. Ordering by item id
            // and then batch keeps each item's batches together.
            return Query("SELECT b.* FROM temp_grn_batch b JOIN temp_grn_item i ON i.tgi_id = b.tgi_id WHERE i.tgr_slno = @p0 ORDER BY b.tgi_id, b.Batch", grnSlno);
        }

        public DataTable GetDirectStoreIssue(string grnSlno)
        {
            return Query("SELECT * FROM direct_store_issue WHERE tgr_slno = @p0", grnSlno);
        }

        public DataTable GetStore(string hospital, string name)
        {
            // The store and outlet lookups both alias their key column as code, so callers read it
            // the same way. An empty table means no store or outlet of that name exists for the
            // hospital.
            return Query("SELECT str_code code FROM store WHERE hsp_code = @p0 AND str_name = @p1", hospital, name);
        }

        public DataTable GetOutlet(string hospital, string name)
        {
            return Query("SELECT ou_code code, ou_type FROM outlet WHERE hsp_code = @p0 AND ou_name = @p1", hospital, name);
        }

        public void SaveDirectStoreIssue(string grnSlno, string hospital, string issueType, string destination, string issuedBy, string receivedBy)
        {
            // The insert has no column list, so the six values must follow the table's column
            // order: receipt serial, hospital, type, destination, issued by, received by.
            Query("INSERT INTO direct_store_issue VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", grnSlno, hospital, issueType, destination, issuedBy, receivedBy);
        }

        public void CancelTempGrn(string grnSlno, string reason, object userId)
        {
            // @p0 is the receipt serial even though it appears last, because the numbers follow
            // the argument order.
            Query("UPDATE temp_grn SET cancelled = 'Y', cancel_reason = @p1, cancel_user = @p2 WHERE tgr_slno = @p0", grnSlno, reason, userId);
        }
    }
}
