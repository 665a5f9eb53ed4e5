/*
 * Renders a fixed set of client-side Kendo UI templates for alert, confirm, yes/no, prompt and
 * non-closable windows. It also renders one plain script that closes alert windows when their
 * modal overlay is clicked. Execute calls one writer per block in sequence. Each template writer
 * opens a script element of type text/x-kendo-template through BeginTemplate, writes its markup,
 * and closes that element itself. Browsers do not run script elements of that type, so their
 * bodies stay as text that client code can look up by id and compile with Kendo. Localized button
 * labels are fixed on the server through WriteResource, while the #...# parts are evaluated by
 * Kendo against the data object supplied when a template is rendered.
 */
using System.Web.Mvc;
using System.Web.WebPages;
using QuabeLor.Pages.MVC.Extensions;
using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.Views.Shared
{
    /// <summary>
    /// The attribute binds this class to the cshtml virtual path, so a request for that view path
    /// resolves to this class.
    /// </summary>
    [PageVirtualPath("~/Views/Shared/_DialogsTemplates.cshtml")]
    public class _DialogsTemplates : WebViewPage<object>
    {
        /// <summary>
        /// The blocks do not depend on one another, so their order only decides where each one
        /// lands in the page; dropping a call removes that template id, or the overlay handler,
        /// from the output.
        /// </summary>
        public override void Execute()
        {
            WriteAlertTemplate();
            WriteConfirmDialogTemplate();
            WriteDecimalPromptTemplate();
            WriteIntegerPromptTemplate();
            WriteStringPromptTemplate();
            WriteTextareaPromptTemplate();
            WriteTextboxAndTextareaPromptTemplate();
            WriteTextboxPromptTemplate();
            WriteCurrencyPromptTemplate();
            WriteDatetimePromptTemplate();
            WriteYesNoDialogTemplate();
            WriteNonClosableTemplate();
            WriteOverlayCloseScript();
            WriteDropdownPromptTemplate();
        }

        /// <summary>
        /// Opens a Kendo template script element after a line break. The id is inserted as is, so
        /// it must not contain a double quote. Every caller must later write the matching closing
        /// script tag itself.
        /// </summary>
        private void BeginTemplate(string id)
        {
            WriteLiteral("\r\n<script id=\"" + id + "\" type=\"text/x-kendo-template\">");
        }

        /// <summary>
        /// Indents and writes a localized resource string passed through MvcExtensions.Raw. Unlike
        /// the #= # and #: # expressions, this text is fixed when the page renders on the server,
        /// not when Kendo renders the template in the browser.
        /// </summary>
        private void WriteResource(string text)
        {
            WriteLiteral("                ");
            Write(MvcExtensions.Raw(text));
        }

        /// <summary>
        /// Writes a Cancel button and then an OK button with localized labels, followed by two
        /// closing div tags. Those tags close the buttons container and the outer window container.
        /// Each caller must therefore have exactly those two divs open, with nothing nested still
        /// open, before calling this; otherwise the template markup nests wrongly.
        /// </summary>
        private void WriteCancelOkButtons()
        {
            WriteLiteral(
                "            <button class=\"k-cancel-button k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Cancel);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "            <button class=\"k-ok-button k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Ok);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n");
        }

        /// <summary>
        /// In a # ... # block Kendo runs plain JavaScript, so alertType is computed first and
        /// reused in two class attributes. For example, with type "warning" the container gets
        /// classes "warning alert-window-container" and the icon gets "window-warning-icon icon".
        /// With an empty or missing type the icon class becomes "window--icon". A falsy message
        /// shows "-", and #= writes the message without HTML encoding, so it may carry markup.
        /// </summary>
        private void WriteAlertTemplate()
        {
            BeginTemplate("alert-window-templateId");
            WriteLiteral(
                "\r\n\r\n    # var alertType = (type)?type:''; #\r\n\r\n" +
                "    <div class=\"#= alertType # alert-window-container\">\r\n" +
                "        <div class=\"main-alert-content\">\r\n" +
                "            <div class=\"\">\r\n" +
                "                <div class=\"icon-container\"><i class=\"window-#= alertType #-icon icon\"></i></div>\r\n" +
                "                <span class=\"message\">#= (message)?message:\"-\" #</span>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"main-alert-buttons-container\">\r\n" +
                "            <button class=\"close-button-alert k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            // The alert has a single OK button, marked by the close-button-alert class rather than
            // k-ok-button.
            WriteResource(QuabeLorPages.Ok);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n\r\n" +
                "</script>\r\n\r\n");
        }

        /// <summary>
        /// Same layout as the alert but without an icon or type class. The Cancel label is fixed on
        /// the server from resources, while the OK label comes from btnOkText in the template data
        /// and is written unencoded at render time.
        /// </summary>
        private void WriteConfirmDialogTemplate()
        {
            BeginTemplate("confirm-dialog-window-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"alert-window-container\">\r\n" +
                "        <div class=\"main-alert-content\">\r\n" +
                "            <div class=\"\">\r\n" +
                "                \r\n" +
                "                <span class=\"message\">#= (message)?message:\"-\" #</span>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"main-alert-buttons-container\">\r\n" +
                "            <button class=\"cancel-button-dialog k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Cancel);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "            <button class=\"ok-button-dialog k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n" +
                "                #= btnOkText #\r\n" +
                "            </button>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n\r\n" +
                "</script>\r\n\r\n");
        }

        /// <summary>
        /// A null or undefined startValue becomes 0, so the input never shows an empty value. #:
        /// HTML-encodes the value inside the attribute. The inline keypress handler returns the
        /// helper's result, and a false return from an inline keypress handler cancels that
        /// keystroke.
        /// </summary>
        private void WriteDecimalPromptTemplate()
        {
            BeginTemplate("prompt-decimal-window-templateId");
            WriteLiteral(
                "\r\n\r\n    #\r\n" +
                "    var startValueNumber = (startValue == null) ? 0 : startValue;\r\n" +
                "    #\r\n\r\n" +
                "    <div class=\"prompt-window-container integer\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                    <input id=\"decimal-value-to-retrieve\" type=\"text\"\r\n" +
                "                           value=\"#: startValueNumber #\"\r\n" +
                "                           onkeypress=\"return quabelor.helpers.isNumberOrDot(event);\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container decimal\">\r\n");
            // The markup above leaves the outer container and the buttons container open;
            // WriteCancelOkButtons closes both, so only the script tag remains to close.
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// Differs from the decimal prompt only in its template id, input id, key-filter helper and
        /// buttons container class. The outer container carries the integer class in both.
        /// </summary>
        private void WriteIntegerPromptTemplate()
        {
            BeginTemplate("prompt-integer-window-templateId");
            WriteLiteral(
                "\r\n\r\n    #\r\n" +
                "    var startValueNumber = (startValue == null) ? 0 : startValue;\r\n" +
                "    #\r\n\r\n" +
                "    <div class=\"prompt-window-container integer\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                    <input id=\"integer-value-to-retrieve\" type=\"text\"\r\n" +
                "                           value=\"#: startValueNumber #\"\r\n" +
                "                           onkeypress=\"return quabelor.helpers.isNumber(event);\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container integer\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// A null or undefined startValue is replaced by an empty string before use. maxLength is
        /// emitted both as the native maxlength attribute and as data-maxlength, and #: encodes
        /// both it and the start value. A start value containing quotes therefore cannot break out
        /// of the value attribute.
        /// </summary>
        private void WriteStringPromptTemplate()
        {
            BeginTemplate("prompt-string-window-templateId");
            WriteLiteral(
                "\r\n\r\n    #\r\n" +
                "    var startValue = (startValue == null) ? \"\" : startValue;\r\n" +
                "    #\r\n\r\n" +
                "    <div class=\"prompt-window-container string\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                    <input style=\"width: 100%;\" id=\"string-value-to-retrieve\" type=\"text\" class=\"k-textbox\"\r\n" +
                "                           data-maxlength=\"#: maxLength #\" maxlength=\"#: maxLength #\"\r\n" +
                "                           value=\"#: startValue #\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container string\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// The label is written with #=, so it is not encoded, while the start value goes encoded
        /// into the textarea body. A null or undefined startValue1 renders as an empty textarea.
        /// </summary>
        private void WriteTextareaPromptTemplate()
        {
            BeginTemplate("prompt-textarea-templateId");
            WriteLiteral(
                "\r\n\r\n    #\r\n" +
                "    var startValue1 = (startValue1 == null) ? \"\" : startValue1;\r\n" +
                "    #\r\n\r\n" +
                "    <div class=\"prompt-window-container textarea\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div class=\"label-value\">#= label1 #:</div>\r\n" +
                "                <textarea id=\"string1-value-to-retrieve\" class=\"k-textbox\" style=\"width: 100%;\" rows=\"4\">#: startValue1 #</textarea>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// Two fields share one dialog: a single-line input with its own maxLength1 and a four-row
        /// textarea. The input id string1-value-to-retrieve is the same one the textarea and
        /// textbox templates use for their first field. Neither start value gets a null default
        /// here.
        /// </summary>
        private void WriteTextboxAndTextareaPromptTemplate()
        {
            BeginTemplate("prompt-textbox-and-textarea-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"prompt-window-container textbox-and-text-area\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div class=\"label-value\">#= label1 #:</div>\r\n" +
                "                <input id=\"string1-value-to-retrieve\" type=\"text\" class=\"k-textbox\"\r\n" +
                "                       data-maxlength=\"#: maxLength1 #\" maxlength=\"#: maxLength1 #\"\r\n" +
                "                       value=\"#: startValue1 #\" />\r\n" +
                "            </div>\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div class=\"label-value\">#= label2 #:</div>\r\n" +
                "                <textarea id=\"string2-value-to-retrieve\" class=\"k-textbox\" style=\"width: 100%;\" rows=\"4\">#: startValue2 #</textarea>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// Single labelled textbox using the same field markup as the first half of the
        /// textbox-and-textarea template.
        /// </summary>
        private void WriteTextboxPromptTemplate()
        {
            BeginTemplate("prompt-textbox-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"prompt-window-container textbox\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div class=\"label-value\">#= label1 #:</div>\r\n" +
                "                <input id=\"string1-value-to-retrieve\" type=\"text\" class=\"k-textbox\"\r\n" +
                "                       data-maxlength=\"#: maxLength1 #\" maxlength=\"#: maxLength1 #\"\r\n" +
                "                       value=\"#: startValue1 #\" />\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("</script>\r\n\r\n");
        }

        /// <summary>
        /// The start value is defaulted to 0 and then formatted with kendo.toString using the "c"
        /// currency format of the current Kendo culture. For example, 12.5 under en-US shows as
        /// "$12.50", so the input starts with a currency symbol and separators. Keystrokes are
        /// filtered by the same helper the decimal prompt uses.
        /// </summary>
        private void WriteCurrencyPromptTemplate()
        {
            BeginTemplate("prompt-currency-window-templateId");
            WriteLiteral(
                "\r\n\r\n    #\r\n" +
                "    var startValueNumber = (startValue == null) ? 0 : startValue;\r\n" +
                "    var startValue = kendo.toString(startValueNumber, \"c\");\r\n" +
                "    #\r\n\r\n" +
                "    <div class=\"prompt-window-container currency\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                    <input id=\"currency-value-to-retrieve\" type=\"text\"\r\n" +
                "                           value=\"#: startValue #\"\r\n" +
                "                           onkeypress=\"return quabelor.helpers.isNumberOrDot(event);\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container currency\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n");
        }

        /// <summary>
        /// The input gets no value, key filter or label from the template; only its id,
        /// datetime-value-to-retrieve, is fixed here.
        /// </summary>
        private void WriteDatetimePromptTemplate()
        {
            BeginTemplate("prompt-datetime-window-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"prompt-window-container datetime\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                    <input id=\"datetime-value-to-retrieve\" type=\"text\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container datetime\">\r\n");
            WriteCancelOkButtons();
            WriteLiteral("\r\n</script>\r\n\r\n\r\n\r\n\r\n");
        }

        /// <summary>
        /// The buttons carry fixed ids naoButton and simButton, with the Nao resource first and the
        /// Sim resource second. Each has the underline-first-letter class. Both labels come from
        /// server resources, so this template reads only message from its data.
        /// </summary>
        private void WriteYesNoDialogTemplate()
        {
            BeginTemplate("yes-no-dialog-window-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"alert-window-container\">\r\n" +
                "        <div class=\"main-alert-content\">\r\n" +
                "            <div class=\"\">\r\n" +
                "                <span class=\"message\">#= (message)?message:\"-\" #</span>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"main-alert-buttons-container\">\r\n" +
                "            <button id=\"naoButton\" class=\"no-button-dialog k-button underline-first-letter\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Nao);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "            <button id=\"simButton\" class=\"yes-button-dialog k-button underline-first-letter\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Sim);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n" +
                "</script>\r\n\r\n");
        }

        /// <summary>
        /// Has no buttons at all. The icon class comes from iconClass, or "-" when iconClass is
        /// falsy, and the message falls back to "-" as in the alert.
        /// </summary>
        private void WriteNonClosableTemplate()
        {
            BeginTemplate("non-closable-window-templateId");
            WriteLiteral(
                "\r\n\r\n    <div class=\"non-closable-window-container\">\r\n" +
                "        <div class=\"main-non-closable-content\">\r\n" +
                "            <div class=\"\">\r\n" +
                "                <div class=\"icon-container\"><i class=\"#= (iconClass)?iconClass:'-' # icon\"></i></div>\r\n" +
                "                <div class=\"message\">#= (message)?message:\"-\" #</div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n\r\n" +
                "</script>\r\n\r\n");
        }

        /// <summary>
        /// A plain script, not a template, so the browser runs it once the page is loaded.
        /// </summary>
        private void WriteOverlayCloseScript()
        {
            // The handler is delegated from document, so overlays added after load are covered. It
            // looks only at the window div directly after the clicked overlay, and acts only when
            // that window's content element has the alert-window, k-window-content and k-content
            // classes. Any other window stays open. The close goes through the kendoWindow
            // instance stored in the element's jQuery data.
            WriteLiteral(
                "<script type=\"text/javascript\">\r\n\r\n" +
                "    $(function () {\r\n" +
                "        $(document).on('click', '.k-overlay', function () {\r\n" +
                "            var kendoWindow = $('.alert-window.k-window-content.k-content', $(this).next('div.k-widget.k-window'));\r\n" +
                "            if (kendoWindow == null || kendoWindow.length == 0) {\r\n" +
                "                return;\r\n" +
                "            }\r\n" +
                "            kendoWindow.data('kendoWindow').close();\r\n" +
                "        });\r\n" +
                "    })\r\n\r\n" +
                "</script>\r\n\r\n");
        }

        /// <summary>
        /// Cannot reuse WriteCancelOkButtons, because the Cancel button is conditional and the OK
        /// label comes from okButtonText, written unencoded. The label uses labelText, also
        /// unencoded, and no value is set on the input.
        /// </summary>
        private void WriteDropdownPromptTemplate()
        {
            BeginTemplate("prompt-dropdown-window-templateId");
            // The # if (showCancelButton) { # block opens in this literal and closes in the next
            // one. The localized Cancel label written between them is always in the template text,
            // but Kendo emits the button only when showCancelButton is truthy.
            WriteLiteral(
                "\r\n\r\n    <div class=\"prompt-window-container\">\r\n" +
                "        <div class=\"main-prompt-content\">\r\n" +
                "            <div class=\"form-group\">\r\n" +
                "                <div>\r\n" +
                "                <div class=\"label-value\">#= labelText #</div>\r\n" +
                "                    <input id=\"dropdown-value-to-retrieve\" type=\"text\" />\r\n" +
                "                </div>\r\n" +
                "                <div class=\"clear\"></div>\r\n" +
                "            </div>\r\n" +
                "        </div>\r\n\r\n" +
                "        <div class=\"prompt-buttons-container\">\r\n\r\n" +
                "    # if (showCancelButton) { #\r\n" +
                "            <button class=\"k-cancel-button k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n");
            WriteResource(QuabeLorPages.Cancel);
            WriteLiteral(
                "\r\n            </button>\r\n" +
                "    # } #\r\n" +
                "            <button class=\"k-ok-button k-button\" role=\"button\"\r\n" +
                "                    aria-disabled=\"false\" tabindex=\"0\">\r\n" +
                "                #= okButtonText #\r\n" +
                "            </button>\r\n" +
                "        </div>\r\n" +
                "    </div>\r\n\r\n" +
                "</script>\r\n\r\n");
        }
    }
}
