/*
 * Renders touch-screen widgets as HTML strings: an on-screen keyboard, user detail panels, numeric
 * and currency keypads, an up/down number box, a paged list view and a shopping basket. Each
 * method builds markup and, where needed, an inline script that starts a quabelor.widget client
 * object on the rendered container, so the ids written into the HTML and into the script must
 * match. Partial views are rendered through Helper, Kendo widgets through the Kendo builder, and
 * URLs through Url. Methods with a client-template option pass their output through
 * ToKendoMvcClientTemplate so it can be placed inside a Kendo client template.
 */
using Kendo.Mvc.UI.Fluent;
using QuabeLor.Core.Extensions;
using QuabeLor.Pages.ViewModels;
using QuabeLor.Pages.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace QuabeLor.Pages.HtmlHelpers
{
	public partial class MioWidgetFactory
	{
		#region Public Methods

		public MvcHtmlString TouchKeyboardQuiosque(string inputPlaceholder, string keyboardId, string callback)
		{
			// The current culture's IETF tag, such as pt-PT, is written into data-language for the
			// client keyboard script.
			var language = Thread.CurrentThread.CurrentCulture.IetfLanguageTag;
			string result = "";

			// Each row is one key: [0] the text or command shown, [1] a name used in the button
			// id, [2] "br" to start a new keyboard row before this key, and [3] its kind (number,
			// letter, symbol, accent, or empty for command keys). The row order is the on-screen
			// order.
			string[,] keys = { { "1", "Um", "", "number" }, { "2", "Dois", "", "number" }, { "3", "Tres", "", "number" },
				{ "4", "Quatro", "", "number" }, { "5", "Cinco", "", "number" }, { "6", "Seis", "", "number" }, { "7", "Sete", "", "number" }, { "8", "Oito", "", "number" },
				{ "9", "Nove", "", "number" }, { "0", "Zero", "", "number" }, { "CLEAR", "Clear","", "" }, { "Q", "Q", "br","letter" }, { "W", "W","", "letter" }, { "E", "E","", "letter" },
				{ "R", "R","", "letter" }, { "T", "T","", "letter" }, { "Y", "Y","", "letter" }, { "U", "U","", "letter" }, { "I", "I","", "letter" }, { "O", "O","", "letter" }, { "P", "P","", "letter" }, { "OK", "Ok","", "" },
				{ "A", "A", "br", "letter" }, { "S", "S", "", "letter" }, { "D", "D", "", "letter" }, { "F", "F", "", "letter" }, { "G", "G", "", "letter" }, { "H", "H", "", "letter" }, { "J", "J", "", "letter" }, { "K", "K", "", "letter" }, { "L", "L", "", "letter" }, { "Ç", "Ç","", "letter" }, { "^", "Circunflexo","", "accent" }, { "º", "OrdinalM", "", "symbol" },
				{ "Z", "Z", "br", "letter" }, { "X", "X", "", "letter" }, { "C", "C", "", "letter" }, { "V", "V", "", "letter" }, { "B", "B", "", "letter" }, { "N", "N", "", "letter" }, { "M", "M", "", "letter" }, { "´", "Agudo","", "accent" }, { "`", "Grave","", "accent" }, { "~", "Til", "", "accent" }, { "ª", "OrdinalF", "", "symbol" },
				{ "UPPER", "Upper", "br", "" }, {"SPACE", "Space", "", ""}, { ",", "Comma", "", "symbol" }, { ".", "Dot", "", "symbol" }, { "-", "Dash", "" , "symbol"},{ "¨", "Diaeresis","", "accent" }};
			// The container starts hidden; the callback name, the language and the keyboard id are
			// carried in data- attributes on it.
			result += "<div id='keyboard-container-" + keyboardId + "' data-callback='" + callback + "' data-language='" + language + "' data-keyboardid='" + keyboardId + "' class='keyboard-container hidden'>";
			result += "<div id='input-container-" + keyboardId + "' class='keyboard-input-container'><input id='textInput-" + keyboardId + "' placeholder='" + inputPlaceholder + "' /></div>";
			// Opens the first key row; each "br" key closes the current row div and opens a new
			// one, and the last row is closed after the loop.
			result += "<div>";

			for (int i = 0; i < keys.GetLength(0); i++)
			{
				if (keys[i, 2] == "br")
				{
					result += "</div>";
					result += "<div>";
				}

				// Command keys are matched by their text before the kind column is read, and get
				// ids such as "clear-" plus keyboardId. All buttons share one client click
				// handler, quabelor.widget.softKeyboard.padClick. Adding a Kendo builder to the
				// string renders its HTML through ToString.
				if (keys[i, 0] == "CLEAR")
				{
					// CLEAR and OK take the double-width class; UPPER and CLEAR show icons instead
					// of text.
					result += Kendo.Button().Name(keys[i, 0].ToLower() +"-"+ keyboardId).ImageUrl(Url.Content("~/Content/icons/limpar.svg")).HtmlAttributes(new { @class = "color-fill double-width k-button k-button-icon" })
						.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
				}
				else if (keys[i, 0] == "UPPER")
				{
					result += Kendo.Button().Name(keys[i, 0].ToLower() + "-" + keyboardId).ImageUrl(Url.Content("~/Content/icons/seta.svg")).HtmlAttributes(new { @class = "color-fill k-button k-button-icon" })
						.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
				}
				else if (keys[i, 0] == "SPACE")
				{
					result += Kendo.Button()
						.Name(keys[i, 0].ToLower() +  "-" + keyboardId)

						.HtmlAttributes(new { @class = "color-fill k-button keyboard-space-button" })
						.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
				}
				else if (keys[i, 0] == "OK")
				{
					result += Kendo.Button().Name(keys[i, 0].ToLower() + "-" + keyboardId).Content(keys[i, 0]).HtmlAttributes(new { @class = "color-fill double-width k-button" })
						.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
				}
				else
				{
					if (keys[i, 3] == "number")
					{
						// Number ids have no dash: key 1 with keyboardId "kb" gives "numberUmkb".
						result += Kendo.Button().Name("number" + keys[i, 1] + keyboardId).Content(keys[i,0])
							.HtmlAttributes(new { @class = "number color-fill k-button" })
							.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
					}
					else if (keys[i, 3] == "letter")
					{
						// Letters are shown in lower case, so Ç shows as ç; key Q with keyboardId
						// "kb" gets the id "letterQ-lowercasekb".
						result += Kendo.Button().Name("letter" + keys[i, 1] + "-lowercase" + keyboardId).Content(keys[i, 0].ToLower() )
							.HtmlAttributes(new { @class = "letter color-border k-button" })
							.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
					}
					else if (keys[i, 3] == "symbol")
					{
						result += Kendo.Button().Name("symbol" + keys[i, 1] + keyboardId).Content(keys[i, 0])
							.HtmlAttributes(new { @class = "color-fill k-button" })
							.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
					}
					else if (keys[i, 3] == "accent")
					{
						// Accent ids keep a dash before the keyboard id, for example
						// "accentTil-kb".
						result += Kendo.Button().Name("accent" + keys[i, 1] + "-" + keyboardId).Content(keys[i, 0])
							.HtmlAttributes(new { @class = "color-fill k-button" })
							.Events(ev => ev.Click("quabelor.widget.softKeyboard.padClick"));
					}
				}

			}

			// Closes the last key row and then the outer container.
			result += "</div>";
			result += "</div>";

			return new MvcHtmlString(result);
		}


		public MvcHtmlString UserPersonalDetails(UserPersonalDetailsViewModel userInfo = null)
		{
			// With no user, shows a placeholder: every text field is "-", the image comes from
			// Imagem/View with id 0, and buttons are hidden.
			if (userInfo == null)
				userInfo = new UserPersonalDetailsViewModel()
				{
					Nome = "-",
					Grupo = "-",
					Turma = "-",
					TipoDeConta = "-",
					Saldo = "-",
					Escalao = "-",
					ImageUrl = Url.Action("View", "Imagem", new { id = 0 }),
					ShowButtons = false
				};

			StringBuilder sb = new StringBuilder();
			sb.Append(Helper.Partial("_UserPersonalDetails", userInfo));

			return new MvcHtmlString(sb.ToString());

		}


		public MvcHtmlString UserPersonalDetailsFullWidth(UserPersonalDetailsFullWidthViewModel userInfo = null)
		{
			// Unlike UserPersonalDetails, a null model gets the view model's own defaults, and
			// only ImageUrl is filled in when empty.
			if (userInfo == null)
				userInfo = new UserPersonalDetailsFullWidthViewModel();

			if (string.IsNullOrEmpty(userInfo.ImageUrl))
				userInfo.ImageUrl = Url.Action("View", "Imagem", new { id = 0 });

			StringBuilder sb = new StringBuilder();
			sb.Append(Helper.Partial("_UserPersonalDetailsFullWidth", userInfo));

			return new MvcHtmlString(sb.ToString());
		}


		public MvcHtmlString NumericKeypad(NumericKeypadViewModel model)
		{
			// Example: ContainerId "pin" gives a wrapper div "pin_container"; the script fills
			// that wrapper from the template KeypadTemplateId and then binds the keypad widget to
			// "#pin", so the template's output must contain that element.
			string keypadContainerId = model.ContainerId + "_container";

			var touchContainer2 = new TagBuilder("div");
			touchContainer2.GenerateId(keypadContainerId);
			touchContainer2.AddCssClass("height100");

			StringBuilder sb = new StringBuilder();
			// StartValue and MaxLength are written unquoted as JavaScript values, and the id and
			// class values are quoted. Each flag is compared with == true, so only a true value
			// renders true.
			sb.AppendLine("<script type='text/javascript'>")
				.AppendLine("$(function () {")
				.AppendLine("var template = kendo.template($('#" + model.KeypadTemplateId + "').html());")
				.AppendLine("var data = {")
				.AppendLine("startValue: " + model.StartValue + ",")
				.AppendLine("keypadId: '" + model.ContainerId + "',")
				.AppendLine("extraClass: '" + model.ClassExtra + "',")
				.AppendLine("keypadWidth: '" + model.ContainerWidth + "',")
				.AppendLine("maxLength: " + model.MaxLength + ",")
				.AppendLine("alwaysOpen: " + (model.AlwaysOpen == true ? "true" : "false") + ",")
				.AppendLine("renderWindowButtons: false,")
				.AppendLine("isCurrency: " + (model.IsCurrency == true ? "true" : "false") + ",")
				.AppendLine("isNumberWithDecimals: " + (model.IsNumberWithDecimals == true ? "true" : "false") + ",")
				.AppendLine("comVirgula: " + (model.ComVirgula == true ? "true" : "false") + ",")
				.AppendLine("}; //A value in JavaScript/JSON")
				.AppendLine("var result = template(data); //Pass the data to the compiled template")
				.AppendLine("$('#" + keypadContainerId + "').html(result); //display the result")
				.AppendLine("var keypadInit = quabelor.widget.keypad($('#" + model.ContainerId + "'), " + (model.AlwaysOpen == true ? "true" : "false") + ", " + (model.IsCurrency == true ? "true" : "false") + ", " + (model.IsNumberWithDecimals == true ? "true" : "false") + ", false, false, " + (model.ComVirgula == true ? "true" : "false") + ");")
				.AppendLine("$('#" + model.ContainerId + "').data('quabelorKeypadTouch',keypadInit); //objecto para chamar métodos do widget noutro sitio")
				.AppendLine("});")
				.AppendLine("</script>");

			// Wrapper and script go out together, converted as a whole when the keypad sits inside
			// a Kendo client template.
			if (model.ToClientTemplate)
				return MvcHtmlString.Create((touchContainer2.ToString(TagRenderMode.Normal) + sb.ToString()).ToKendoMvcClientTemplate());
			else
				return MvcHtmlString.Create(touchContainer2.ToString(TagRenderMode.Normal) + sb.ToString());
		}


		public MvcHtmlString CurrencyKeypad(CurrencyKeypadViewModel model)
		{

			string keypadContainerId = model.ContainerId + "_container";
			
			var touchContainer2 = new TagBuilder("div");
			touchContainer2.GenerateId(keypadContainerId);
			touchContainer2.AddCssClass("height100");

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("<script type='text/javascript'>")
				.AppendLine("$(function () {")
				.AppendLine("var template = kendo.template($('#" + model.KeypadTemplateId + "').html());")
				.AppendLine("var data = {")
				.AppendLine("startValue: " + model.StartValue + ",")
				.AppendLine("keypadId: '" + model.ContainerId + "',")
				.AppendLine("extraClass: '" + model.ClassExtra + "',")
				.AppendLine("keypadWidth: '" + model.ContainerWidth + "',")
				.AppendLine("maxLength: " + model.MaxLength + ",")
				.AppendLine("alwaysOpen: " + (model.AlwaysOpen == true ? "true" : "false") + ",")
				.AppendLine("isMacauNumkeypad: " + (model.IsMacauNumkeypad == true ? "true" : "false") + ",")
				.AppendLine("renderWindowButtons: false,")
				.AppendLine("}; //A value in JavaScript/JSON")
				.AppendLine("var result = template(data); //Pass the data to the compiled template")
				.AppendLine("$('#" + keypadContainerId + "').html(result); //display the result")
				.AppendLine("var keypadInit = quabelor.widget.keypad($('#" + model.ContainerId + "'), " + (model.AlwaysOpen == true ? "true" : "false") + ", true, false, true);")
				.AppendLine("$('#" + model.ContainerId + "').data('quabelorKeypadTouch',keypadInit); //objecto para chamar métodos do widget noutro sitio")
				.AppendLine("});")
				.AppendLine("</script>");


			if (model.ToClientTemplate)
				return MvcHtmlString.Create((touchContainer2.ToString(TagRenderMode.Normal) + sb.ToString()).ToKendoMvcClientTemplate());
			else
				return MvcHtmlString.Create(touchContainer2.ToString(TagRenderMode.Normal) + sb.ToString());
		}


		public MvcHtmlString NumericUpDown(string containerId, string width, int maxValue = 10000, int minValue = 0, int? startValue = null, bool toClientTemplate = false)
		{
			StringBuilder sb = new StringBuilder();
			// The settings reach the _NumericUpDown partial through ViewData keys, which the
			// partial reads by name; a null startValue is passed as an empty string.
			ViewDataDictionary viewData = new ViewDataDictionary();
			viewData.Add("ContainerId", containerId);
			viewData.Add("ContainerWidth", width);
			viewData.Add("MinValue", minValue);
			viewData.Add("MaxValue", maxValue);
			viewData.Add("StartValue", startValue == null ? "" : startValue.ToString());
			if (toClientTemplate)
				sb.Append(Helper.Partial("_NumericUpDown", viewData).ToHtmlString().ToKendoMvcClientTemplate());
			else
				sb.Append(Helper.Partial("_NumericUpDown", viewData).ToHtmlString());

			return new MvcHtmlString(sb.ToString());
		}


		public MvcHtmlString ListViewTouch<T>(ListPagerOptionsViewModel options) where T : class
		{
			// A null or empty width becomes 100%.
			string width = options.Width == null || options.Width == "" ? "100%" : options.Width;
			string title = options.Title;
			// When options.HtmlAttributes is given, it is the same dictionary that gains
			// data-container-id, so it must not already hold that key, because Add throws on a
			// duplicate.
			var dict = options.HtmlAttributes ?? new Dictionary<string, object>();

			dict.Add("data-container-id", options.ContainerId);

			StringBuilder sb = new StringBuilder();
			sb.Append("<div id='" + options.ContainerId + "' class='quabelor-listview-touch-pager-container quabelor-widget-touch-vertical-pager-container' style='width:" + width + ";'>");
			// Only an empty string skips the heading; a null title still writes an h1 with no
			// text.
			if (title != "") sb.Append("<h1>" + options.Title + "</h1>");

			if (options.ToClientTemplate)
			{
				// The pager partial goes above the list; ContasUtilizador picks both this partial
				// and the matching DataBound pager handler.
				sb.Append(Helper.Partial(options.ContasUtilizador ? "_ListPagerContasUtilizador" : "_ListPager", options).ToHtmlString().ToKendoMvcClientTemplate());

			}
			else
			{
				sb.Append(Helper.Partial(options.ContasUtilizador ? "_ListPagerContasUtilizador" : "_ListPager", options).ToHtmlString());

			}

			var l = Kendo.ListView<T>()
				.Name(options.ListId)
				.TagName("div")
				.DataSource(dataSource =>
				{
					// With no read action, paging and sorting run on the client over data bound
					// elsewhere; otherwise they run on the server through the Read action, with
					// ReadActionDataParametersHandler adding the request data.
					if (options.ReadActionName == null || options.ReadActionName == "")
					{
						dataSource
						.PageSize(options.PageSize)
						.ServerOperation(false)
						.Model(m => m.Id(options.ModelId))
						.Sort(sort =>
						{
							// Sorting is applied only when SortDir is "asc" or "desc", in any
							// case; any other value, or null, leaves the data unsorted.
							if (options.SortDir != null && options.SortDir.ToLower() == "asc")
								sort.Add(options.SortField).Ascending();
							else if (options.SortDir != null && options.SortDir.ToLower() == "desc")
								sort.Add(options.SortField).Descending();
						});
					}
					else
					{
						dataSource
						.PageSize(options.PageSize)
						.ServerOperation(true)
						.Model(m => m.Id(options.ModelId))
						.Sort(sort =>
						{
							if (options.SortDir != null && options.SortDir.ToLower() == "asc")
								sort.Add(options.SortField).Ascending();
							else if (options.SortDir != null && options.SortDir.ToLower() == "desc")
								sort.Add(options.SortField).Descending();
						})
						.Read(read => read.Action(options.ReadActionName, options.ReadControllerName).Data(options.ReadActionDataParametersHandler));
						// The list is blocked from request start to request end. The # of the id
						// selector is written as \# so that it is not read as Kendo template
						// syntax.
						if (options.BlockWidgetDuringRequest)
							dataSource.Events(e => e.RequestStart("function(e){$('\\#" + options.ListId + "').block({ message: null });}").RequestEnd("function(e){$('\\#" + options.ListId + "').unblock();}"));
					}
				})
				.AutoBind(options.AutoBind)
				.ClientTemplateId(options.ClientTemplateId)
				.Events(e => e.DataBound(options.ContasUtilizador == true ? "quabelor.kendo.listPagerHelperContasUtilizador.updatePager" : "quabelor.kendo.listPagerHelper.updatePager"))
				.HtmlAttributes(dict);


			if (options.Selectable)
				l.Selectable();

			// The pager handler is always bound to DataBound, and options.Events can then add more
			// handlers on the same event builder.
			string updatePagerHandler = options.ContasUtilizador == true ? "quabelor.kendo.listPagerHelperContasUtilizador.updatePager" : "quabelor.kendo.listPagerHelper.updatePager";
			if (options.Events != null)
			{
				l.Events(a =>
				{
					a.DataBound(updatePagerHandler);
					options.Events(a);

				});
			}
			else

				l.Events(e => e.DataBound(updatePagerHandler));


			// The list is rendered as a client template when the whole widget is, to match the
			// pager partial above.
			if (options.ToClientTemplate)
			{
				sb.Append(l.ToClientTemplate());
			}
			else
			{
				sb.Append(l);
			}

			sb.Append("<div class='clear'></div>");


			sb.Append("</div>");

			return new MvcHtmlString(sb.ToString());

		}


		public MvcHtmlString ShoppingBasket<T>(Action<GridColumnFactory<T>> columns, ShoppingBasketViewModel options, bool canChangePrice = true, bool showSubsidiado = true, bool showAlterarPreco = true, bool modoRestaurante = false) where T : class
		{
			StringBuilder sb = new StringBuilder();
			string width = options.Width == "" ? "100%" : options.Width;
			string title = options.Title;

			sb.Append("<div id='" + options.BasketContainerId + "' class='shopping-basket-container'>");

			// lista compras
			sb.Append(GridTouch<T>(columns, options));

			// botões
			sb.Append("<div class='shopping-basket-button-container'>" +
					"<div><button type='button' class='edit-quantity k-button'><div class='shopping-basket-button-icon'></div> <span class='shopping-basket-button-text'>" + QuabeLorPages.Alterar_quant + "</span></button></div>" +
					"<div><button type='button' class='edit-price k-button'><div class='shopping-basket-button-icon'></div> <span class='shopping-basket-button-text'>" + QuabeLorPages.Alterar_preco + "</span></button></div>" +
					"<div><button type='button' class='remove-item k-button'><div class='shopping-basket-button-icon'></div> <span class='shopping-basket-button-text'>" + QuabeLorPages.Remover + "</span></button></div>" +
					"<div><button type='button' class='remove-all k-button'><div class='shopping-basket-button-icon'></div> <span class='shopping-basket-button-text'>" + QuabeLorPages.Limpar + "</span></button></div>" +
					"</div>");

			// totais
			sb.Append("<div class='total-container'>" +
					"<div class='total'><div class='nif-checkbox-container'> <input type='checkbox' id='documentocomnif' > " + QuabeLorPages.DocumentoComNIF + " </div>" + QuabeLorPages.Total + ": <span>0</span></div>" +
					"<div class='total-sub'>" + QuabeLorPages.TotalSub_ + " <span>0</span></div>" +
					"</div>");

			sb.Append("</div>");


			if (options.ToClientTemplate)
			{
				// modoRestaurante takes effect only in this branch; the other branch always
				// creates quabelor.widget.shoppingBasket().
				string shoppingBasketWidgetContext = modoRestaurante ? "quabelor.widget.shoppingBasketRestaurant()" : "quabelor.widget.shoppingBasket()";

				// canChangePrice, showSubsidiado and showAlterarPreco are passed as the strings
				// 'true' or 'false', while changeQuantityWithDecimals and comVirgula are passed as
				// JavaScript booleans.
				sb.Append(("<script type='text/javascript'>"
					+ "$('#" + options.BasketContainerId + "').data('quabelorShoppingBasket', " + shoppingBasketWidgetContext + ")"
					+ ";$('#" + options.BasketContainerId + "').data('quabelorShoppingBasket').init({"
					+ "gridId: '#" + options.GridId + "'"
					+ ",basketContainerId: '#" + options.BasketContainerId + "'"
					+ ",canChangePrice: '" + (canChangePrice ? "true" : "false") + "'"
					+ ",showSubsidiado: '" + (showSubsidiado ? "true" : "false") + "'"
					+ ",showAlterarPreco: '" + (showAlterarPreco ? "true" : "false") + "'"
					+ ",changeQuantityWithDecimals: " + (options.ChangeQuantityWithDecimals ? "true" : "false") + ""
					+ ",comVirgula: " + (options.ComVirgula ? "true" : "false") + ""
					+ "});")
					.ToKendoMvcClientTemplate());

				// In this branch the closing script tag also goes through the client-template
				// conversion, unlike the other branch.
				sb.Append("</script>".ToKendoMvcClientTemplate());
			}
			else
			{
				sb.Append(("<script type='text/javascript'>"
					+ "$('#" + options.BasketContainerId + "').data('quabelorShoppingBasket', quabelor.widget.shoppingBasket())"
					+ ";$('#" + options.BasketContainerId + "').data('quabelorShoppingBasket').init({"
					+ "gridId: '#" + options.GridId + "'"
					+ ",basketContainerId: '#" + options.BasketContainerId + "'"
					+ ",canChangePrice: '" + (canChangePrice ? "true" : "false") + "'"
					+ ",showSubsidiado: '" + (showSubsidiado ? "true" : "false") + "'"
					+ ",showAlterarPreco: '" + (showAlterarPreco ? "true" : "false") + "'"
					+ ",changeQuantityWithDecimals: " + (options.ChangeQuantityWithDecimals ? "true" : "false") + ""
					+ ",comVirgula: " + (options.ComVirgula ? "true" : "false") + ""
					+ "});")
					.ToKendoMvcClientTemplate());

				sb.Append("</script>");

			}

			return new MvcHtmlString(sb.ToString());

		}
		#endregion

	}
}
