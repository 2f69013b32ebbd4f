/*
 * Stored content as read from the contents API: identifier, type, purpose, file name, raw bytes,
 * creation time and its string properties.
 */
using System;

namespace SeldaFen.ContentDelivery.Contents
{
    public class Content
    {
        public Guid ContentId { get; set; }

        public ContentTypes ContentType { get; set; }

        public Purposes Purpose { get; set; }

        public string FileName { get; set; }

        public byte[] ContentBytes { get; set; }

        public DateTime Created { get; set; }

        public ContentProperty[] ContentProperties { get; set; }
    }
}
