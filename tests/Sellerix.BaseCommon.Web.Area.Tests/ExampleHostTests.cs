using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Sellerix.BaseCommon.Web.Area.Tests
{
    public class ExampleHostTests
    {
        private static HttpClient StartExample()
        {
            // The README starts the example from its folder, where the area finds its Content and Scripts.
            var folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "example", "Example.csproj")))
                folder = Path.GetDirectoryName(folder)!;
            folder = Path.Combine(folder, "example");
            Directory.SetCurrentDirectory(folder);
            Environment.SetEnvironmentVariable("ASPNETCORE_TEST_CONTENTROOT_EXAMPLE", folder);
            return new WebApplicationFactory<Program>().CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        [Fact]
        public async Task AnonymousVisitorGetsTheBasePageAndIsSentToSignIn()
        {
            var client = StartExample();
            var page = await client.GetStringAsync("/BaseCommon/Home");
            Assert.Contains("<title>Home - BaseCommon Example</title>", page);
            Assert.Contains("jquery-3.4.1.min.js", page);
            Assert.Contains("bootstrap.min.css", page);
            Assert.DoesNotContain("jqgrid", page);
            Assert.Contains("<input type=\"submit\" value=\"Update\"", page);
            Assert.Contains("/Areas/BaseCommon/Content", await client.GetStringAsync("/Areas/BaseCommon/Content/placeholder.txt"));

            var guarded = await client.GetAsync("/BaseCommon/Home/Member");
            Assert.Equal(HttpStatusCode.Redirect, guarded.StatusCode);
            Assert.StartsWith("/Identity/Account/Login", guarded.Headers.Location!.PathAndQuery);
        }
    }
}
