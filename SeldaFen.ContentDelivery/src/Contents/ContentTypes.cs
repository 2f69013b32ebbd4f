/*
 * Kinds of stored content, numbered from 1, so the default value 0 names none.
 */
namespace SeldaFen.ContentDelivery.Contents
{
    public enum ContentTypes
    {
        EmailBody = 1,
        Attachment = 2,
        Screenshot = 3,
        Log = 4,
        Report = 5
    }
}
