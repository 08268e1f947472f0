// Stand-in for the HTML helper library (Sellerix.HtmlExtensions): the action links of a grid row.
using System.Text;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;

namespace Sellerix.HtmlExtensions
{
    public static class HtmlExtensions
    {
        /// <summary>
        /// One link for each href that is not null; the delete-confirm link asks deleteMessage first.
        /// </summary>
        public static StringBuilder ActionsSb(string? edit, string? details, string? delete, string? deleteConfirm, string? deleteMessage, string? duplicate)
        {
            var result = new StringBuilder();
            Link(result, edit, "Edit", "primary");
            Link(result, details, "Details", "info");
            Link(result, delete, "Delete", "danger");
            Link(result, deleteConfirm, "Delete", "danger",
                $@" onclick=""return confirm('{HtmlEncoder.Default.Encode(JavaScriptEncoder.Default.Encode(deleteMessage ?? ""))}')""");
            Link(result, duplicate, "Duplicate", "secondary");
            return result;
        }

        public static HtmlString ActionGroupVertical(string links) =>
            new HtmlString($@"<div class=""btn-group-vertical btn-group-sm"" role=""group"">{links}</div>");

        public static HtmlString ActionGroupHorizontal(string links) =>
            new HtmlString($@"<div class=""btn-group btn-group-sm"" role=""group"">{links}</div>");

        public static HtmlString ActionDetails(this string? href, string text) =>
            new HtmlString(Link(new StringBuilder(), href, text, "info").ToString());

        public static HtmlString Actions(this string? edit, string? details, string? delete, string? deleteConfirm, string? deleteMessage, string? duplicate) =>
            new HtmlString(ActionsSb(edit, details, delete, deleteConfirm, deleteMessage, duplicate).ToString());

        private static StringBuilder Link(StringBuilder result, string? href, string text, string style, string attributes = "") =>
            href == null ? result :
            result.Append($@"<a class=""btn btn-{style}"" href=""{HtmlEncoder.Default.Encode(href)}""{attributes}>{HtmlEncoder.Default.Encode(text)}</a>");
    }
}
