// Scripts that the WebComponents components call through JS interop. MultiSelect's needs jQuery
// and select2's full build, loaded before this file.
window.textBoxComponent = {
    init: function (id, maxLength) {
        document.getElementById(id).maxLength = maxLength;
    }
};

window.textAreaComponent = {
    init: function (id, maxLength, rows) {
        var textArea = document.getElementById(id);
        textArea.maxLength = maxLength;
        textArea.rows = rows;
    }
};

window.select2Component = {
    initMultiSelect: function (id, enabled, placeholder, values) {
        // When Enabled changes, Blazor swaps the select but leaves the old select2 box beside it.
        $(document.getElementById(id)).siblings('.select2-container').remove();
        $(document.getElementById(id)).select2({ placeholder: placeholder, disabled: !enabled }).val(values).trigger('change');
    },
    updateMultiSelectValues: function (id, values) {
        var select = document.getElementById(id);
        if (select) {
            $(select).val(values).trigger('change');
        }
    },
    onSelect: function (id, dotNetReference, methodName) {
        var select = $(document.getElementById(id));
        select.on('select2:select', function () {
            dotNetReference.invokeMethodAsync(methodName, select.val());
        });
    },
    onUnselect: function (id, dotNetReference, methodName) {
        var select = $(document.getElementById(id));
        select.on('select2:unselect', function () {
            dotNetReference.invokeMethodAsync(methodName, select.val());
        });
    }
};
