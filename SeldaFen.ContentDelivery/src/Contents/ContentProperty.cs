/*
 * One string property of a content, identified by PropertyId.
 */
namespace SeldaFen.ContentDelivery.Contents
{
    public class ContentProperty
    {
        public string PropertyId { get; set; }

        public string Value { get; set; }
    }
}
