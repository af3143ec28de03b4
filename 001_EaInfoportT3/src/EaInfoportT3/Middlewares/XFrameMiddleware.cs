using Microsoft.AspNetCore.Http;

namespace EaInfoportT3.Middlewares
{
    /// <summary>
    /// Lets other sites show the portal in a frame (XFrame:Active): the X-Frame-Options header is
    /// dropped and cookies are sent SameSite=None; Secure, which is why it needs https.
    /// </summary>
    public class XFrameMiddleware
    {
        private readonly RequestDelegate _next;

        public XFrameMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        public Task Invoke(HttpContext context)
        {
            context.Response.OnStarting(() =>
            {
                var headers = context.Response.Headers;
                headers.Remove("X-Frame-Options");
                var cookies = headers.SetCookie.ToArray();
                for (var i = 0; i < cookies.Length; i++)
                {
                    var parts = cookies[i].Split(';', StringSplitOptions.TrimEntries)
                        .Where(part => !part.StartsWith("samesite", StringComparison.OrdinalIgnoreCase)
                                       && !part.Equals("secure", StringComparison.OrdinalIgnoreCase));
                    cookies[i] = string.Join("; ", parts) + "; secure; samesite=none";
                }

                headers.SetCookie = cookies;
                return Task.CompletedTask;
            });
            return _next(context);
        }
    }
}
