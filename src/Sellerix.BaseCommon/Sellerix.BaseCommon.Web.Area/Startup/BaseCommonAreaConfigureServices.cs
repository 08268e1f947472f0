/*
 * Registers the area's services by binding the CustomBaseConfigs section to options and adding the
 * HTML render helper.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.AreasConfiguration.Web.Startup;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Startup
{
    public class BaseCommonAreaConfigureServices : IAreaConfigureServices
    {
        public void ConfigureServices(IServiceCollection services, IConfiguration configuration, string environmentName)
        {
             services.Configure<CustomBaseConfigs>(configuration.GetSection(CustomBaseConfigs.SectionKey));
             // A single helper instance serves all requests and reads per-request user state
             // through IHttpContextAccessor.
             services.AddSingleton<IHtmlRenderHelper, HtmlRenderHelper>();
        }
    }
}
