/*
 * License payload that carries only the maximum number of applications.
 */
namespace SeldaFen.Applications.Licenses
{
    public class License
    {
        public int MaxApplications { get; set; }
    }
}
