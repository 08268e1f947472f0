/*
 * Authorization attribute base whose Roles string is built from two role lists that subclasses
 * supply.
 */
using Microsoft.AspNetCore.Authorization;
using System.Collections.Generic;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon
{
    public abstract class CustomAuthorizeAttribute : AuthorizeAttribute
    {
        protected abstract IEnumerable<string> DefaultRoles { get; }
        protected abstract IEnumerable<string> CustomRoles { get; }

        /// <summary>
        /// This calls the subclass getters before the subclass constructor body runs, so those
        /// getters cannot rely on state set there.
        /// </summary>
        protected CustomAuthorizeAttribute()
        {
            Roles = GetRoles();
        }

        private string GetRoles()
        {
            return string.Join(",", GetRolesList());
        }

        /// <summary>
        /// Default roles come first and duplicates are kept: {Admin} plus {Editor} gives
        /// "Admin,Editor", which admits a user in either role.
        /// </summary>
        public IEnumerable<string> GetRolesList()
        {
            var result = new List<string>();
            result.AddRange(DefaultRoles);
            result.AddRange(CustomRoles);
            return result;
        }
    }
}
