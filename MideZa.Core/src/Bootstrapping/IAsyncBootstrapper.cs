using System.Threading.Tasks;

namespace MideZa.Core.Bootstrapping
{
    /// <summary>
    /// Work that runs once when a program starts.
    /// </summary>
    public interface IAsyncBootstrapper
    {
        Task Bootstrap();
    }
}
