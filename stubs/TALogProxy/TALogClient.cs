// Stand-in for the log-hash client of the native trading-activity log library (TALogProxy), which
// no registry serves. The native client keeps a running hash of the coded lines of one module's log
// that the "ZZ" stamp lines are checked against. This stand-in keeps its own running hash (SHA-1 of
// the lines fed, in order); it is not the native algorithm, so stamps written by the native
// product do not match it.
using System;
using System.Security.Cryptography;
using System.Text;

namespace TALogProxy
{
    public class TALogClient : IDisposable
    {
        private readonly SHA1 _sha = SHA1.Create();
        private byte[] _hash = new byte[0];

        public string Product { get; private set; }
        public string Module { get; private set; }

        public TALogClient(string product, string module)
        {
            Product = product;
            Module = module;
        }

        /// <summary>Feeds one coded line to the running hash.</summary>
        public void SetMessages(string line)
        {
            var bytes = Encoding.UTF8.GetBytes(line ?? string.Empty);
            var buffer = new byte[_hash.Length + bytes.Length];
            Buffer.BlockCopy(_hash, 0, buffer, 0, _hash.Length);
            Buffer.BlockCopy(bytes, 0, buffer, _hash.Length, bytes.Length);
            _hash = _sha.ComputeHash(buffer);
        }

        /// <summary>The running hash of the lines fed so far, as hex.</summary>
        public string GetHash()
        {
            var sb = new StringBuilder(_hash.Length * 2);
            foreach (var b in _hash) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public void Dispose()
        {
            _sha.Dispose();
        }
    }
}
