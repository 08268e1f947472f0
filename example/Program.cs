// The example host: it does the areas host's part, loading the BaseCommon area through its start-up classes.
using Example;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Startup;

var builder = WebApplication.CreateBuilder(args);
// Makes the area's _content files served in every environment, not only Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddControllersWithViews();
builder.Services.AddHttpContextAccessor();
// The in-memory store starts empty on each run, which is why the seed below runs at every start.
builder.Services.AddDbContext<IdentityDbContext<ApplicationUser>>(o => o.UseInMemoryDatabase("Example"));
builder.Services.AddDefaultIdentity<ApplicationUser>().AddRoles<IdentityRole>()
    .AddEntityFrameworkStores<IdentityDbContext<ApplicationUser>>();
new BaseCommonAreaConfigureServices().ConfigureServices(builder.Services, builder.Configuration, builder.Environment.EnvironmentName);

var app = builder.Build();
var area = new BaseCommonAreaConfigure();
// Unhandled exceptions render the example controller's Error action.
app.UseExceptionHandler("/BaseCommon/Home/Error");
app.UseStaticFiles();
area.UseStaticFiles(app);
app.UseRouting();
// Authentication and authorization sit between routing and the area's endpoints so the Member
// guard sees the signed-in user.
app.UseAuthentication();
app.UseAuthorization();
area.Execute(app);
area.UseEndpoints(app);
app.MapRazorPages();
// The root path has no page of its own and goes to the area's home.
app.MapGet("/", () => Results.Redirect("/BaseCommon/Home"));

// UserManager and RoleManager are scoped services, so they need a scope. The role must exist
// before AddToRoleAsync. The seed user name doubles as the email.
using (var scope = app.Services.CreateScope())
{
    var seed = app.Configuration.GetSection("Seed");
    var member = new ApplicationUser { UserName = seed["UserName"], Email = seed["UserName"], EmailConfirmed = true };
    var users = scope.ServiceProvider.GetRequiredService<UserManager<ApplicationUser>>();
    await scope.ServiceProvider.GetRequiredService<RoleManager<IdentityRole>>().CreateAsync(new IdentityRole(MemberAuthorizeAttribute.Role));
    await users.CreateAsync(member, seed["Password"]!);
    await users.AddToRoleAsync(member, MemberAuthorizeAttribute.Role);
}

app.Run();
