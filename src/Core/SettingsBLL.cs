/*
 * Reads the hospital settings row into a HospitalSettingsDto, taking only the central store flag.
 */
using System.Data;
using Cylaza.Mediware.CAS.Domain;
using Microsoft.VisualBasic.CompilerServices;

namespace Cylaza.Mediware.CAS.Core
{
    public class SettingsBLL
    {
        /// <summary>Null when the hospital has no settings row.</summary>
        public HospitalSettingsDto GetHospitalSettings()
        {
            DataTable dt = PharmacyStoreBLL.Query("SELECT HON_CENTRALSTORE FROM hospital_settings");
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is read. CentralStore is true just when the column equals "Y",
            // compared case-sensitively because the text-compare flag is false.
            return new HospitalSettingsDto { CentralStore = Operators.ConditionalCompareObjectEqual(dt.Rows[0]["HON_CENTRALSTORE"], "Y", false) };
        }
    }
}
