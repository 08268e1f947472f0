/*
 * View models for a single checkbox and for a named group whose dictionary maps each checkbox
 * value to its checked state.
 */
using System.Collections.Generic;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models
{
    public class CheckBoxModel
    {
        public bool IsChecked { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
        public string? Title { get; set; }

        public CheckBoxModel(bool isChecked, string value, string name, string? title = null)
        {
            this.IsChecked = isChecked;
            this.Value = value;
            this.Name = name;
            // A null or empty title falls back to the value: (true, "red", "color") gets Title
            // "red".
            this.Title = string.IsNullOrEmpty(title) ? value : title;
        }
    }
    public class GroupCheckBoxModel
    {
        public string GroupId { get; set; }
        public string? Title { get; set; }
        public string Name { get; set; }
        public IDictionary<string, bool> CheckBoxes { get; set; }

        /// <summary>
        /// Title has no fallback here, and the checkBoxes dictionary is stored by reference as
        /// given.
        /// </summary>
        public GroupCheckBoxModel(string groupId, string? title, string name, IDictionary<string, bool> checkBoxes)
        {
            this.GroupId = groupId;
            this.Title = title;
            this.Name = name;
            this.CheckBoxes = checkBoxes;
        }
    }
}
