/*
 * Checks the protected user helpers of BaseController and the script and style tags of
 * HtmlRenderHelper. A small subclass exposes the helpers and gives each controller a principal
 * built from the claims passed in. A fresh in-memory identity store holds the users. Together the
 * tests show how the user's id comes from the name-identifier claim and how names come from the
 * store. They also show that the grid assets are rendered only for a signed-in user.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;
using Xunit;

namespace Sellerix.BaseCommon.Web.Area.Tests
{
    public class ControllerAndHelperTests
    {
        /// <summary>
        /// The claims identity gets an authentication type, "test", so the user counts as
        /// authenticated. Without it the principal would be anonymous.
        /// </summary>
        private class UserController : BaseController
        {
            public UserController(UserManager<ApplicationUser> userManager, params Claim[] claims) : base(userManager)
            {
                ControllerContext = new ControllerContext { HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, "test")) } };
            }

            public Guid Id { get => UserId; set => UserId = value; }
            public Guid? IdOrNull() => GetUserId();
            public string IdStr() => GetUserIdStr();
            public string Name() => GetUserName();
            public Task<string> NameAsync() => GetUserNameAsync(CancellationToken.None);
            public Task<IDictionary<Guid, string>> Names(params Guid[] ids) => GetUserNamesAsync(ids, CancellationToken.None);
        }

        /// <summary>
        /// Each call gets its own database name so tests never see each other's users. User i is
        /// named "user" plus i, so the first id maps to user0.
        /// </summary>
        private static async Task<UserManager<ApplicationUser>> Users(params Guid[] ids)
        {
            var services = new ServiceCollection().AddLogging()
                .AddDbContext<IdentityDbContext<ApplicationUser>>(o => o.UseInMemoryDatabase(Guid.NewGuid().ToString()));
            services.AddIdentityCore<ApplicationUser>().AddEntityFrameworkStores<IdentityDbContext<ApplicationUser>>();
            var userManager = services.BuildServiceProvider().GetRequiredService<UserManager<ApplicationUser>>();
            for (var i = 0; i < ids.Length; i++)
                Assert.True((await userManager.CreateAsync(new ApplicationUser { Id = ids[i].ToString(), UserName = "user" + i })).Succeeded);
            return userManager;
        }

        private static Claim IdClaim(string id) => new(ClaimTypes.NameIdentifier, id);

        [Fact]
        public void UserIdComesFromTheNameIdentifierClaim()
        {
            // A null UserManager is enough here because the id members read only the claims.
            var none = new UserController(null!);
            Assert.Equal(Guid.Empty, none.Id);
            Assert.Null(none.IdOrNull());
            Assert.Null(none.IdStr());

            var id = Guid.NewGuid();
            var user = new UserController(null!, IdClaim(id.ToString()));
            Assert.Equal(id, user.IdOrNull());
            Assert.Equal(id, user.Id);
            Assert.Equal(id.ToString(), user.IdStr());

            // A claim that is not a Guid still comes back as text from IdStr. Both Guid readers
            // throw FormatException.
            var other = new UserController(null!, IdClaim("not-a-guid"));
            Assert.Equal("not-a-guid", other.IdStr());
            Assert.Throws<FormatException>(() => other.Id);
            Assert.Throws<FormatException>(() => other.IdOrNull());
            // Setting UserId overrides the claim: afterwards both readers return the set value,
            // although the claim is still "not-a-guid".
            other.Id = id;
            Assert.Equal(id, other.IdOrNull());
            Assert.Equal(id.ToString(), other.IdStr());
        }

        [Fact]
        public async Task UserNamesComeFromTheIdentityStore()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid(), unknown = Guid.NewGuid();
            var userManager = await Users(first, second);

            Assert.Equal("user1", new UserController(userManager, IdClaim(second.ToString())).Name());
            Assert.Equal("user0", await new UserController(userManager, IdClaim(first.ToString())).NameAsync());
            // With no id claim the name is an empty string, not null.
            Assert.Equal("", new UserController(userManager).Name());
            Assert.Equal("", await new UserController(userManager).NameAsync());

            // The unknown id is dropped rather than mapped to an empty name, and the order of ids
            // does not matter. An empty id list gives an empty dictionary.
            var names = await new UserController(userManager).Names(first, unknown, second);
            Assert.Equal(new Dictionary<Guid, string> { [first] = "user0", [second] = "user1" }, names);
            Assert.Empty(await new UserController(userManager).Names());
        }

        [Fact]
        public void GridTagsAndCommonCssAreForSignedInUsersOnly()
        {
            // The helper reads the user through the accessor on every render, so changing
            // context.User between renders changes the output.
            var context = new DefaultHttpContext();
            var helper = new HtmlRenderHelper(new HttpContextAccessor { HttpContext = context });
            string scripts = helper.RenderScripts().ToString()!, styles = helper.RenderStyles().ToString()!;
            Assert.Contains("jquery-3.4.1.min.js", scripts);
            Assert.Contains("bootstrap.min.css", styles);
            Assert.DoesNotContain("jqgrid", scripts + styles);
            Assert.DoesNotContain("Common.css", styles);

            context.User = new ClaimsPrincipal(new ClaimsIdentity(new[] { IdClaim("u") }, "test"));
            scripts = helper.RenderScripts().ToString()!;
            styles = helper.RenderStyles().ToString()!;
            Assert.Contains("jquery.jqgrid.min.js", scripts);
            // The custom types script must come after the jqGrid script, since only the text after
            // it is searched.
            Assert.Contains("jqGrid.customTypes.js", scripts[scripts.IndexOf("jquery.jqgrid.min.js")..]);
            Assert.Contains("ui.jqgrid.min.css", styles);
            // Common.css is the last tag rendered and is served from the area's _content path.
            Assert.EndsWith("/_content/Sellerix.BaseCommon.Web.Area/css/Common.css\" rel=\"stylesheet\">\n", styles);
        }
    }
}
