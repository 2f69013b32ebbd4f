/*
 * Property kinds that can be attached to a functional event, stored in a byte with explicit
 * values. The last-event lookups send member names as filter keys, so renaming a member changes
 * the requests.
 */
using System;

namespace SeldaFen.FunctionalEvents
{
    public enum FunctionalEventPropertyTypes : byte
    {
        Launcher = 1,
        [Obsolete] EnvironmentId = 2,
        Connector = 3,
        Target = 4,
        AccountName = 5,
        AccountId = 6,
        ApplicationId = 7,
        AppExecution = 8,
        Description = 9,
        Item = 10,
        ActualValue = 11,
        ThresholdValue = 12,
        Measurement = 13,
        [Obsolete] Title = 14,
        CustomProperty = 15,
        EmailType = 16,
        EmailRecipient = 17,
        EmailSubject = 18,
        EmailBody = 19,
        Attachment = 20,
        [Obsolete("Attachment name is suppose to be inside Content now")] AttachmentName = 21,
        LogFile = 22,
        Screenshot = 23
    }
}
