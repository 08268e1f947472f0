/*
 * Checks the area's models through small subclasses. The authorize attribute builds its roles from
 * default and custom lists, and the manage model renders action links from the hrefs a row
 * overrides. The tests also cover the paginated model with nothing set, JSON output of a row, the
 * checkbox title and the error model. Row exposes fields so one test can change the hrefs, layout
 * and extra links between renders.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Html;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;
using Xunit;

namespace Sellerix.BaseCommon.Web.Area.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Admin appears in both lists to show that duplicates are kept.
        /// </summary>
        private class AdminAuthorize : CustomAuthorizeAttribute
        {
            protected override IEnumerable<string> DefaultRoles => new[] { "Admin", "Manager" };
            protected override IEnumerable<string> CustomRoles => new[] { "Seller", "Admin" };
        }

        /// <summary>
        /// The overrides read the fields on every call, so a change after the first render shows in
        /// the next one.
        /// </summary>
        private class Row : BaseManageModel
        {
            public string? Edit, Confirm, Message;
            public bool Vertical = true;
            public List<HtmlString> Extra = new();
            protected override string? EditHref => Edit;
            protected override string? DetailsHref => "/rows/1";
            protected override string? DeleteHref => null;
            protected override string? DeleteConfirmHref => Confirm;
            protected override string? DeleteMessage => Message;
            protected override string? DuplicateHref => null;
            protected override bool IsActionsVertical => Vertical;
            protected override IEnumerable<HtmlString> AditionalLinks => Extra;
        }

        /// <summary>
        /// Overrides nothing, so every href is left unset.
        /// </summary>
        private class PagedRow : PaginatedManageModel { }

        [Fact]
        public void AuthorizeJoinsDefaultThenCustomRolesKeepingDuplicates()
        {
            var attribute = new AdminAuthorize();
            // Roles is a comma-joined string with default roles first. GetRolesList gives the same
            // order.
            Assert.Equal("Admin,Manager,Seller,Admin", attribute.Roles);
            Assert.Equal(new[] { "Admin", "Manager", "Seller", "Admin" }, attribute.GetRolesList());
        }

        [Fact]
        public void RowLinksFollowTheHrefsThatAreSet()
        {
            var row = new Row { Edit = "/rows/1/edit", Confirm = "/rows/1/delete", Message = "Delete 'row'?" };
            var actions = row.Actions.ToString();
            Assert.StartsWith("<div class=\"btn-group-vertical", actions);
            Assert.Contains("href=\"/rows/1/edit\"", actions);
            Assert.Contains("href=\"/rows/1\"", actions);
            Assert.Contains("/rows/1/delete\" onclick=\"return confirm('Delete", actions);
            Assert.DoesNotContain("Duplicate", actions);
            // Three links: edit, details and the confirming delete. The null delete and duplicate
            // hrefs add none.
            Assert.Equal(3, actions.Split("<a ").Length - 1);
            // Act holds the same markup as Actions, as a plain string.
            Assert.Equal(actions, row.Act);
            Assert.Equal("<a class=\"btn btn-info\" href=\"/rows/1\">Details</a>", row.Details.ToString());

            row.Vertical = false;
            row.Extra.Add(new HtmlString("<a href=\"/more\">More</a>"));
            Assert.StartsWith("<div class=\"btn-group btn-group-sm", row.Actions.ToString());
            // Extra links go after the built-in ones, inside the group div.
            Assert.EndsWith("<a href=\"/more\">More</a></div>", row.Actions.ToString());
            // ActionList gives only the built-in links, without the extra ones and without the
            // group div.
            Assert.DoesNotContain("/more", row.ActionList().ToString());
            Assert.DoesNotContain("<div", row.ActionList().ToString());
        }

        [Fact]
        public void PaginatedRowHasNoLinks()
        {
            var row = new PagedRow();
            // With no hrefs the group div is still rendered, empty. Details and ActionList give
            // empty strings.
            Assert.Equal("<div class=\"btn-group-vertical btn-group-sm\" role=\"group\"></div>", row.Act);
            Assert.Equal("", row.Details.ToString());
            Assert.Equal("", row.ActionList().ToString());
        }

        [Fact]
        public void SerializedRowHasActOnly()
        {
            // Serializing as object uses the runtime type, so the row's own properties are
            // written: Act appears, but Actions and Details do not.
            var json = JsonDocument.Parse(JsonSerializer.Serialize<object>(new Row { Edit = "/e" })).RootElement;
            Assert.Contains("/e", json.GetProperty("Act").GetString());
            Assert.False(json.TryGetProperty("Actions", out _));
            Assert.False(json.TryGetProperty("Details", out _));
        }

        [Fact]
        public void CheckBoxTitleFallsBackToValueAndErrorShowsOnlyARequestId()
        {
            // An empty title falls back to the value.
            Assert.Equal("v", new CheckBoxModel(true, "v", "n", "").Title);
            Assert.Equal("t", new CheckBoxModel(true, "v", "n", "t").Title);
            // An empty request id is not shown.
            Assert.False(new ErrorViewModel { RequestId = "" }.ShowRequestId);
            Assert.True(new ErrorViewModel { RequestId = "r1" }.ShowRequestId);
        }
    }
}
