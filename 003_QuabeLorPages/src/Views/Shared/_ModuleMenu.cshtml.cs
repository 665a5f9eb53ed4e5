#pragma warning disable 1591

namespace QuabeLor.Pages.Views.Shared
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using RazorGenerator.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_ModuleMenu.cshtml")]
    public class _ModuleMenu : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"mainleft\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"mainleftinner\"");

WriteLiteral(">\r\n\r\n        <div");

WriteLiteral(" class=\"leftmenu\"");

WriteLiteral(">\r\n            <ul");

WriteLiteral(" class=\"\"");

WriteLiteral(">\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"dashboard\"");

WriteLiteral("><span><em>Dashboard</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" class=\"current\"");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"widgets.html\"");

WriteLiteral(" class=\"widgets\"");

WriteLiteral("><span><em>Widgets</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"tables\"");

WriteLiteral("><span><em>Tables</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"elements\"");

WriteLiteral("><span><em>Elements</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"charts\"");

WriteLiteral("><span><em>Graphs &amp; Charts</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"media\"");

WriteLiteral("><span><em>Media</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"editor menudrop\"");

WriteLiteral("><span><em>Forms</em></span></a><ul");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                    <li><a");

WriteLiteral(" href=\"#\"");

WriteLiteral("><span><em>Form Styling</em></span></a></li>\r\n                    <li><a");

WriteLiteral(" href=\"#\"");

WriteLiteral("><span><em>WYSIWYG Editor</em></span></a></li>\r\n                    <li><a");

WriteLiteral(" href=\"#\"");

WriteLiteral("><span><em>Wizard</em></span></a></li>\r\n                </ul>\r\n\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"grid\"");

WriteLiteral("><span><em>Grid</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"calendar\"");

WriteLiteral("><span><em>Calendar</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"buttons\"");

WriteLiteral("><span><em>Buttons &amp; Icons</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"chat\"");

WriteLiteral("><span><em>Chat Support</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n                <li");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"error\"");

WriteLiteral("><span><em>Error Pages</em></span></a><div");

WriteLiteral(" class=\"menutip\"");

WriteLiteral("></div>\r\n                </li>\r\n            </ul>\r\n\r\n        </div>\r\n        <!--leftmenu-->\r\n        <div");

WriteLiteral(" id=\"togglemenuleft\"");

WriteLiteral(" style=\"\"");

WriteLiteral("><a");

WriteLiteral(" class=\"\"");

WriteLiteral("></a></div>\r\n    </div>\r\n    <!--mainleftinner-->\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(@">

    //wrap menu to em when click will return to true
    //this code is required in order the code (next below this code) to work.

    jQuery('.leftmenu a span').each(function () {
        jQuery(this).wrapInner('<em />');
    });

    jQuery('.leftmenu a').click(function (e) {

        var t = jQuery(this);
        var p = t.parent();
        var ul = p.find('ul');
        var li = jQuery(this).parents('.lefticon');

        //check if menu have sub menu
        if (jQuery(this).hasClass('menudrop')) {

            //check if menu is collapsed
            if (!li.length > 0) {

                //check if sub menu is available
                if (ul.length > 0) {

                    //check if menu is visible
                    if (ul.is(':visible')) {
                        ul.slideUp('fast');
                        p.next().css({ borderTop: '0' });
                        t.removeClass('active');
                    } else {
                        ul.slideDown('fast');
                        p.next().css({ borderTop: '1px solid #ddd' });
                        t.addClass('active');
                    }
                }

                if (jQuery(e.target).is('em'))
                    return true;
                else
                    return false;
            } else {
                return true;
            }

            //redirect to assigned link when menu does not have a sub menu
        } else {
            return true;
        }
    });

    //show tooltip menu when left menu is collapsed
    jQuery('.leftmenu > ul > li').hover(function () {
        if (jQuery(this).parents('.lefticon').length > 0) {
            jQuery(this).find('.menutip').stop(true, true).fadeIn();
        }
    }, function () {
        if (jQuery(this).parents('.lefticon').length > 0) {
            jQuery(this).find('.menutip').stop(true, true).fadeOut();
        }
    });

    //show/hide left menu to switch into full/icon only menu
    jQuery('#togglemenuleft a').click(function () {
        if (jQuery('.mainwrapper').hasClass('lefticon')) {
            jQuery('.mainwrapper').removeClass('lefticon');
            jQuery(this).removeClass('toggle');

            //remove all tooltip element upon switching to full menu view
            jQuery('.leftmenu > ul > li').each(function () {
                jQuery(this).find('.subtitle').remove();
                if (jQuery(this).hasClass('current'))
                    jQuery(this).find('ul').show().unwrap();
                else
                    jQuery(this).find('ul').hide().unwrap();
            });

        } else {
            jQuery('.mainwrapper').addClass('lefticon');
            jQuery(this).addClass('toggle');

            showTooltipLeftMenu();
        }
    });

    function showTooltipLeftMenu() {
        //create tooltip menu upon switching to icon only menu view
        jQuery('.leftmenu > ul > li > a').each(function () {
            var text = jQuery(this).text();																//get the text
            jQuery(this).removeClass('active');															//reset active in switching icon view
            jQuery(this).parent().attr('style', '');														//clear style attribute to this menu
            jQuery(this).parent().find('ul').show();													//hide sub menu when there are showed sub menu
            jQuery(this).after('<div class=""menutip""><span class=""subtitle"">' + text + '</span></div>');	//append menu tooltip
            jQuery(this).parent()
				.find('.menutip')
				.append(jQuery(this)
				.parent()
				.find('ul'));
        });
    }


    /** FLOAT LEFT SIDEBAR **/
    jQuery(document).scroll(function () {
        var pos = jQuery(document).scrollTop();
        if (pos > 50) {
            jQuery('.floatleft').css({ position: 'fixed', top: '10px', right: '10px' });
        } else {
            jQuery('.floatleft').css({ position: 'absolute', top: 0, right: 0 });
        }
    });

</script>

<style");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(@">

    /********** MAIN CONTENT STYLES **********/
    /********** used by all pages ************/

    .mainwrapper {
        margin: 10px;
        position: relative;
    }

    /********** LEFT PANEL *******************/
    /********** used by all pages ************/

    .mainleft {
        width: 250px;
        position: absolute;
        top: 0;
        left: 0;
        padding-bottom: 20px;
    }

    .leftmenu {
        -moz-box-shadow: 1px 1px 2px #eee;
        -webkit-box-shadow: 1px 1px 2px #eee;
        box-shadow: 1px 1px 2px #eee;
    }

        .leftmenu ul {
            list-style: none;
            margin-left:0;
        }

            .leftmenu ul li {
                display: block;
                position: relative;
            }

                .leftmenu ul li a {
                    border: 1px solid #ddd;
                    border-top: 0;
                    display: block;
                    background: #fcfcfc url(../Content/images/sprites.png);
                    color: #666;
                    padding-left: 35px;
                    background-repeat: no-repeat;
                    background-position: 8px center;
                    font-weight: bold;
                }

                    .leftmenu ul li a:hover {
                        color: #333;
                        text-decoration: none;
                        background-color: #eee;
                    }

                .leftmenu ul li:first-child a {
                    border-top: 1px solid #ddd;
                    -moz-border-radius: 2px 2px 0 0;
                    -webkit-border-radius: 2px 2px 0 0;
                    border-radius: 2px 2px 0 0;
                }

                .leftmenu ul li:last-child a {
                    -moz-border-radius: 0 0 2px 2px;
                    -webkit-border-radius: 0 0 2px 2px;
                    border-radius: 0 0 2px 2px;
                }

                .leftmenu ul li a span {
                    display: block;
                    padding: 8px 10px;
                    border-left: 1px solid #eee;
                    background: #fff;
                }

                .leftmenu ul li a:hover span {
                    border-left: 1px solid #ddd;
                    background: #f7f7f7;
                }

                .leftmenu ul li.current a {
                    color: #fff;
                    border: 1px solid #222;
                }

        .leftmenu > ul > li.current > a {
            background-color: #222;
        }

        .leftmenu ul li.current a span {
            border-left: 1px solid #444;
            background: #333;
        }

        .leftmenu ul li a.menudrop:hover span {
            background: #f7f7f7 url(../Content/images/menudroparrow.png) no-repeat right 0;
        }

        .leftmenu ul li.current a.menudrop:hover span {
            background: #333 url(../Content/images/menudroparrow.png) no-repeat right -31px;
        }

        .leftmenu ul li a.active {
            background-color: #eee;
        }

            .leftmenu ul li a.active span {
                background: #f7f7f7 url(../Content/images/menudroparrow.png) no-repeat right 0;
                border-left: 1px solid #ddd;
            }

        .leftmenu ul li.current a.active {
            background-color: #222;
        }

            .leftmenu ul li.current a.active span {
                background: #333 url(../Content/images/menudroparrow.png) no-repeat right -31px;
                border-left: 1px solid #444;
            }

        .leftmenu ul li a em {
            font-style: normal;
        }

        .leftmenu ul li a.dashboard {
            background-position: -154px -443px;
        }

        .leftmenu ul li a.widgets {
            background-position: -190px -443px;
        }

        .leftmenu ul li a.tables {
            background-position: -82px -480px;
        }

        .leftmenu ul li a.elements {
            background-position: -10px -443px;
        }

        .leftmenu ul li a.charts {
            background-position: -119px -480px;
        }

        .leftmenu ul li a.media {
            background-position: -47px -408px;
        }

        .leftmenu ul li a.form {
            background-position: -154px -262px;
        }

        .leftmenu ul li a.editor {
            background-position: -154px -262px;
        }

        .leftmenu ul li a.grid {
            background-position: -190px -443px;
        }

        .leftmenu ul li a.calendar {
            background-position: -82px -155px;
        }

        .leftmenu ul li a.buttons {
            background-position: -47px -443px;
        }

        .leftmenu ul li a.chat {
            background-position: -119px -299px;
        }

        .leftmenu ul li a.contacts {
            background-position: -82px -227px;
        }

        .leftmenu ul li a.users {
            background-position: -82px -191px;
        }

        .leftmenu ul li a.error {
            background-position: -119px -119px;
        }

        .leftmenu ul li .menutip {
            position: absolute;
            z-index: 100;
            left: 38px;
            top: 0;
            display: none;
            margin-left: 0;
            overflow: hidden;
            -moz-border-radius: 0 2px 2px 0;
            -webkit-border-radius: 0 2px 2px 0;
            border-radius: 0 2px 2px 0;
            -moz-box-shadow: 1px 1px 5px rgba(0,0,0,0.2);
            -webkit-box-shadow: 1px 1px 5px rgba(0,0,0,0.2);
            box-shadow: 1px 1px 5px rgba(0,0,0,0.2);
        }

            .leftmenu ul li .menutip ul {
                width: 200px;
            }

            .leftmenu ul li .menutip span.subtitle {
                font-weight: bold;
                background: url(../Content/images/blacktrans.png);
                color: #fff;
                padding: 9px 10px;
                display: block;
            }

            .leftmenu ul li .menutip ul {
                margin: 0;
            }

                .leftmenu ul li .menutip ul li {
                    display: block;
                }

                    .leftmenu ul li .menutip ul li a {
                        color: #333;
                        width: auto;
                    }

                        .leftmenu ul li .menutip ul li a span {
                            display: block;
                            background: #fff;
                        }

        .leftmenu ul li ul {
            margin: 0 0 10px 36px;
            display: none;
        }

            .leftmenu ul li ul li:first-child a {
                border-top: 0;
                -moz-border-radius: 0;
                -webkit-border-radius: 0;
                border-radius: 0;
            }

            .leftmenu ul li ul li:last-child a {
                -moz-border-radius: 0;
                -webkit-border-radius: 0;
                border-radius: 0;
            }

            .leftmenu ul li ul li a {
                padding-left: 0;
                background: #f7f7f7;
            }

                .leftmenu ul li ul li a span {
                    border-left: 0;
                }

                .leftmenu ul li ul li a:hover span {
                    border-left: 0;
                    background: #eee;
                }

        .leftmenu ul li.current ul {
            display: block;
        }

            .leftmenu ul li.current ul li a {
                border-top: 0;
                border-bottom: 1px solid #272727;
            }

                .leftmenu ul li.current ul li a span {
                    border-left: 0;
                }

                .leftmenu ul li.current ul li a:hover span {
                    background: #2e2e2e;
                }

        .leftmenu ul li.current .menutip span.subtitle {
            padding-bottom: 10px;
            border: 0;
        }

        .leftmenu ul li.current .menutip ul li {
            border: 0;
        }

            .leftmenu ul li.current .menutip ul li a {
                border-color: #ddd;
            }

                .leftmenu ul li.current .menutip ul li a span {
                    border: 0;
                }

                .leftmenu ul li.current .menutip ul li a:hover span {
                    background: #f7f7f7;
                }

    /**************** COLLAPSED LEFT PANEL ******************/
    /**************** used by all pages *********************/

    .lefticon .mainleft {
        width: 34px;
    }

    .lefticon .leftmenu {
        overflow: none;
    }

        .lefticon .leftmenu ul li {
            width: 250px;
        }

            .lefticon .leftmenu ul li a {
                width: 2px;
                height: 32px;
            }

                .lefticon .leftmenu ul li a span {
                    display: none;
                }

    .lefticon .maincontent {
        margin-left: 45px;
    }

    #togglemenuleft {
        border-top: 1px solid #eee;
        margin-top: 20px;
        text-align: center;
    }

        #togglemenuleft a {
            display: inline-block;
            position: relative;
            top: -13px;
            width: 22px;
            height: 22px;
            background: url(../Content/images/toggle.png) no-repeat 0 0;
            cursor: pointer;
        }

            #togglemenuleft a.toggle {
                background: url(../Content/images/toggle.png) no-repeat 0 -25px;
                text-align: left;
            }
</style>
");
        }
    }
}
#pragma warning restore 1591
