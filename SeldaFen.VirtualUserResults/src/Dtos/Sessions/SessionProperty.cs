namespace SeldaFen.VirtualUserResults.Dtos.Sessions
{
    /// <summary>
    /// This dto is intended to be used to enrich the session data.
    /// </summary>
    public class SessionProperty
    {
        /// <summary>
        /// A string key and value pair. Neither is constrained here, so either may be null.
        /// </summary>
        public string SessionPropertyId { get; set; }

        public string Value { get; set; }
    }
}
