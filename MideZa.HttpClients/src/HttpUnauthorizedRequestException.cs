/*
 * HttpRequestException for 401 responses, carrying a fixed status and reason message.
 */
using System.Net.Http;

namespace MideZa.HttpClients
{
    public class HttpUnauthorizedRequestException : HttpRequestException
    {
        public HttpUnauthorizedRequestException() : base("HTTP code: 401. Reason phrase: Unauthorized")
        {
        }
    }
}
