/*
 * Sets up Web API routes and a Serilog logger from appSettings at start-up, and logs any unhandled
 * exception the ASP.NET pipeline reports.
 */
using System;
using System.Web;
using System.Web.Http;
using Serilog;

namespace TalteLor.ResultsService
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);

            // Anything logged before this line goes to Serilog's default silent logger.
            Log.Logger = new LoggerConfiguration().ReadFrom.AppSettings().CreateLogger();
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            Exception exception = Server.GetLastError();
            Log.Error(exception, "An error ocurred: {0}", exception.Message);
        }
    }
}
