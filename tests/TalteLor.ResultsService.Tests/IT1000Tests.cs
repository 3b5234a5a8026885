/*
 * Integration tests run the IT1000 endpoint in process through the app's own Web API routes, with
 * no network. Each export test compares the CSV line in the response with the file the call writes
 * to the configured export folder. One test checks CSV escaping on the model directly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using TalteLor.ResultsService.Models;
using Xunit;

namespace TalteLor.ResultsService.Tests
{
    public class IT1000Tests
    {
        private static HttpResponseMessage Send(HttpMethod method, HttpContent content)
        {
            HttpConfiguration config = new HttpConfiguration();
            WebApiConfig.Register(config);
            // Using HttpServer as the client's handler keeps the whole request pipeline in memory.
            using (HttpClient client = new HttpClient(new HttpServer(config)))
            {
                return client.SendAsync(new HttpRequestMessage(method, "http://localhost/api/IT1000") { Content = content }).Result;
            }
        }

        // Returns the exported line after checking that one new file in the export folder holds it.
        private static string Export(HttpMethod method, HttpContent content)
        {
            // CreateDirectory lets the first run list the folder before any export has created it.
            string exportPath = ConfigurationManager.AppSettings["IT1000ExportPath"];
            Directory.CreateDirectory(exportPath);
            string[] before = Directory.GetFiles(exportPath);
            string csv = Send(method, content).Content.ReadAsAsync<string>().Result;
            // Except(before) leaves only files this call wrote, and Assert.Single fails on zero or
            // several.
            Assert.Equal(csv, File.ReadAllText(Assert.Single(Directory.GetFiles(exportPath).Except(before))));
            return csv;
        }

        [Fact]
        public void PostExportsResult()
        {
            IT1000Result result = new IT1000Result() { FirstName = "Anna", LastName = "Bergström", Email = "a@b.c", CourseName = "Net", ExamDate = new DateTime(2026, 12, 1, 10, 30, 0), Passed = true };
            // Semicolon-separated fields, date as yyyy-MM-dd HH:mm:ss, true as PASS, with a
            // trailing semicolon.
            Assert.Equal("Anna;Bergström;a@b.c;Net;2026-12-01 10:30:00;PASS;", Export(HttpMethod.Post, new ObjectContent<IT1000Result>(result, new JsonMediaTypeFormatter())));
        }

        [Fact]
        public void GetExportsTestRecord()
        {
            // The test record's time varies, so only its digit layout is matched.
            Assert.Matches("^Test;Test;Test@Test.Test;Test;\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d;FAIL;$", Export(HttpMethod.Get, null));
        }

        [Fact]
        public void PostWithoutBodyAnswers500()
        {
            HttpResponseMessage response = Send(HttpMethod.Post, null);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            // The 500 body must not expose a stack trace.
            Assert.DoesNotContain("StackTrace", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ToCsvEscapesFields()
        {
            IT1000Result result = new IT1000Result() { FirstName = "=SUM(A1;B1)", LastName = "Say \"Hi\"", Email = "", CourseName = null, Passed = false };
            // A leading "=" gets an apostrophe, and the field is quoted for its ";". Inner quotes
            // are doubled. Empty, null and the unset ExamDate become empty fields.
            Assert.Equal("\"'=SUM(A1;B1)\";\"Say \"\"Hi\"\"\";;;;FAIL;", result.ToCsv());
        }
    }
}
