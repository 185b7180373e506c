/*
 * Fills the global route table once, when ASP.NET starts the application, before requests are
 * routed.
 */
using System;
using System.Web.Routing;

namespace WebMarketing
{
    public class Global : System.Web.HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
