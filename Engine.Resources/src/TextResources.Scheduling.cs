namespace Engine.Resources
{
    public class Scheduling
    {
        #region Text resources

        #region Method IgnoreIncorrectSessionStateDuringShutDown

        /// <summary>
        /// The session state was not correct anymore, shutting down. Error was {0}
        /// </summary>
        public string IgnoreIncorrectSessionStateDuringShutDown(object param0)
        {
            // The error in {0} follows "Error was " with no closing punctuation.
            return string.Format("The session state was not correct anymore, shutting down. Error was {0}", param0);
        }

        #endregion

        #region Method WaitingDuringStep

        /// <summary>
        /// Waiting {0} seconds {1}
        /// </summary>
        public string WaitingDuringStep(object param0, object param1)
        {
            // {0} is the wait in seconds. {1} follows after a space already in the format, so (30,
            // "for step") gives "Waiting 30 seconds for step".
            return string.Format("Waiting {0} seconds {1}", param0, param1);
        }

        #endregion

        #region Method PauseDuringStep

        /// <summary>
        /// Pause {0}
        /// </summary>
        public string PauseDuringStep(object param0)
        {
            return string.Format("Pause {0}", param0);
        }

        #endregion

        #region Method SessionBecameInvalid

        /// <summary>
        /// Session has become invalid while script was running: {0}
        /// </summary>
        public string SessionBecameInvalid(object param0)
        {
            return string.Format("Session has become invalid while script was running: {0}", param0);
        }

        #endregion

        #region Method Exiting

        /// <summary>
        /// Exiting...
        /// </summary>
        public string Exiting()
        {
            return string.Format("Exiting...");
        }

        #endregion

        #endregion
    }
}
