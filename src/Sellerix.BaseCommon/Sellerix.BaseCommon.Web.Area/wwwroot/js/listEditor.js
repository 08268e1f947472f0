// A form's list of rows: ".list-editor" holds ".list-row" elements. ".list-add" adds a copy of the last row with
// its inputs cleared, ".list-remove" removes its row; the index in the inputs' names then follows the rows' order.
function renumberListRows(list) {
    list.find('.list-row').each(function (index) {
        $(this).find('input, select, textarea').each(function () {
            this.name = this.name.replace(/\[\d+\]/, '[' + index + ']');
            this.id = this.id.replace(/_\d+__/, '_' + index + '__');
        });
    });
}

$(document).on('click', '.list-add', function () {
    var list = $(this).closest('.list-editor'), row = list.find('.list-row').last();
    var copy = row.clone().insertAfter(row);
    copy.find('input, select, textarea').not(':checkbox, :radio').val('');
    copy.find(':checkbox, :radio').prop('checked', false);
    renumberListRows(list);
});

$(document).on('click', '.list-remove', function () {
    var list = $(this).closest('.list-editor');
    $(this).closest('.list-row').remove();
    renumberListRows(list);
});
