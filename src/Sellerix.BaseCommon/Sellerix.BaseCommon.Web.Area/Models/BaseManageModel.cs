/*
 * Base row models for management grids that turn per-row links into an HTML action group.
 * Subclasses supply the edit, details, delete, delete-confirm and duplicate hrefs plus a delete
 * message. Actions passes these to HtmlExtensions, appends any AditionalLinks and wraps the result
 * vertically or horizontally. Only Act, the string form of Actions, reaches JSON grid data.
 */
using Microsoft.AspNetCore.Html;
using Sellerix.HtmlExtensions;
using Sellerix.JqGrid;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models
{
    /// <summary>
    /// Passes null for all six standard link values, which leaves AditionalLinks as the way for
    /// subclasses to add row actions.
    /// </summary>
    public abstract class PaginatedManageModel : BaseManageModel
    {
        protected int? Page { get; set; }
        protected override string? EditHref => null;
        protected override string? DetailsHref => null;
        protected override string? DeleteHref => null;
        protected override string? DeleteConfirmHref => null;
        protected override string? DeleteMessage => null;
        protected override string? DuplicateHref => null;
    }

    public abstract class BaseManageModel
    {
        protected abstract string? EditHref { get; }
        protected abstract string? DetailsHref { get; }
        protected abstract string? DeleteHref { get; }
        protected abstract string? DeleteConfirmHref { get; }
        protected abstract string? DeleteMessage { get; }
        protected abstract string? DuplicateHref { get; }

        /// <summary>
        /// Serialized grid column for the row actions; it cannot be sorted or searched, and it is
        /// rebuilt from Actions on each read.
        /// </summary>
        [Display(Name = "Actions")]
        [GridData(CanSort = false, CanSearch = false)]
        public string Act => Actions.ToString();

        [JsonIgnore]
        protected virtual bool IsActionsVertical => true;

        [JsonIgnore]
        public HtmlString Actions
        {
            get => IsActionsVertical ? HtmlExtensions.HtmlExtensions.ActionGroupVertical(HtmlExtensions.HtmlExtensions.ActionsSb(EditHref, DetailsHref, DeleteHref, DeleteConfirmHref, DeleteMessage, DuplicateHref).Append(AditionalActions).ToString()) :
                HtmlExtensions.HtmlExtensions.ActionGroupHorizontal(HtmlExtensions.HtmlExtensions.ActionsSb(EditHref, DetailsHref, DeleteHref, DeleteConfirmHref, DeleteMessage, DuplicateHref).Append(AditionalActions).ToString());
        }

        /// <summary>
        /// Concatenates the additional links with no separator and appends them after the standard
        /// ones.
        /// </summary>
        [JsonIgnore]
        private string AditionalActions => string.Join("", AditionalLinks);

        [JsonIgnore]
        protected virtual IEnumerable<HtmlString> AditionalLinks => new List<HtmlString>();

        [JsonIgnore]
        public HtmlString Details => DetailsHref.ActionDetails("Details");

        /// <summary>
        /// Builds only the standard links, without the additional links or the group wrapper.
        /// </summary>
        public HtmlString ActionList() => EditHref.Actions(DetailsHref, DeleteHref, DeleteConfirmHref, DeleteMessage, DuplicateHref);
    }
}
