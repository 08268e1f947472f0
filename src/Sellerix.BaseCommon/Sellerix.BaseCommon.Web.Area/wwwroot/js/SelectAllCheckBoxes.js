// A group's select-all box (data-group: the group's id) checks or clears every checkbox of that group.
$(document).on('change', 'input.select-all', function () {
    $(document.getElementById($(this).data('group'))).find(':checkbox').not(this).prop('checked', this.checked);
});
