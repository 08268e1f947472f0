// Stand-in for the authorization library's user model (Sellerix.Authorization.Web.DAL): only what this area uses.
using Microsoft.AspNetCore.Identity;

namespace Sellerix.Authorization.Web.DAL.Models.Core
{
    public class ApplicationUser : IdentityUser
    {
    }
}
