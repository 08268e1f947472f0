// Makes the inputs with the class "datepicker" jQuery UI datepickers.
$(function () {
    $('input.datepicker').datepicker();
});
