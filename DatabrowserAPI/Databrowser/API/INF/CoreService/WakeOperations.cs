namespace Databrowser.API.INF.CoreService
{
    using System.Net.Http;
    using System.Threading.Tasks;

    public static class WakeOperations
    {
        private static readonly HttpClient Client = new();

        // A GET on the url, so that the service behind it wakes up or stays awake.
        public static async Task Wake(string url)
        {
            using var response = await Client.GetAsync(url).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
        }
    }
}
