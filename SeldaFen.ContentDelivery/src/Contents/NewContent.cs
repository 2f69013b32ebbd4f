/*
 * Request body for creating a content; of its properties, only ContentBytes is marked Required.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.ContentDelivery.Contents
{
    public class NewContent
    {
        public ContentTypes ContentType { get; set; }

        public Purposes Purpose { get; set; }

        public string FileName { get; set; }

        [Required]
        public byte[] ContentBytes { get; set; }

        public ContentProperty[] ContentProperties { get; set; }
    }
}
