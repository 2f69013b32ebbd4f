/*
 * Update payload for an application, validated with data annotations. Name (up to 64 characters)
 * and CommandLine (up to 512) are required; the other strings are optional within their caps.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Applications.Applications
{
    public class ApplicationUpdate
    {
        [Required, MaxLength(64)]
        public string Name { get; set; }

        [MaxLength(256)]
        public string Description { get; set; }

        [Required, MaxLength(512)]
        public string CommandLine { get; set; }

        [MaxLength(256)]
        public string WorkingDirectory { get; set; }

        /// <summary>
        /// Unlike NewApplication there is no default here, so an omitted type stays at the enum's
        /// default value.
        /// </summary>
        public ApplicationTypes ApplicationType { get; set; }

        [MaxLength(256)]
        public string MainWindowTitle { get; set; }

        [MaxLength(64)]
        public string MainProcessName { get; set; }

        [MaxLength(64)]
        public string UserName { get; set; }

        [MaxLength(64)]
        public string Password { get; set; }

        /// <summary>
        /// This flag sits alongside Password and is false unless the caller sets it.
        /// </summary>
        public bool MustUpdatePassword { get; set; }
    }
}
