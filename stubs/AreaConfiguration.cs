// Stand-in for the areas host's interfaces (Sellerix.AreasConfiguration): the host calls these on each area.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.AreasConfiguration.Web.Startup
{
    public interface IAreaConfigure
    {
        void UseStaticFiles(IApplicationBuilder app);
        void UseEndpoints(IApplicationBuilder app);
        void Execute(IApplicationBuilder app);
    }

    public interface IAreaConfigureServices
    {
        void ConfigureServices(IServiceCollection services, IConfiguration configuration, string environmentName);
    }
}
