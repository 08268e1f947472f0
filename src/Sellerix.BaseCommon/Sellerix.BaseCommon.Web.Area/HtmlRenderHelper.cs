/*
 * Produces the raw HTML tags that layouts emit to load the area's scripts and stylesheets. Each
 * call to RenderScripts or RenderStyles emits a fixed block of third-party tags, then adds
 * grid-related assets only when the current request's user is authenticated. It reads that user
 * through IHttpContextAccessor. RenderCheckBoxScripts emits the library's own list-editor,
 * checkbox and date-picker scripts. Every result is an HtmlString, so Razor writes it without
 * encoding.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Html;
using Sellerix.JqGrid.Extensions;
using System.Text;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon
{
    public class HtmlRenderHelper : IHtmlRenderHelper
    {
        /// <summary>
        /// The class is registered as a singleton, so the current user is fetched through this
        /// accessor on every call rather than stored.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;

        public HtmlRenderHelper(IHttpContextAccessor httpContextAccessor)
        {
            this._httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Must run during a request, because HttpContext is dereferenced directly.
        /// </summary>
        public IHtmlContent RenderScripts()
        {
            // Tag order matters: jQuery comes first because the validation, unobtrusive-ajax, UI,
            // color and Bootstrap scripts after it attach to it. Each CDN tag's integrity hash
            // makes the browser refuse a file whose content differs.
            StringBuilder result = new StringBuilder(@"<script src=""https://code.jquery.com/jquery-3.4.1.min.js""
                integrity=""sha384-vk5WoKIaW/vJyUAd9n/wmopsmNhiy+L2Z+SBxGYnUkunIxVxAv/UtMOhba/xskxh""
                crossorigin=""anonymous""></script>
                <script src = ""https://cdnjs.cloudflare.com/ajax/libs/jquery-validate/1.19.5/jquery.validate.js""
                integrity = ""sha512-IFD8s8Ds5M/7XsAQXNXtHVdiA8EnBR6bZhy0R+Y7fruej9fNPkrZ6+0/dP8yfRU1u2x9De4WYGCNvoaIhmhnpg==""
                crossorigin = ""anonymous""
                referrerpolicy = ""no-referrer""></script>
                <script src = ""https://cdnjs.cloudflare.com/ajax/libs/jquery-ajax-unobtrusive/3.2.6/jquery.unobtrusive-ajax.min.js""
                integrity = ""sha512-DedNBWPF0hLGUPNbCYfj8qjlEnNE92Fqn7xd3Sscfu7ipy7Zu33unHdugqRD3c4Vj7/yLv+slqZhMls/4Oc7Zg==""
                crossorigin = ""anonymous""
                referrerpolicy = ""no-referrer"" ></script>
                <script src=""https://code.jquery.com/ui/1.9.0/jquery-ui.min.js""
                integrity=""sha384-FDrX1jtDy5JpCqaG5CpUaKWA0Pve9AFym0L3ypoz71eO0neiIRkiKd8SjWXaYacd""
                crossorigin=""anonymous""></script>
                <script src=""/js/jquery.jqGrid.customTypes.js""></script>
                <script src=""https://code.jquery.com/color/jquery.color-2.2.0.min.js""
                integrity=""sha256-aSe2ZC5QeunlL/w/7PsVKmV+fa0eDbmybn/ptsKHR6I=""
                crossorigin=""anonymous""></script>
                <script src=""https://maxcdn.bootstrapcdn.com/bootstrap/4.4.1/js/bootstrap.min.js""
                integrity = ""sha384-wfSDF2E50Y2D1uUdj0O3uMBJnjuUD4Ih7YwaYd1iqfktj0Uod8GCExl3Og8ifwB6""
                crossorigin = ""anonymous"" ></script >");

            // Grid scripts are added only for signed-in users and are placed after the base block,
            // so jQuery and jQuery UI are already loaded when they run.
            if (_httpContextAccessor.HttpContext.User.Identity != null && _httpContextAccessor.HttpContext.User.Identity.IsAuthenticated)
            {
                // Both extensions append to the same builder, so the order of these calls is the
                // order of the tags in the page.
                result.SetJqGridScripts();
                result.SetCustomTypeScripts();

            }


            return new HtmlString(result.ToString());
        }

        /// <summary>
        /// Paths under /_content/Sellerix.BaseCommon.Web.Area/ point at this library's static web
        /// assets as served by the host app.
        /// </summary>
        public IHtmlContent RenderCheckBoxScripts()
        {
            return new HtmlString(@"<script src=""/_content/Sellerix.BaseCommon.Web.Area/js/listEditor.js""></script>
                <script src=""/_content/Sellerix.BaseCommon.Web.Area/js/SelectAllCheckBoxes.js""></script>
                <script src=""/_content/Sellerix.BaseCommon.Web.Area/js/DataPicker.js""></script>");
        }

        public IHtmlContent RenderStyles()
        {
            // Bootstrap's base, grid and reboot sheets and the jQuery UI theme load for every
            // visitor.
            StringBuilder result = new StringBuilder(@"<link rel=""stylesheet""          
                href=""https://maxcdn.bootstrapcdn.com/bootstrap/4.4.1/css/bootstrap.min.css""   
                integrity=""sha384-Vkoo8x4CGsO3+Hhxv8T/Q5PaXtkKtu6ug5TOeNV6gBiFeWPGFN9MuhOf23Q9Ifjh""  
                crossorigin=""anonymous"">
                <link rel=""stylesheet""
                href=""https://maxcdn.bootstrapcdn.com/bootstrap/4.4.1/css/bootstrap-grid.min.css""
                integrity=""sha384-bqheWDOkagPmcxpcAPwUBjDkiuihofAK9xE7Tw5laJxMwK3elZTG8Pm/XnBPgHfv"" 
                crossorigin=""anonymous"">
                <link rel=""stylesheet""
                href=""https://maxcdn.bootstrapcdn.com/bootstrap/4.4.1/css/bootstrap-reboot.min.css""
                integrity=""sha384-HwdJxSjfaBiMokRVT2nrQiFp68uIFQw8rxktlxhCCiKOzcrdHBH8esaDsR1nxiWf""
                crossorigin=""anonymous"">
                <link rel=""stylesheet""
                href=""https://code.jquery.com/ui/1.9.0/themes/base/jquery-ui.css""
                integrity=""sha384-s1MeyjFP27MeaWlCKfAYV9xj1RXwAlONsv9eOqNiJ7tx8nI0fGal17kbA82i7Afw""
                crossorigin=""anonymous"">");


            // Signed-in users also get the grid styles and then Common.css; because it comes last,
            // Common.css overrides earlier rules of equal specificity.
            if (_httpContextAccessor.HttpContext.User.Identity != null && _httpContextAccessor.HttpContext.User.Identity.IsAuthenticated)
            {
                result.SetJqGridStyles();
                result.Append(@"<link href=""/_content/Sellerix.BaseCommon.Web.Area/css/Common.css"" rel=""stylesheet"">
");
            }


            return new HtmlString(result.ToString());
        }
    }
}
