/*
 * Hooks the BaseCommon area into the host pipeline by serving its Content and Scripts folders as
 * static files and mapping its conventional controller route; Execute adds nothing.
 */
using Microsoft.AspNetCore.Builder;
using Sellerix.AreasConfiguration.Web.Startup;
using System.IO;
using Microsoft.Extensions.FileProviders;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Startup
{
    public class BaseCommonAreaConfigure : IAreaConfigure
    {

        public void UseStaticFiles(IApplicationBuilder app)
        {
            // Folder paths resolve against the process working directory, so the files are found
            // only when the app runs from the directory that contains Areas.
            app.UseStaticFiles(new StaticFileOptions
            {
                RequestPath = "/Areas/BaseCommon/Content",
                FileProvider = new PhysicalFileProvider(Path.Combine(Directory.GetCurrentDirectory(), "Areas", "BaseCommon", "Content")),
            });

            app.UseStaticFiles(new StaticFileOptions
            {
                RequestPath = "/Areas/BaseCommon/Scripts",
                FileProvider = new PhysicalFileProvider(Path.Combine(Directory.GetCurrentDirectory(), "Areas", "BaseCommon", "Scripts")),
            });
        }

        public void UseEndpoints(IApplicationBuilder app)
        {
            // Needs UseRouting earlier in the pipeline. For example, /BaseCommon/Items/Edit/5 maps
            // to controller Items, action Edit, id 5, and /BaseCommon/Items defaults to action
            // Index.
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapAreaControllerRoute(
                 name: "BaseCommon_default",
                 areaName: "BaseCommon",
                 pattern: "BaseCommon/{controller}/{action=Index}/{id?}");
            });
        }

        public void Execute(IApplicationBuilder app)
        {

        }
    }
}
