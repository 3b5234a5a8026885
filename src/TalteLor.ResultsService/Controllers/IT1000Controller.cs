/*
 * Accepts a posted exam result, turns it into one semicolon-separated line, writes that line as
 * UTF-8 to a new file under the folder named by the IT1000ExportPath app setting, and returns the
 * same text. Test builds a fixed sample result and passes it through Export, so a GET runs the
 * whole write path.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web.Http;
using TalteLor.ResultsService.Models;
using Serilog;

namespace TalteLor.ResultsService.Controllers
{
    public class IT1000Controller : ApiController
    {
        [HttpPost]
        public string Export(IT1000Result result)
        {
            Log.Information("Entering Export Method");

            try
            {
                string csv = result.ToCsv();
                Log.Debug("CSV: {0}", csv);

                byte[] csvBytes = Encoding.UTF8.GetBytes(csv);

                // A fresh GUID per call gives each export its own file name, so File.Create does
                // not overwrite an earlier result.
                Guid guid = Guid.NewGuid();
                Log.Debug("Creating File, {0}/{1}.csv", ConfigurationManager.AppSettings["IT1000ExportPath"], guid);
                using (FileStream fileStream = File.Create(string.Format("{0}/{1}.csv", ConfigurationManager.AppSettings["IT1000ExportPath"], guid)))
                {
                    fileStream.Write(csvBytes, 0, csvBytes.Length);
                }

                return csv;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "An error occurred: {0}", ex.Message);
                // Rethrowing after logging keeps the failure visible to the caller, and the
                // finally block still logs the exit.
                throw;
            }
            finally
            {
                Log.Information("Exiting Export Method");
            }
        }

        [HttpGet]
        public string Test()
        {
            IT1000Result result = new IT1000Result()
            {
                CourseName = "Test",
                Email = "Test@Test.Test",
                Passed = false,
                ExamDate = DateTime.Now,
                FirstName = "Test",
                LastName = "Test"
            };
            return Export(result);
        }
    }
}
