// Stand-in for Microsoft.AspNet.FriendlyUrls, which NuGet does not serve here: only what RouteConfig and ViewSwitcher call.
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode { Off }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class FriendlyUrlsExtensions
    {
        /// <summary>
        /// Settings are ignored here; the library redirects .aspx requests to extensionless URLs
        /// unless AutoRedirectMode is Off.
        /// </summary>
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(WebFormsFriendlyUrlResolver.SwitchViewRouteName, new Route("__FriendlyUrls_SwitchView/{view}",
                new RouteValueDictionary { { "__FriendlyUrls_SwitchViews", true } }, new SwitchViewHandler()));
            routes.Add(new FriendlyUrlRoute());
        }
    }

    // /Name serves ~/Name.aspx, or ~/Name.Mobile.aspx in mobile view where that file exists
    class FriendlyUrlRoute : RouteBase
    {
        /// <summary>
        /// Only an exact path maps to a page here, while the library also serves /Name/a/b from
        /// Name.aspx with URL segments.
        /// </summary>
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            string path = httpContext.Request.AppRelativeCurrentExecutionFilePath;
            string page = path + ".aspx";
            if (WebFormsFriendlyUrlResolver.IsMobileView(httpContext) && HostingEnvironment.VirtualPathProvider.FileExists(path + ".Mobile.aspx"))
                page = path + ".Mobile.aspx";
            return HostingEnvironment.VirtualPathProvider.FileExists(page) ? new RouteData(this, new PageRouteHandler(page)) : null;
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }
    }

    // remembers the chosen view for this browser and goes back to ReturnUrl
    class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        string view;

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new SwitchViewHandler { view = (string)requestContext.RouteData.Values["view"] };
        }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Cookies.Add(new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookie, view));
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "~/");
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public static class WebFormsFriendlyUrlResolver
    {
        public const string SwitchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
        internal const string ViewCookie = "FriendlyUrls.View";

        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie chosen = httpContext.Request.Cookies[ViewCookie];
            return chosen != null ? chosen.Value == "Mobile" : httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
