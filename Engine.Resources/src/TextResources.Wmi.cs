namespace Engine.Resources
{
    public class Wmi
    {
        #region Text resources

        #region Method ErrorWhileReadingQueryFromNamespace

        /// <summary>
        /// Error while reading {0} from {1}: {2}
        /// </summary>
        public string ErrorWhileReadingQueryFromNamespace(object param0, object param1, object param2)
        {
            // Arguments go query, namespace, error. ReadingWmiNamespaceWithQuery puts the
            // namespace first.
            return string.Format("Error while reading {0} from {1}: {2}", param0, param1, param2);
        }

        #endregion

        #region Method MeasuringMetricFailure

        /// <summary>
        /// Measuring this metric failed {0} times, the engine will stop trying.
        /// </summary>
        public string MeasuringMetricFailure(object param0)
        {
            // {0} is the failure count, so 3 gives "Measuring this metric failed 3 times, ...".
            return string.Format("Measuring this metric failed {0} times, the engine will stop trying.", param0);
        }

        #endregion

        #region Method ErrorReadingPropertyNotValidNumber

        /// <summary>
        /// Error while reading {0}. Value {1} is not a valid number
        /// </summary>
        public string ErrorReadingPropertyNotValidNumber(object param0, object param1)
        {
            return string.Format("Error while reading {0}. Value {1} is not a valid number", param0, param1);
        }

        #endregion

        #region Method WmiQueryResultForQuery

        /// <summary>
        /// WMI query result for query {0}:
        /// </summary>
        public string WmiQueryResultForQuery(object param0)
        {
            // The text ends with a colon. The result lines are expected to follow as separate
            // entries.
            return string.Format("WMI query result for query {0}:", param0);
        }

        #endregion

        #region Method ReadingWmiNamespaceWithQuery

        /// <summary>
        /// Reading WMI namespace {0} with query {1}
        /// </summary>
        public string ReadingWmiNamespaceWithQuery(object param0, object param1)
        {
            return string.Format("Reading WMI namespace {0} with query {1}", param0, param1);
        }

        #endregion

        #endregion
    }
}
