/*
 * Returned after an application is created, carrying the new application's identifier.
 */
using System;

namespace SeldaFen.Applications.Applications
{
    public class NewApplicationResponse
    {
        public Guid ApplicationId { get; set; }
    }
}
