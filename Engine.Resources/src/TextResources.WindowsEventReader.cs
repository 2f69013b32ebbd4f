/*
 * Formats messages about Windows events: a missing event id, one event later than another, and an
 * event's time stamp, each filling arguments into a fixed template.
 */
namespace Engine.Resources
{
    public class WindowsEventReader
    {

        #region Text resources

        #region Method CouldNotFindEvent

        /// <summary>
        /// Could not find event with id {0}
        /// </summary>
        public string CouldNotFindEvent(object param0)
        {
            return string.Format("Could not find event with id {0}", param0);
        }

        #endregion

        #region Method StartEventLaterThanEndEvent

        /// <summary>
        /// Event {0} was later then {1}
        /// </summary>
        public string StartEventLaterThanEndEvent(object param0, object param1)
        {
            // The first argument is placed before "was later then" and the second after it.
            return string.Format("Event {0} was later then {1}", param0, param1);
        }

        #endregion

        #region Method LogEventTimeStamp

        /// <summary>
        /// Event {0} time  : {1:yyyy-MM-dd HH:mm:ss.fff}
        /// </summary>
        public string LogEventTimeStamp(object param0, object param1)
        {
            // The yyyy-MM-dd HH:mm:ss.fff pattern keeps three millisecond digits, so 7 ms prints
            // as .007; an argument that is not IFormattable ignores the pattern.
            return string.Format("Event {0} time  : {1:yyyy-MM-dd HH:mm:ss.fff}", param0, param1);
        }

        #endregion

        #endregion
    }
}
