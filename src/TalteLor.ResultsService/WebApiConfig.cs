/*
 * Registers Web API routing, with attribute routes mapped before the convention route.
 */
using System.Web.Http;

namespace TalteLor.ResultsService
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API-Konfiguration und -Dienste
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.LocalOnly;
            // Web API-Routen
            config.MapHttpAttributeRoutes();

            // The template has no {action}, so actions are picked by HTTP verb: POST api/IT1000
            // reaches Export and GET api/IT1000 reaches Test.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
