using System;

namespace PowerLanguage.ServerCore
{
    /// <summary>
    /// Keeps the path of the studies assembly that the last compile built (saved with the cache and
    /// handed to the clients as CurrentAssemblyPath). Nothing of it is loaded in the server, so
    /// stopping it before a compile has nothing to release.
    /// </summary>
    internal sealed class AssembliesPool : IDisposable
    {
        public string CurrentAssembly { get; set; }

        public void Stop()
        {
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
