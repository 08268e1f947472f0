/*
 * Contract for rendering the area's script and stylesheet tags into Razor views.
 */
using Microsoft.AspNetCore.Html;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon
{
    public interface IHtmlRenderHelper
    {
        IHtmlContent RenderScripts();
        IHtmlContent RenderCheckBoxScripts();
        IHtmlContent RenderStyles();
    }
}
