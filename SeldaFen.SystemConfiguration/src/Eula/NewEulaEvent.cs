using System.ComponentModel.DataAnnotations;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Eula
{
    /// <summary>
    /// Contains information about a new EULA event
    /// </summary>
    public class NewEulaEvent
    {
        /// <summary>
        /// Id of the <see cref="EulaEvents"/> type
        /// </summary>
        /// <value>Id of the <see cref="EulaEvents"/> type</value>
        [Required]
        public EulaEvents EventType { get; set; }
    }
}
