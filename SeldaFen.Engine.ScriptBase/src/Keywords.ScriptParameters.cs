/*
 * Reads script parameters through the Parameters field.
 */
namespace SeldaFen.Engine.ScriptBase
{
    using SeldaFen.Engine.ScriptBase.Components;

    public abstract partial class ScriptBase
    {
        /// <summary>
        /// ApplicationUser and ApplicationPassword read the ids "__user__" and "__password__"; each
        /// access calls Parameters again, as nothing is cached.
        /// </summary>
        public string ApplicationUser
        {
            get { return this.Parameters.GetValue("__user__"); }
        }

        public string ApplicationPassword
        {
            get { return  this.Parameters.GetValue("__password__"); }
        }

        public string GetParameterValue(string parameterId)
        {
            return this.Parameters.GetValue(parameterId);
        }

        public double GetNumericParameterValue(string parameterId)
        {
            return this.Parameters.GetNumericValue(parameterId);
        }
    }
}
