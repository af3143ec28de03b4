/*
 * Sets the shared layout and writes two script blocks for views that start under this folder. The
 * first is an Application Insights browser snippet, written only when configuration holds a
 * connection string or an instrumentation key. The second is a `CalvoviaLocalizer` object that
 * gives client scripts translated texts. The properties marked `RazorInject` are filled before
 * `ExecuteAsync` runs, and `ExecuteAsync` reads only `Configuration`, `SharedLocalizer` and
 * `TreeLocalizer`. Output is built by alternating `WriteLiteral` for fixed markup with `Write` for
 * values, and `BeginContext`/`EndContext` bracket each piece.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views__ViewStart), @"mvc.1.0.view", @"/Views/_ViewStart.cshtml")]

namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using EaInfoportT3;
    using EaInfoportT3.Helpers;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.Extensions.Options;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"32469892ad78b3cace048ceb107e311a12aeada6", @"/Views/_ViewStart.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views__ViewStart : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// There is no await in this method, which is why warning 1998 is suppressed around it. It
        /// runs to its end synchronously and returns an already completed task, and the bytes go
        /// out in exactly the order of the calls below.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Views rendered after this start page take `_Layout` as their layout unless they
            // assign `Layout` themselves. The value is a layout name that the view engine looks
            // up, not a file path.
            Layout = "_Layout";

            // Each `BeginContext(offset, length, isLiteral)` and `EndContext` pair only marks a
            // span of output for diagnostic instrumentation. It does not change what is written,
            // so the numbers matter only to tooling.
            BeginContext(32, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // The telemetry script is emitted only when ApplicationInsights:ConnectionString or
            // ApplicationInsights:InstrumentationKey is non-empty. When both are missing they yield
            // the "" default, so the page then carries no telemetry code at all.
            if (!string.IsNullOrEmpty(Configuration.GetSection("ApplicationInsights").GetValue<string>("ConnectionString", ""))
                || !string.IsNullOrEmpty(Configuration.GetSection("ApplicationInsights").GetValue<string>("InstrumentationKey", "")))
            {
                // The snippet is split across five `WriteLiteral` calls and ends just inside the
                // opening quote of `instrumentationKey`, so the following `Write` lands inside
                // that JavaScript string. Merging, splitting or reordering these calls must keep
                // that boundary, or the script becomes invalid. The snippet defines a global
                // `appInsights` stub and loads the SDK from `src`.
                BeginContext(156, 5173, true);
                WriteLiteral(@"    <script type=""text/javascript"">
    !function (T, l, y) { var S = T.location, u = ""script"", k = ""instrumentationKey"", D = ""ingestionendpoint"", C = ""disableExceptionTracking"", E = ""ai.device."", I = ""toLowerCase"", b = ""crossOrigin"", w = ""POST"", e = ""appInsightsSDK"", t = y.name || ""appInsights""; (y.name || T[e]) && (T[e] = t); var n = T[t] || function (d) { var g = !1, f = !1, m = { initialize: !0, queue: [], sv: ""4"", version: 2, config: d }; function v(e, t) { var n = {}, a = ""Browser""; return n[E + ""id""] = a[I](), n[E + ""type""] = a, n[""ai.operation.name""] = S && S.pathname || ""_unknown_"", n[""ai.internal.sdkVersion""] = ""javascript:snippet_"" + (m.sv || m.version), { time: function () { var e = new Date; function t(e) { var t = """" + e; return 1 === t.length && (t = ""0"" + t), t } return e.getUTCFullYear() + ""-"" + t(1 + e.getUTCMonth()) + ""-"" + t(e.getUTCDate()) + ""T"" + t(e.getUTCHours()) + "":"" + t(e.getUTCMinutes()) + "":"" + t(e.getUTCSeconds()) + ""."" + ((e.getUTCMilliseconds() / 1e3).toFixed(3) + """").slice(2,");
                // On script error, or when the SDK has not set `m.core` 500 ms after onload,
                // function `a` reports the failure. It builds an exception item and a message item
                // and POSTs them as JSON with fetch, or with XMLHttpRequest when `useXhr` is set
                // or fetch is absent. The target is the ingestion endpoint parsed from
                // `connectionString` plus `/v2/track`.
                WriteLiteral(" 5) + \"Z\" }(), iKey: e, name: \"Microsoft.ApplicationInsights.\" + e.replace(/-/g, \"\") + \".\" + t, sampleRate: 100, tags: n, data: { baseData: { ver: 2 } } } } var h = d.url || y.src; if (h) { function a(e) { var t, n, a, i, r, o, s, c, p, l, u; g = !0, m.queue = [], f || (f = !0, t = h, s = function () { var e = {}, t = d.connectionString; if (t) for (var n = t.split(\";\"), a = 0; a < n.length; a++) { var i = n[a].split(\"=\"); 2 === i.length && (e[i[0][I]()] = i[1]) } if (!e[D]) { var r = e.endpointsuffix, o = r ? e.location : null; e[D] = \"https://\" + (o ? o + \".\" : \"\") + \"dc.\" + (r || \"services.visualstudio.com\") } return e }(), c = s[k] || d[k] || \"\", p = s[D], l = p ? p + \"/v2/track\" : config.endpointUrl, (u = []).push((n = \"SDK LOAD Failure: Failed to load Application Insights SDK script (See stack for details)\", a = t, i = l, (o = (r = v(c, \"Exception\")).data).baseType = \"ExceptionData\", o.baseData.exceptions = [{ typeName: \"SDKLoadFailed\", message: n.replace(/\\./g, \"-\"), hasFullStack: !1, stack: n + \"\\nSni");
                WriteLiteral("ppet failed to load [\" + a + \"] -- Telemetry is disabled\\nHelp Link: https://go.microsoft.com/fwlink/?linkid=2128109\\nHost: \" + (S && S.pathname || \"_unknown_\") + \"\\nEndpoint: \" + i, parsedStack: [] }], r)), u.push(function (e, t, n, a) { var i = v(c, \"Message\"), r = i.data; r.baseType = \"MessageData\"; var o = r.baseData; return o.message = 'AI (Internal): 99 message:\"' + (\"SDK LOAD Failure: Failed to load Application Insights SDK script (See stack for details) (\" + n + \")\").replace(/\\\"/g, \"\") + '\"', o.properties = { endpoint: a }, i }(0, 0, t, l)), function (e, t) { if (JSON) { var n = T.fetch; if (n && !y.useXhr) n(t, { method: w, body: JSON.stringify(e), mode: \"cors\" }); else if (XMLHttpRequest) { var a = new XMLHttpRequest; a.open(w, t), a.setRequestHeader(\"Content-type\", \"application/json\"), a.send(JSON.stringify(e)) } } }(u, l)) } function i(e, t) { f || setTimeout(function () { !t && m.core || a() }, 500) } var e = function () { var n = l.createElement(u); n.src = h; var e = y[b]; return !e && \"\" !== e");
                // With `ld` below zero the script tag is appended to head at once; otherwise it is
                // appended beside the first script after `ld` milliseconds, 0 by default. Each
                // stub method such as `trackEvent` pushes its call onto `queue` until `g` turns
                // true, which happens when loading fails, so calls made after a failure are
                // dropped.
                WriteLiteral(" || \"undefined\" == n[b] || (n[b] = e), n.onload = i, n.onerror = a, n.onreadystatechange = function (e, t) { \"loaded\" !== n.readyState && \"complete\" !== n.readyState || i(0, t) }, n }(); y.ld < 0 ? l.getElementsByTagName(\"head\")[0].appendChild(e) : setTimeout(function () { l.getElementsByTagName(u)[0].parentNode.appendChild(e) }, y.ld || 0) } try { m.cookie = l.cookie } catch (p) { } function t(e) { for (; e.length;)!function (t) { m[t] = function () { var e = arguments; g || m.queue.push(function () { m[t].apply(m, e) }) } }(e.pop()) } var n = \"track\", r = \"TrackPage\", o = \"TrackEvent\"; t([n + \"Event\", n + \"PageView\", n + \"Exception\", n + \"Trace\", n + \"DependencyData\", n + \"Metric\", n + \"PageViewPerformance\", \"start\" + r, \"stop\" + r, \"start\" + o, \"stop\" + o, \"addTelemetryInitializer\", \"setAuthenticatedUserContext\", \"clearAuthenticatedUserContext\", \"flush\"]), m.SeverityLevel = { Verbose: 0, Information: 1, Warning: 2, Error: 3, Critical: 4 }; var s = (d.extensionConfig || {}).ApplicationInsightsAnalytics || {");
                // Unless `disableExceptionTracking` is true in cfg or in the analytics extension
                // config, `window.onerror` is wrapped so that uncaught errors are queued as
                // exceptions; the previous handler still runs first. Finally, if the queue is
                // empty, a page view is tracked. The commented-out options inside the script are
                // inactive JavaScript comments.
                WriteLiteral("}; if (!0 !== d[C] && !0 !== s[C]) { method = \"onerror\", t([\"_\" + method]); var c = T[method]; T[method] = function (e, t, n, a, i) { var r = c && c(e, t, n, a, i); return !0 !== r && m[\"_\" + method]({ message: e, url: t, lineNumber: n, columnNumber: a, error: i }), r }, d.autoExceptionInstrumented = !0 } return m }(y.cfg); (T[t] = n).queue && 0 === n.queue.length && n.trackPageView({}) }(window, document, {\r\n        src: \"https://az416426.vo.msecnd.net/scripts/b/ai.2.min.js\", // The SDK URL Source\r\n        //name: \"appInsights\", // Global SDK Instance name defaults to \"appInsights\" when not supplied\r\n        //ld: 0, // Defines the load delay (in ms) before attempting to load the sdk. -1 = block page load and add to head. (default) = 0ms load after timeout,\r\n        //useXhr: 1, // Use XHR instead of fetch to report failures (if available),\r\n        //crossOrigin: \"anonymous\", // When supplied this will add the provided value as the cross origin attribute on the script tag\r\n        cfg: { // Application Insi");
                WriteLiteral("ghts Configuration\r\n            instrumentationKey: \"");
                EndContext();
                BeginContext(5331, 90, false);
                // Razor's Write HTML-encodes this string before it lands inside the JavaScript
                // string literal. The value comes from InstrumentationKey; the ConnectionString is
                // written separately below. When that key is missing it falls back to an empty
                // string, and the connection string then supplies the key.
                Write(Configuration.GetSection("ApplicationInsights").GetValue<string>("InstrumentationKey", ""));
                EndContext();
                BeginContext(5422, 122, true);
                // The connection string is also written with `Write`, inside a quoted JavaScript
                // string. The snippet splits it on `;` and `=` and lowercases the keys, so
                // `InstrumentationKey=abc;IngestionEndpoint=x` becomes `{instrumentationkey:
                // "abc", ingestionendpoint: "x"}`. Segments that do not split into exactly two
                // parts are ignored.
                WriteLiteral("\",\r\n            connectionString: \"");
                Write(Configuration.GetSection("ApplicationInsights").GetValue<string>("ConnectionString", ""));
                // This closes the `cfg` object, the immediately invoked function call and the
                // script element, so it must stay inside the same `if` as the opening literal.
                WriteLiteral("\",\r\n            loggingLevelTelemetry: 2,\r\n            autoTrackPageVisitTime: true\r\n        }\r\n    });\r\n\r\n    </script>\r\n");
                EndContext();
            }
            // Everything from here on is outside the Application Insights condition, so every
            // render writes the localizer block whatever the configuration holds.
            BeginContext(5547, 112, true);
            // The JavaScript object is keyed by the English source text, and each value is the
            // translation looked up with that same text. Client code therefore reads, for example,
            // `CalvoviaLocalizer.Tree["Select artefact"]`.
            WriteLiteral("\r\n\r\n<script type=\"text/javascript\">\r\n    var CalvoviaLocalizer = {\r\n        Shared: {\r\n            \"Close\": \"");
            EndContext();
            BeginContext(5661, 24, false);
            // `IHtmlLocalizer` returns a `LocalizedHtmlString`, which is HTML content, so `Write`
            // emits the translation as is rather than encoding it again. When no resource is
            // found, the localizer returns the key itself, so the value becomes `Close`.
            Write(SharedLocalizer["Close"]);
            EndContext();
            BeginContext(5686, 94, true);
            WriteLiteral("\"\r\n        },\r\n        Tree: {\r\n            \"Repository browser was not successfully shown\": \"");
            EndContext();
            BeginContext(5782, 62, false);
            // Tree texts come from the resources of `TreeController`, not from `SharedResource`.
            // Adding a key here means adding both a JavaScript property and a matching resource
            // entry; otherwise the English key text is shown.
            Write(TreeLocalizer["Repository browser was not successfully shown"]);
            EndContext();
            BeginContext(5845, 36, true);
            WriteLiteral("\",\r\n            \"Select artefact\": \"");
            EndContext();
            BeginContext(5883, 32, false);
            Write(TreeLocalizer["Select artefact"]);
            EndContext();
            BeginContext(5916, 39, true);
            WriteLiteral("\",\r\n            \"Repository browser\": \"");
            EndContext();
            BeginContext(5957, 35, false);
            Write(TreeLocalizer["Repository browser"]);
            EndContext();
            BeginContext(5993, 31, true);
            // This closes the `Tree` group, the object and the script element. The markup ends
            // without a trailing line break.
            WriteLiteral("\"\r\n        }\r\n    };\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties with `RazorInjectAttribute` are set from the request's services when the page
        /// is activated, before `ExecuteAsync`. Their setters are private, so only activation
        /// assigns them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// This has the same type as `ValidatorLocalizer`, `IHtmlLocalizer&lt;SharedResource&gt;`,
        /// so both look up texts in the same resource set. `ExecuteAsync` uses this one for
        /// `Shared.Close`.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        /// <summary>
        /// The localizer is typed on `TreeController`, so its resources are found by that type's
        /// name; `ExecuteAsync` reads three keys from it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        /// <summary>
        /// Like the other controller-typed localizers here, this one resolves resources by the full
        /// name of its type argument.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        /// <summary>
        /// This C# property is a localizer for CalvoviaController. It is a separate thing from the
        /// JavaScript object of the same name written above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        /// <summary>
        /// `SignInManager` and `UserManager` are both typed on `ApplicationUser`, so they work with
        /// the same user store registration.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        /// <summary>
        /// `ExecuteAsync` reads the `ApplicationInsights` section four times per render: twice to
        /// test the keys and twice to write them. A missing key yields an empty string through the
        /// `""` default passed to `GetValue`.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// `IViewLocalizer` looks up resources by the path of the view being rendered, unlike the
        /// type-based localizers above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// `Url`, `Component`, `Json` and `Html` are the standard Razor helpers, contextualized for
        /// this page when it is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// `Html` is typed on `dynamic` to match the page's `RazorPage&lt;dynamic&gt;` base, since
        /// this page has no model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
