namespace Engine.Resources
{
    public class Licensing
    {
        #region Text resources

        #region Method LicenseState

        /// <summary>
        /// The state of the PrireVik license is {0}
        /// </summary>
        public string LicenseState(object param0)
        {
            // {0} is written through ToString, so an enum state shows its member name. A null
            // state leaves the sentence ending in "is ".
            return string.Format("The state of the PrireVik license is {0}", param0);
        }

        #endregion

        #region Method FailureRetrievingLicenseInfo

        /// <summary>
        /// Cannot get license information: {0}
        /// </summary>
        public string FailureRetrievingLicenseInfo(object param0)
        {
            return string.Format("Cannot get license information: {0}", param0);
        }


        #endregion

        #endregion
    }
}
