/*
 * Serializes each incoming request to JSON and writes it to the log before passing the request on.
 * The JSON holds the scheme, host, path, query and full body text. Any exception from later
 * middleware is logged by its message and rethrown, so outer handlers still receive it.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using EaInfoportT3.Extensions;

namespace Infoportt3Base.Middlewares
{
    public class LoggingMiddleWare 
    {
        private readonly RequestDelegate _next;
        private readonly ILogger<LoggingMiddleWare> _logger;


        public LoggingMiddleWare(RequestDelegate next, ILogger<LoggingMiddleWare> logger)
        {
            _next = next;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            using Stream loggableResponseStream = new MemoryStream();
            try
            {
                _logger.LogError("{request}", await FormatRequest(context.Request));
                await _next.Invoke(context);
            }
            catch (Exception e)
            {
                // log the exception and rethrow.
                _logger.LogError("{ex}", e.Message);
                throw;
            }
        }

        private static async Task<string> FormatRequest(HttpRequest request)
        {
            // Buffering makes the body seekable so that it can be read here and again by
            // downstream components.
            request.EnableBuffering();
            // A missing Content-Length, as with chunked requests, converts to 0 and is logged as
            // empty body text.
            var buffer = new byte[Convert.ToInt32(request.ContentLength)];
            await request.Body.ReadExactlyAsync(buffer.AsMemory(0, buffer.Length));
            var requestBodyText = Encoding.UTF8.GetString(buffer);
            // Rewinding is required; without it, controllers would read the body from its end and
            // find it empty.
            request.Body.Position = 0;
            var fullRequest = new { Scheme = request.Scheme, Host = request.Host, Path = request.Path, Query = request.Query, requestBodyText };

            return System.Text.Json.JsonSerializer.Serialize(fullRequest, JsonDefaults.Default);
        }

        private static async Task<string> FormatResponse(Stream loggableResponseStream, int statusCode)
        {
            // Reads from the stream's current position, so the caller must rewind the stream
            // before calling.
            var buffer = new byte[loggableResponseStream.Length];
            await loggableResponseStream.ReadExactlyAsync(buffer.AsMemory(0, buffer.Length));
            var response = new { reaponseBodyText = Encoding.UTF8.GetString(buffer), StatusCode = statusCode };

            return System.Text.Json.JsonSerializer.Serialize(response, JsonDefaults.Default);
        }
    }
}
