using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Utils.Updater
{
    public static class Downloader
    {
        /// <summary>
        /// The response body as text; an HTTP error status throws WebException.
        /// </summary>
        public static async Task<string> GetResponseFromServer(HttpWebRequest request)
        {
            using (WebResponse response = await request.GetResponseAsync())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}
