/*
 * The portal's own script objects that the pages and the detail tabs call (the layout loads this
 * file after jQuery, jQuery UI, jsTree, DataTables, Notify.js and History.js): the loading mark,
 * the Ajax helper, notifications, user preferences, dialogs, the repository page's detail pane
 * and tree switch, its shared variables, the repository browser of the model forms and the
 * helpers of the permission tabs.
 */

// Shown while a part of the page waits for the server.
var Loading = {
    Start: function (element, options) {
        $(element).addClass("loading").attr("aria-busy", "true");
    },
    Stop: function (element) {
        $(element).removeClass("loading").removeAttr("aria-busy");
    }
};

// Calls the action named by the clicked element's data-controller and data-action with the
// given data; the answer goes to callBack.before and then, once the loading mark is gone, to
// callBack.after.
var Ajax = {
    Loading: function (information, data, callBack) {
        var source = $(information._this);
        Loading.Start(information.loading, { line: information.line });
        return $.ajax({
            url: "/" + source.attr("data-controller") + "/" + source.attr("data-action"),
            data: data
        }).done(function (answer) {
            callBack.before(answer);
            Loading.Stop(information.loading);
            callBack.after(answer);
        }).fail(function () {
            Loading.Stop(information.loading);
            Notify.error(lbl_systemError);
        });
    }
};

// Notifications at the top of the page (Notify.js).
var Notify = {
    show: function (message, className, autoHide) {
        if (message) {
            $.notify(message, { position: "top center", className: className, autoHide: autoHide });
        }
    },
    success: function (message) { Notify.show(message, "success", true); },
    warning: function (message) { Notify.show(message, "warn", true); },
    error: function (message) { Notify.show(message, "error", true); },
    sticky: function (message, type) { Notify.show(message, type === "warning" ? "warn" : type, false); },
    hideAll: function () { $(".notifyjs-wrapper").trigger("notify-hide"); }
};

// The user's preferences: those the user preferences form holds (RepositorySetup/UserPreferences_Get)
// are read from and saved through it (UserPreferences_Set); the page's own settings are kept in
// the browser.
var Preference = {
    form: function () {
        var form = null;
        $.ajax({ url: "/RepositorySetup/UserPreferences_Get", async: false }).done(function (page) {
            form = $("<div>").html(page).find("form");
        });
        return form;
    },
    Get: function (name) {
        var form = Preference.form();
        var field = form ? form.find("input[type=checkbox][name='" + name + "']") : $();
        return field.length ? String(field.prop("checked")) : localStorage.getItem("eainfoportt3.preference." + name);
    },
    Set: function (name, value) {
        var form = Preference.form();
        var field = form ? form.find("input[type=checkbox][name='" + name + "']") : $();
        if (!field.length) {
            localStorage.setItem("eainfoportt3.preference." + name, String(value));
            return;
        }
        field.prop("checked", String(value) === "true");
        $.post(form.attr("action"), form.serialize());
    }
};

// Dialogs (jQuery UI): an element of the page, or the page at the given address loaded into one
// (removed when closed, so that no script of the page picks its content after).
var Modal = {
    Open: function (target, options) {
        var dialog = /^[#.]/.test(target) ? $(target) : $("<div>").load(target).on("dialogclose", function () { $(this).remove(); });
        return dialog.dialog($.extend({ modal: true }, options));
    },
    Close: function (target) {
        $(target).dialog("close");
    },
    Instance: function (target) {
        return $(target).dialog("instance");
    }
};

$(document).on("click", ".ui-dialog .ui-close-dialog", function () {
    $(this).closest(".ui-dialog-content").dialog("close");
});

// The repository page's settings shared by its scripts.
var Variable = {
    Repository: {
        Deep: 1,
        Force: false,
        Key: "",
        FullScreen: true,
        Tree: { Plugins: ["contextmenu"] },
        Diagram: { Scale: { Width: 1 } }
    }
};

var EaInfoportT3 = {
    Repository: { ForceReload: false, Status: false, DataFirst: true }
};

var Repository = {
    editable: false,
    // Loads the detail of the node (event.data: guid, key, view, type) into the detail pane.
    TreeDetail: function (event) {
        var pane = $("#repository-detail");
        if (!event.data.guid) {
            return;
        }
        Loading.Start(pane);
        $.ajax({
            url: "/" + pane.attr("data-controller") + "/" + pane.attr("data-action"),
            data: event.data
        }).always(function (answer, status, request) {
            pane.html(status === "success" ? answer : answer.responseText);
            Loading.Stop(pane);
        });
    },
    IsTreeEditable: function () {
        return Repository.editable;
    },
    // The read-only / editable switch above the tree.
    SetTreeEditable: function (editable) {
        var wrapper = $("#enable-repository-enable-wrapper");
        Repository.editable = editable;
        $("#enable-repository-enable").prop("checked", editable);
        $("#enable-repository-enable-label").text(wrapper.attr(editable ? "data-title-editable" : "data-title-readonly"));
    },
    // Zooms the diagram image by the step given; 0 shows it at its own size again.
    ChangeSize: function (step) {
        var scale = Variable.Repository.Diagram.Scale;
        scale.Width = step === 0 ? 1 : Math.max(0.1, scale.Width + step);
        $("#repository-diagram-image").css({ transform: "scale(" + scale.Width + ")", "transform-origin": "0 0" });
    }
};

$(document).on("change", "#enable-repository-enable", function () {
    Repository.SetTreeEditable(this.checked);
    Preference.Set("Variable.Repository.Tree.Editable", this.checked);
});

// History.js on jQuery: a node chosen in the tree is pushed as a state, and each new state
// loads its detail.
History.Adapter = {
    bind: function (element, event, callback) { $(element).on(event, callback); },
    trigger: function (element, event, extra) { $(element).trigger(event, extra); },
    extractEventData: function (key, event, extra) {
        return (event && event.originalEvent && event.originalEvent[key]) || (extra && extra[key]) || undefined;
    },
    onDomLoad: function (callback) { $(callback); }
};
History.init();
// History.js waits for the popstate that browsers of its time fired on load; today's fire none.
History.Adapter.trigger(window, "popstate");
History.Adapter.bind(window, "statechange", function () {
    Repository.TreeDetail({ data: History.getState().data });
});

// The model forms' repository browser (Tree/Index in a dialog) and their notifications.
var CalvoviaBootstrap = {
    NotificationType: { Info: "info", Success: "success", Warning: "warn", Danger: "error" },
    Notification: function (type, message) {
        Notify.show(message, type, true);
    },
    RepositoryBrowserForSelectType: { Packages: 1, Elements: 2, Diagrams: 4, Attributes: 8, Operations: 16, All: 31 },
    RepositoryTreeForSelectObject: null,
    // Lets the user pick nodes of the given type and hands their ids to callBack (one with single).
    RepositoryBrowserForSelect: function (type, callBack, single) {
        $("<div>").load("/Tree/Index?selectType=" + type).dialog({
            modal: true,
            width: 500,
            height: 500,
            buttons: [{
                text: "OK",
                click: function () {
                    var ids = $(CalvoviaBootstrap.RepositoryTreeForSelectObject).jstree(true).get_selected();
                    $(this).dialog("close");
                    callBack(single ? ids.slice(0, 1) : ids);
                }
            }],
            close: function () { $(this).remove(); }
        });
    }
};

// Helpers of the permission tabs and the copy dialog.
var DP_Functions = {
    copyToClipboard: function (id) {
        navigator.clipboard.writeText($("#" + id).val());
    },
    // A hidden checkbox is switched by the label that names it.
    SetCheckbox: function () {
        $("input.hiddenCheckbox:not([id])").each(function () { this.id = this.name; });
    },
    // Applies the filter typed in the search field again.
    UseFilter: function (input) {
        $(input).trigger("change");
    }
};
