// Stand-in for the insurer's back end (not available): builds the minimal API that DorvoRix talks to.
// Program.cs runs it; a test builds it in-process with ServerHost.Build(new[] { "--urls", "http://127.0.0.1:0" }),
// starts it, reads app.Urls, and reaches the state through app.Services.GetRequiredService<ServerState>().
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DorvoRix.Server
{
    public static class ServerHost
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>Builds the server. Arguments: ASP.NET Core's (--urls ...) and --seed &lt;path to seed.json&gt;.</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory,
            });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls(DefaultUrl);
            builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = 64 * 1024 * 1024);

            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

            var seedPath = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            builder.Services.AddSingleton(ServerState.Load(seedPath));
            builder.Services.AddSingleton<ChatHub>();
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                // Answers carry the app's JSON names exactly as written here.
                o.SerializerOptions.PropertyNamingPolicy = null;
                o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            });

            var app = builder.Build();
            app.Services.GetRequiredService<ChatHub>();

            // One short line for each request.
            app.Use(async (context, next) =>
            {
                var clock = Stopwatch.StartNew();
                await next();
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode} ({clock.ElapsedMilliseconds} ms)");
            });
            app.UseWebSockets();

            LoginRoutes.Map(app);
            InsuranceRoutes.Map(app);
            MemberRoutes.Map(app);
            ChatHub.Map(app);
            return app;
        }

        /// <summary>True if the request carries an Authorization value (any non-empty bearer token is accepted).</summary>
        public static bool Authorised(HttpRequest request)
        {
            var value = request.Headers.Authorization.ToString().Trim();
            if (value.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
                value = value.Substring("Bearer".Length).Trim();
            return value.Length > 0;
        }

        public static IResult Unauthorised() => Results.Text("Authorization has been denied for this request.", "text/plain; charset=utf-8", statusCode: 401);

        public static IResult Text(string text) => Results.Text(text, "text/plain; charset=utf-8");
    }
}
