/*
 * Base MVC controller for the BaseCommon area. It resolves the signed-in user's id from the
 * NameIdentifier claim and looks up user names through ASP.NET Identity's UserManager. UserId and
 * GetUserId cache the parsed id in _userId, and the name helpers cache a non-empty name in
 * _userName, so one controller instance usually queries the store for its own name only once.
 * Derived controllers call these helpers from actions, and a value assigned to UserId replaces the
 * claim for every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Sellerix.Authorization.Web.DAL.Models.Core;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers
{
    [Area("BaseCommon")]
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// Cached user id; null until UserId or GetUserId parses the claim or UserId is assigned.
        /// </summary>
        private Guid? _userId;
        protected readonly UserManager<ApplicationUser> _userManager;
        private string _userName;

        protected BaseController(UserManager<ApplicationUser> userManager)
        {
            _userManager = userManager;
        }

        protected Guid UserId
        {
            get
            {
                if (_userId != null)
                    return _userId.Value;

                var idString = User?.Identity == null ? null :
                    User?.FindFirstValue(ClaimTypes.NameIdentifier);

                // A missing or empty claim gives Guid.Empty and is not cached, so the claim is
                // read again next time; a non-GUID claim makes Guid.Parse throw FormatException.
                if (string.IsNullOrEmpty(idString))
                    return Guid.Empty;
                return (_userId = Guid.Parse(idString)).Value;
            }
            set => _userId = value;
        }

        /// <summary>
        /// Same lookup and caching as UserId, but a missing claim comes back as null instead of
        /// Guid.Empty.
        /// </summary>
        protected Guid? GetUserId()
        {
            if (_userId != null)
                return _userId;

            var idString = User?.Identity == null ? null :
                User?.FindFirstValue(ClaimTypes.NameIdentifier);

            if (string.IsNullOrEmpty(idString))
                return null;
            return _userId = Guid.Parse(idString);
        }

        /// <summary>
        /// Returns the cached id if present, otherwise the raw claim text without parsing or
        /// caching it.
        /// </summary>
        protected string GetUserIdStr()
        {
            if (_userId != null)
                return _userId.Value.ToString();

            var idString = User?.Identity == null ? null :
                User?.FindFirstValue(ClaimTypes.NameIdentifier);

            if (string.IsNullOrEmpty(idString))
                return null;
            return idString;
        }

        /// <summary>
        /// Caches only a non-empty name, so an unknown user repeats the query on each call;
        /// Guid.Empty returns string.Empty without querying.
        /// </summary>
        protected string GetUserName() =>
            !string.IsNullOrEmpty(_userName) ? _userName :
            (_userName = GetUserName(UserId));
        protected async Task<string> GetUserNameAsync(CancellationToken cancellationToken) =>
            !string.IsNullOrEmpty(_userName) ? _userName :
            (_userName = await GetUserNameAsync(UserId, cancellationToken));

        /// <summary>
        /// Identity stores Id as a string, so the Guid is compared in its default hyphenated
        /// lower-case text form; no matching user returns null.
        /// </summary>
        protected string GetUserName(Guid id) => 
            id != Guid.Empty ? _userManager.Users.Where(x => x.Id == id.ToString()).Select(x => x.UserName).FirstOrDefault() : string.Empty;

        protected async Task<string> GetUserNameAsync(Guid id, CancellationToken cancellationToken) => 
            id != Guid.Empty ? await _userManager.Users.Where(x => x.Id == id.ToString()).Select(x => x.UserName).FirstOrDefaultAsync(cancellationToken): string.Empty;

        /// <summary>
        /// Ids not found in the store are absent from the result, and duplicate ids collapse. The
        /// query first builds a string-keyed dictionary and then converts each key back with new
        /// Guid, which throws if a stored Id is not a GUID.
        /// </summary>
        protected async Task<IDictionary<Guid, string>> GetUserNamesAsync(IList<Guid> ids, CancellationToken cancellationToken)
        {
            if (ids.Count == 0)
                return new Dictionary<Guid, string>();

            var strIds = ids.Select(x => x.ToString()).ToList();
            return (await _userManager.Users.Where(x => strIds.Contains(x.Id)).ToDictionaryAsync(x => x.Id, x => x.UserName, cancellationToken)).ToDictionary(x => new Guid(x.Key), x => x.Value);
        }
    }
}
