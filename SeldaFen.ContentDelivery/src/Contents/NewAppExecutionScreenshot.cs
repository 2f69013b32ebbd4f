/*
 * Request body for a screenshot posted under an app execution, carrying its name, bytes, file name
 * and the test run and application it belongs to; all five properties are marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.ContentDelivery.Contents
{
    public class NewAppExecutionScreenshot
    {
        [Required]
        public string Name { get; set; }

        [Required]
        public byte[] ContentBytes { get; set; }

        [Required]
        public string FileName { get; set; }

        [Required]
        public Guid TestRunId { get; set; }

        [Required]
        public Guid ApplicationId { get; set; }
    }
}
