// Stand-in for the jqGrid library (Sellerix.JqGrid): the column attribute and the tags of the grid's files.
// The custom-types script is the grid library's own file, which this stand-in does not ship.
using System;
using System.Text;

namespace Sellerix.JqGrid
{
    [AttributeUsage(AttributeTargets.Property)]
    public class GridDataAttribute : Attribute
    {
        public bool CanSort { get; set; } = true;
        public bool CanSearch { get; set; } = true;
    }
}

namespace Sellerix.JqGrid.Extensions
{
    public static class StringBuilderExtensions
    {
        private const string Cdn = "https://cdnjs.cloudflare.com/ajax/libs/free-jqgrid/4.15.5/";

        public static StringBuilder SetJqGridScripts(this StringBuilder result) =>
            result.Append($@"<script src=""{Cdn}jquery.jqgrid.min.js"" crossorigin=""anonymous""></script>");

        public static StringBuilder SetCustomTypeScripts(this StringBuilder result) =>
            result.Append(@"<script src=""/_content/Sellerix.JqGrid/js/jqGrid.customTypes.js""></script>");

        public static StringBuilder SetJqGridStyles(this StringBuilder result) =>
            result.Append($@"<link rel=""stylesheet"" href=""{Cdn}css/ui.jqgrid.min.css"" crossorigin=""anonymous"">");
    }
}
