using System;
using System.Threading.Tasks;

namespace DorvoRix.Helpers
{
    /// <summary>
    /// Lets the fake APIs answer the way the network does: asynchronously, after a short delay.
    /// </summary>
    public static class FakeNetwork
    {
        private static readonly TimeSpan Latency = TimeSpan.FromMilliseconds(300);

        public static async Task<T> ReturnAsync<T>(T value)
        {
            await Task.Delay(Latency);
            return value;
        }
    }
}
