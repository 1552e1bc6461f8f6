/*
 * Carries whether the hospital uses a central store.
 */
namespace Cylaza.Mediware.CAS.Domain
{
    public class HospitalSettingsDto
    {
        public bool CentralStore { get; set; }
    }
}
