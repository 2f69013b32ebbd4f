/*
 * Contract for asynchronously checking whether a valid license exists, yielding true or false.
 */
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Licensing
{
    public interface ILicenseChecker
    {
        Task<bool> HasValidLicenseAsync();
    }
}
