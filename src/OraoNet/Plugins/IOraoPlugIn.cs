/*
 * Contract for plug-ins started with a computer, then stopped, configured and checked for running
 * state.
 */
using Orao.Net.Emulator;

namespace Orao.Net.Plugins
{
    public interface IOraoPlugIn
    {
        void Start(CComputer orao);
        void Stop();
        void Configure();
        string DisplayName { get; }
      

        bool IsStarted { get; }

        
    }
}
