/*
 * Reply to a content creation, carrying the new content's identifier.
 */
using System;

namespace SeldaFen.ContentDelivery.Contents
{
    public class NewContentResponse
    {
        public Guid ContentId { get; set; }
    }
}
