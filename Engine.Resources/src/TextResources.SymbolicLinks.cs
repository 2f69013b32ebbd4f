/*
 * Produces the error text for a failed read of the session initialization time, placing the given
 * detail after a colon.
 */
namespace Engine.Resources
{
    public class SymbolicLinks
    {

        #region Text resources

        #region Method ErrorWhileReaingSessionInitTime

        /// <summary>
        /// Error while reading session initialization time: {0}
        /// </summary>
        public string ErrorWhileReaingSessionInitTime(object param0)
        {
            return string.Format("Error while reading session initialization time: {0}", param0);
        }

        #endregion

        #endregion
    }
}
