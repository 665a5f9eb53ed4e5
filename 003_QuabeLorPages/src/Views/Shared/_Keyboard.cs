    #pragma warning disable 1591

    namespace QuabeLor.Pages.Views.Shared
    {
        using System;
        using System.Web;
        using System.Web.Helpers;
        using System.Web.Mvc;
        using System.Web.Mvc.Ajax;
        using System.Web.Mvc.Html;
        using System.Web.Routing;
        using System.Web.Security;
        using System.Web.UI;
        using System.Web.WebPages;
        
        #line 2 "Keyboard.cshtml"
        using Kendo.Mvc.UI;
        
        #line default
        #line hidden
        
        #line 3 "Keyboard.cshtml"
        
        #line default
        #line hidden
        using MioResources;
        
        #line 1 "Keyboard.cshtml"
        using Telerik.Reporting.Processing;
        
        #line default
        #line hidden
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_Keyboard.cshtml")]
        public class _Keyboard : System.Web.Mvc.WebViewPage<dynamic>
        {
            public _Keyboard()
            {
            }
            public override void Execute()
            {
            WriteLiteral("\r\n\r\n\r\n");

            
            #line 5 "Keyboard.cshtml"
   
        string[,] keys = {
            { "1", "Um", "", "number" },
            { "2", "Dois", "", "number" },
            { "3", "Tres", "", "number" },
            { "4", "Quatro", "", "number" },
            { "5", "Cinco", "", "number" },
            { "6", "Seis", "", "number" },
            { "7", "Sete", "", "number" },
            { "8", "Oito", "", "number" },
            { "9", "Nove", "", "number" },
            { "0", "Zero", "", "number" },
            { "CLEAR", "Clear", "", "" },
            { "Q", "Q", "br", "letter" },
            { "W", "W", "", "letter" },
            { "E", "E", "", "letter" },
            { "R", "R", "", "letter" },
            { "T", "T", "", "letter" },
            { "Y", "Y", "", "letter" },
            { "U", "U", "", "letter" },
            { "I", "I", "", "letter" },
            { "O", "O", "", "letter" },
            { "P", "P", "", "letter" },
            { "OK", "Ok", "", "" },
            { "A", "A", "br", "letter" },
            { "S", "S", "", "letter" },
            { "D", "D", "", "letter" },
            { "F", "F", "", "letter" },
            { "G", "G", "", "letter" },
            { "H", "H", "", "letter" },
            { "J", "J", "", "letter" },
            { "K", "K", "", "letter" },
            { "L", "L", "", "letter" },
            { "Ç", "Ç", "", "letter" },
            { "^", "Circunflexo", "", "accent" },
            { "Z", "Z", "br", "letter" },
            { "X", "X", "", "letter" },
            { "C", "C", "", "letter" },
            { "V", "V", "", "letter" },
            { "B", "B", "", "letter" },
            { "N", "N", "", "letter" },
            { "M", "M", "", "letter" },
            { "´", "Agudo", "", "accent" },
            { "`", "Grave", "", "accent" },
            { "~", "Til", "", "accent" },
            { "UPPER", "Upper", "br", "" },
            { "SPACE", "Space", "", "" },
            { ",", "Comma", "", "symbol" },
            { ".", "Dot", "", "symbol" },
            { "-", "Dash", "", "symbol" }
        };
            
            #line default
            #line hidden
            
            #line 63 "Keyboard.cshtml"
Write(Html.Raw("<div id=keyboard-container>"));

            
            #line default
            #line hidden
            
            #line 65 "Keyboard.cshtml"
Write(Html.Raw("<div id=input-container><input id=textInput placeholder=></div>"));

            
            #line default
            #line hidden
            
            #line 67 "Keyboard.cshtml"
Write(Html.Raw("<div>"));

            
            #line default
            #line hidden
            
            #line 68 "Keyboard.cshtml"
         for (int i = 0; i < keys.GetLength(0); i++)
        {
            if (keys[i, 2] == "br")
            {

            
            #line default
            #line hidden
            
            #line 72 "Keyboard.cshtml"
       Write(Html.Raw("</div>"));

            
            #line default
            #line hidden
            
            #line 73 "Keyboard.cshtml"
       Write(Html.Raw("<div>"));

            
            #line default
            #line hidden
            
            #line 74 "Keyboard.cshtml"
            }

            if (keys[i, 0] == "CLEAR")
            {
                
            
            #line default
            #line hidden
            
            #line 77 "Keyboard.cshtml"
           Write(Html.Kendo().Button()
                    .Name(keys[i, 0].ToLower()).ImageUrl(Url.Content("~/Content/icons/limpar.svg"))
                    .HtmlAttributes(new { @class="color-fill double-width"})
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 80 "Keyboard.cshtml"
            }
            else if (keys[i, 0] == "UPPER")
            {
                
            
            #line default
            #line hidden
            
            #line 82 "Keyboard.cshtml"
           Write(Html.Kendo().Button()
                    .Name(keys[i, 0].ToLower()).ImageUrl(Url.Content("~/Content/icons/seta.svg"))
                    .HtmlAttributes(new { @class="color-fill"})
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 85 "Keyboard.cshtml"
            }
            else if (keys[i, 0] == "SPACE")
            {
                
            
            #line default
            #line hidden
            
            #line 87 "Keyboard.cshtml"
           Write(Html.Kendo().Button()
                    .Name(keys[i, 0].ToLower()) 
                    .HtmlAttributes(new { @class = "color-fill" })     
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 90 "Keyboard.cshtml"
            }
            else if (keys[i, 0] == "OK")
            {
                
            
            #line default
            #line hidden
            
            #line 92 "Keyboard.cshtml"
           Write(Html.Kendo().Button()
                    .Name(keys[i, 0].ToLower()).Content(keys[i, 0])
                    .HtmlAttributes(new { @class="color-fill double-width"})
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 95 "Keyboard.cshtml"
            }
            else
            {
                if (keys[i, 3] == "number")
                {
                    
            
            #line default
            #line hidden
            
            #line 98 "Keyboard.cshtml"
               Write(Html.Kendo().Button()
                    .Name("numberr" + keys[i, 1]).Content(keys[i, 0])
                             .HtmlAttributes(new { @class="number color-fill"})
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 101 "Keyboard.cshtml"
                }
                else if (keys[i, 3] == "letter")
                {
                    
            
            #line default
            #line hidden
            
            #line 103 "Keyboard.cshtml"
               Write(Html.Kendo().Button()
                    .Name("letter" + keys[i, 1] + "-lowercase").Content(keys[i, 0].ToLower())
                    .HtmlAttributes(new { @class = "letter color-border" })
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 106 "Keyboard.cshtml"
                }
                else if (keys[i, 3] == "symbol")
                {
                    Write(Html.Kendo().Button()
                    .Name("symbol" + keys[i, 1]).Content(keys[i, 0])
                    .HtmlAttributes(new { @class = "color-fill" })
                    .Events(ev => ev.Click("onClick")));
                }
                else if (keys[i, 3] == "accent")
                {
                    
            
            #line default
            #line hidden
            
            #line 108 "Keyboard.cshtml"
               Write(Html.Kendo().Button()
                    .Name("accent" + keys[i, 1]).Content(keys[i, 0])
                    .HtmlAttributes(new { @class = "color-fill" })
                    .Events(ev => ev.Click("onClick")));

            
            #line default
            #line hidden
            
            #line 110 "Keyboard.cshtml"
                }
            }

            
            #line default
            #line hidden
            
            #line 112 "Keyboard.cshtml"
        }

            
            #line default
            #line hidden
            
            #line 113 "Keyboard.cshtml"
Write(Html.Raw("</div>"));

            
            #line default
            #line hidden
            
            #line 114 "Keyboard.cshtml"
Write(Html.Raw("</div>"));

            
            #line default
            #line hidden
WriteLiteral(@"

<script>

    var accent;

    function getAccent(letter, caseSet, accent) {
        var accentsPT = {
            A: {
                upperCase: { agudo: ""Á"", grave: ""À"", circunflexo: ""Â"", til: ""Ã"" },
                lowerCase: { agudo: ""á"", grave: ""à"", circunflexo: ""â"", til: ""ã"" }
            },
            E: {
                upperCase: { agudo: ""É"", circunflexo: ""Ê"" },
                lowerCase: { agudo: ""é"", circunflexo: ""ê"" }
            },
            I: {
                upperCase: { agudo: ""Í"" },
                lowerCase: { agudo: ""í"" }
            },
            O: {
                upperCase: { circunflexo: ""Ô"", til: ""Õ"" },
                lowerCase: { circunflexo: ""ô"", til: ""õ"" }
            },
            U: {
                upperCase: { agudo: ""Ú"" },
                lowerCase: { agudo: ""ú"" }
            }
        }

        if (letter in accentsPT && caseSet in accentsPT[letter] && accent in accentsPT[letter][caseSet]) {
            var letterAccent = accentsPT[letter][caseSet][accent];
        } else {
            var letterAccent = """";
        }

        return letterAccent;

    }

    function onClick(e) {

        var buttonFunction = $(e.event.target).closest("".k-button"").attr(""id"");

        if (buttonFunction == ""ok"") {

        } else if (buttonFunction == ""clear"") {

            var textInput = $(""#textInput"").val();
            textInput = (textInput.length > 0) ? textInput.slice(0, -1) : textInput;
            $(""#textInput"").val(textInput)

        } else if (buttonFunction == ""upper"") {

            $("".letter"").each(function () {
                $(this).text($(this).text().toUpperCase());
            });

        } else if (buttonFunction == ""space"") {

            $(""#textInput"").val($(""#textInput"").val() + "" "");

        } else {
            
            if (buttonFunction.match(/accent.*/)) {

                accent = buttonFunction.substring(6);

            } else {

                if (accent !== undefined || accent != null ) {

                    var letter = $(e.event.target).closest("".k-button"").text();

                    if ($(""#letterA-lowercase"").text() == ""A"") {
                        letterAccent = getAccent(letter.toUpperCase(), ""upperCase"", accent.toLowerCase());
                    } else {
                        letterAccent = getAccent(letter.toUpperCase(), ""lowerCase"", accent.toLowerCase());
                    }

                    $(""#textInput"").val($(""#textInput"").val() + letterAccent);
                    accent = undefined;


                } else {

                    var letter = $(e.event.target).closest("".k-button"").text();
                    $(""#textInput"").val($(""#textInput"").val() + letter);

                }

                if ($(""#letterA-lowercase"").text() == ""A"") {

                    $("".letter"").each(function () {
                        $(this).text($(this).text().toLowerCase());
                    });

                }
            }
        }
    }

</script>

");

            }
        }
    }
    #pragma warning restore 1591
