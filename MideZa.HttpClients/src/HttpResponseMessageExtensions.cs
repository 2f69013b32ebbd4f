/*
 * Turns an HttpResponseMessage into typed results: a deserialized item, a creation response
 * carrying the Location header, a downloaded file with its name and media type, or an integer.
 * EnsureStatusCode maps failing status codes to exceptions. None of the conversion methods check
 * the status themselves, so they read whatever body an error response has.
 */
using System.Net;
using System.Net.Http;
using System.Net.Mime;
using System.Threading.Tasks;
using MideZa.Core.Exceptions;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Serialization;

namespace MideZa.HttpClients
{
    public static class HttpResponseMessageExtensions
    {
        public static async Task<IHttpCreationResponse<TResponse>> ToCreationResponse<TResponse>(this HttpResponseMessage response, ISerializer serializer) where TResponse : class
        {
            var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Location is null when the response has no Location header, and the body is
            // deserialized whatever its content type.
            return new HttpCreationResponse<TResponse>(response.Headers.Location, serializer.Deserialize<TResponse>(result));
        }

        public static async Task<IHttpCreationResponse> ToCreationResponse(this HttpResponseMessage response)
        {
            // The body is read and discarded, and only the Location header goes into the result.
            _ = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return new HttpCreationResponse(response.Headers.Location);
        }

        public static async Task<T> ToItem<T>(this HttpResponseMessage response, ISerializer serializer)
        {
            var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return serializer.Deserialize<T>(result);
        }

        public static async Task<DownloadedFile> ToDownloadedFile(this HttpResponseMessage response)
        {
            var content = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            // The trim strips the quotes of a quoted file name, so "\"report.pdf\"" becomes
            // report.pdf. Either value is null when its header is missing.
            return new DownloadedFile(content, response.Content.Headers.ContentDisposition?.FileName?.Trim('"'), response.Content.Headers.ContentType?.MediaType);
        }

        public static async Task<int> ToInt(this HttpResponseMessage response)
        {
            var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // A body that is empty, non-numeric or outside the int range gives 0, so "42" yields
            // 42 while "abc" or "9999999999" yields 0.
            if (!int.TryParse(result, out var number))
                number = 0;

            return number;
        }

        public static async ValueTask EnsureStatusCode(this HttpResponseMessage response, bool ignore404NotFound = false, bool throwOnConflict = true)
        {
            // && binds tighter than ||, so a 409 returns quietly only when throwOnConflict is
            // false.
            if (response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.Conflict && !throwOnConflict)
                return;

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                if (!ignore404NotFound)
                    throw new NotFoundException($"Url {response.RequestMessage.RequestUri} was not found");

                return;
            }

            // A 401 throws before the body is read.
            if(response.StatusCode == HttpStatusCode.Unauthorized)
                throw new HttpUnauthorizedRequestException();

            var errorMessage = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var reasonPhraseWithContent = response.ReasonPhrase + ": " + errorMessage;
            // Remaining codes below 500, such as 400, 403 or a non-success 3xx, become
            // BadRequestException with the status code. A reason "Bad Request" and body "missing
            // id" give "Bad Request: missing id".
            if ((int)response.StatusCode < 500)
                throw new BadRequestException(reasonPhraseWithContent, (int)response.StatusCode);

            throw new InternalServerErrorException(reasonPhraseWithContent);
        }
    }
}
