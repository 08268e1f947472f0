/*
 * Starts the example host in memory and checks, as an anonymous visitor, what the BaseCommon area
 * serves. That covers the home page and its tags, the area's static files, the login redirect of
 * the member page, a form post with its antiforgery token and the error page. The working folder
 * and content root must point at the example folder before the factory builds the host.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Sellerix.BaseCommon.Web.Area.Tests
{
    public class ExampleHostTests
    {
        [Fact]
        public async Task ExampleServesTheAreaToAnAnonymousVisitor()
        {
            // The README starts the example from its folder, where the area finds its Content and Scripts.
            var folder = AppContext.BaseDirectory;
            // Walks up from the test's build output until a folder holds example/Example.csproj.
            while (!File.Exists(Path.Combine(folder, "example", "Example.csproj")))
                folder = Path.GetDirectoryName(folder)!;
            folder = Path.Combine(folder, "example");
            Directory.SetCurrentDirectory(folder);
            // WebApplicationFactory reads this variable, named after the Example assembly, as the
            // content root.
            Environment.SetEnvironmentVariable("ASPNETCORE_TEST_CONTENTROOT_EXAMPLE", folder);
            // Auto-redirect is off so the 302 of the guarded page can be checked. The client keeps
            // cookies, so the antiforgery cookie from the first get is sent with the post.
            var client = new WebApplicationFactory<Program>().CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

            var page = await client.GetStringAsync("/BaseCommon/Home");
            Assert.Contains("<title>Home - BaseCommon Example</title>", page);
            Assert.Contains("jquery-3.4.1.min.js", page);
            Assert.Contains("bootstrap.min.css", page);
            Assert.DoesNotContain("jqgrid", page);
            Assert.Contains("<input type=\"submit\" value=\"Update\"", page);
            // The form has exactly three color checkboxes.
            Assert.Equal(3, Regex.Matches(page, "<input type=\"checkbox\" name=\"colors\"").Count);
            foreach (var file in new[] { "js/listEditor.js", "js/SelectAllCheckBoxes.js", "js/DataPicker.js", "css/Common.css" })
                Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/_content/Sellerix.BaseCommon.Web.Area/" + file)).StatusCode);
            // The area's Content folder is served under /Areas/BaseCommon/Content.
            Assert.Contains("/Areas/BaseCommon/Content", await client.GetStringAsync("/Areas/BaseCommon/Content/placeholder.txt"));

            var guarded = await client.GetAsync("/BaseCommon/Home/Member");
            Assert.Equal(HttpStatusCode.Redirect, guarded.StatusCode);
            Assert.StartsWith("/Identity/Account/Login", guarded.Headers.Location!.PathAndQuery);

            // The post is only accepted with the token from the form, so the token is read out of
            // the page's hidden field.
            var token = Regex.Match(page, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
            var posted = await client.PostAsync("/BaseCommon/Home", new FormUrlEncodedContent(new[] {
                KeyValuePair.Create("colors", "Green"), KeyValuePair.Create("colors", "Blue"), KeyValuePair.Create("__RequestVerificationToken", token) }));
            // Two values of colors come back joined with a comma and a space.
            Assert.Contains("Checked: Green, Blue", await posted.Content.ReadAsStringAsync());
            Assert.Matches("Request id: <code>.+</code>", await client.GetStringAsync("/BaseCommon/Home/Error"));
        }
    }
}
