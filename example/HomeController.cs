/*
 * Serves the example's pages: the index lists every user in the identity store as rows with action
 * links, a post of checked colors renders the same index with the choice added, and a role-guarded
 * page shows one user's name. The controller reads users through the UserManager it hands to its
 * base class and through that class's user helpers. Each row gets its links from the hrefs it
 * overrides.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;

namespace Example
{
    public class HomeController : BaseController
    {
        public HomeController(UserManager<ApplicationUser> userManager) : base(userManager)
        {
        }

        public async Task<IActionResult> Index(CancellationToken cancellationToken)
        {
            ViewBag.UserId = UserId;
            ViewBag.UserName = await GetUserNameAsync(cancellationToken);
            // The ids are read from the store as strings first and parsed with Guid.Parse in
            // memory, so any stored Id that is not a Guid makes this action throw FormatException.
            var ids = (await _userManager.Users.Select(x => x.Id).ToListAsync(cancellationToken)).Select(Guid.Parse).ToList();
            // Per the tests, ids with no stored user are left out of the result, so the list holds
            // only users that exist.
            var names = await GetUserNamesAsync(ids, cancellationToken);
            return View(names.Select(x => new UserRow(x.Key, x.Value)).ToList());
        }

        [HttpPost]
        public Task<IActionResult> Index(string[] colors, CancellationToken cancellationToken)
        {
            // Two checked boxes, Green and Blue, give "Green, Blue".
            ViewBag.Checked = string.Join(", ", colors);
            // The post reuses the get action, so the page is rebuilt with the same user list and
            // the checked colors in the ViewBag.
            return Index(cancellationToken);
        }

        public IActionResult Error() => View(new ErrorViewModel { RequestId = HttpContext.TraceIdentifier });

        /// <summary>
        /// The cast to object makes View take the name as the model, not as a view name.
        /// </summary>
        [MemberAuthorize]
        public IActionResult Member(Guid id) => View((object)GetUserName(id));
    }

    /// <summary>
    /// Per the roles tests, Roles joins default roles before custom ones, so this guard allows
    /// "Admin,Member". Role is also the name Program seeds.
    /// </summary>
    public class MemberAuthorizeAttribute : CustomAuthorizeAttribute
    {
        public const string Role = "Member";
        protected override IEnumerable<string> DefaultRoles => new[] { "Admin" };
        protected override IEnumerable<string> CustomRoles => new[] { Role };
    }

    public class UserRow : BaseManageModel
    {
        public UserRow(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
        /// <summary>
        /// Each null href below adds no link to the row. Details passes Id to the Member action.
        /// </summary>
        protected override string? EditHref => "/Identity/Account/Manage";
        protected override string? DetailsHref => $"/BaseCommon/Home/Member/{Id}";
        protected override string? DeleteHref => null;
        protected override string? DeleteConfirmHref => null;
        protected override string? DeleteMessage => null;
        protected override string? DuplicateHref => null;
    }
}
