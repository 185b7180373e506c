using System;
using System.Web;
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace WebMarketing
{
    public partial class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool isMobileView = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));

            // The two views are always opposite, so the switch link always offers the view not
            // currently shown.
            CurrentView = isMobileView ? "Mobile" : "Desktop";
            AlternateView = isMobileView ? "Desktop" : "Mobile";

            // Attempt to get the SwitchView route
            string switchViewRouteName = WebFormsFriendlyUrlResolver.SwitchViewRouteName;
            RouteBase switchViewRoute = RouteTable.Routes[switchViewRouteName];

            // Only show if the SwitchView route exists
            if (switchViewRoute == null)
            {
                // Hides the whole control when no switch route is registered, so no link is built
                // from a route that does not exist.
                Visible = false;
                return;
            }

            // Calculate the request path for switching the view, encoding the current request path
            // as the ReturnUrl. This enables the switch view handler to send the user back to the
            // exact same URL after they switch, if one exists
            string switchUrl = GetRouteUrl(switchViewRouteName, new { view = AlternateView, __FriendlyUrls_SwitchViews = true });
            // The raw URL is encoded so that its own query string travels as a single ReturnUrl
            // value.
            switchUrl = switchUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            SwitchUrl = switchUrl;
        }
    }
}
