/*
 * Tags entity properties with the views they belong to, and offers static reflection helpers that
 * sort a type's public properties by those tags. One helper lists columns tied to a given view,
 * one lists properties with no tag, and one lists properties to persist. Each attribute instance
 * stores a parsed list of view names, a grid order, a consult flag and an optional label; the
 * nested classes only hold name constants to pass in. Labels come from a DisplayAttribute or from
 * the MioResources.Strings resources of a supplied assembly, falling back to the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;

namespace QuabeLor.Core.DataObjects
{
	public class RGPDAttribute : Attribute
	{
		public class Modulos
		{
			public const string Gestor = "Gestor";
		}

		public class VistasPrincipais
		{
			public const string Utilizadores = "Utilizadores";
			public const string UtilizadorIdentificacao = "UtilizadorIdentificacao";
			public const string Terceiros = "Terceiros";
			public const string TerceiroIdentificacao = "TerceiroIdentificacao";

			#region Relatórios

			public const string Relatorio_Utilizadores_AlunosPorEscalao = "Utilizadores » Alunos por escalão";
			public const string Relatorio_Utilizadores_AlunosComApoio = "Utilizadores » Alunos com apoio";
			public const string Relatorio_Utilizadores_AlunosPorTurma = "Utilizadores » Alunos por turma";
			public const string Relatorio_Utilizadores_UtilizadoresPorGrupo = "Utilizadores » Utilizadores por grupo";

			public const string Relatorio_Refeicoes_RefeicoesAnuladas = "Refeições » Refeições anuladas";
			public const string Relatorio_Refeicoes_RefeicoesServidas = "Refeições » Refeições servidas";
			public const string Relatorio_Refeicoes_RefeicoesAgendadasEConsumidasPorAluno = "Refeições » Refeições agendadas e consumidas por aluno";
			public const string Relatorio_Refeicoes_RefeicoesNaoServidas = "Refeições » Refeições não servidas";
			public const string Relatorio_Refeicoes_AgendamentoEConsumoPorUtilizador = "Refeições » Agendamento e consumo por utilizador";

			public const string Relatorio_MovimentosSuplementos_Custo = "Movimentos - Suplementos » Custo";
			public const string Relatorio_MovimentosSuplementos_CustoDetalhe = "Movimentos - Suplementos » Custo (detalhe)";
			public const string Relatorio_MovimentosSuplementos_ProdutosVendidosPorUtilizador = "Movimentos - Suplementos » Produtos vendidos por utilizador";
			public const string Relatorio_MovimentosSuplementos_Quantidade = "Movimentos - Suplementos » Quantidade";
			public const string Relatorio_MovimentosSubsidio_ResumoContaSubsidiada = "Movimentos - Subsídio » Resumo conta subsidiada";
			public const string Relatorio_MovimentosSubsidio_Custo = "Movimentos - Subsídio » Custo";
			public const string Relatorio_MovimentosSubsidio_SaldoContaSubsidiada = "Movimentos - Subsídio » Saldo conta subsidiada";
			public const string Relatorio_MovimentosArtigosApoio_Custo = "Movimentos - Artigos de apoio » Custo";
			public const string Relatorio_MovimentosArtigosApoio_Quantidade = "Movimentos - Artigos de apoio » Quantidade";

			public const string Relatorio_Movimentos_NotasCredito = "Movimentos » Notas de crédito";

			public const string Relatorio_Financeiro_DividaDadosPessoais = "Financeiro » Divida (Dados pessoais))";
			public const string Relatorio_Financeiro_UtilizadoresAlunosComSubsidio = "Financeiro » Utilizadores - Alunos com subsidio";
			public const string Relatorio_Financeiro_UtilizadoresUtilizadoresComCredito = "Financeiro » Utilizadores com crédito";
			#endregion
		}

		public class Vistas
		{
			public const string UtilizadorLista = "UtilizadorLista";
			public const string UtilizadorDadosPessoais = "UtilizadorDadosPessoais";
			public const string UtilizadorAcessosSaidas = "UtilizadorAcessosSaidas";
			public const string UtilizadorConfiguracoesCompras = "UtilizadorConfiguracoesCompras";
			public const string UtilizadorConfiguracoesEscaloes = "UtilizadorConfiguracoesEscaloes";
			public const string UtilizadorFiliacaoEE = "UtilizadorFiliacaoEE";
			public const string UtilizadorFiliacaoPai = "UtilizadorFiliacaoPai";
			public const string UtilizadorFiliacaoMae = "UtilizadorFiliacaoMae";
			public const string FornecedorDadosPessoais = "FornecedorDadosPessoais";
			public const string FornecedorDadosMorada = "FornecedorDadosMorada";
			public const string ClienteDadosPessoais = "ClienteDadosPessoais";
			public const string ClienteDadosMorada = "ClienteDadosMorada";
			public const string TerceiroLista = "TerceiroLista";
			public const string Relatorios = "Relatorios";
		}

		/// <summary>
		/// vistas is a comma-separated list: "A, B" becomes ["A","B"] after trimming, while null or
		/// whitespace gives an empty list, so the attribute then matches no view.
		/// </summary>
		public RGPDAttribute(string vistas, int ordemSearchGrid = 0, bool quabelorPodeConsultar = false, string nome = null)
		{
			if (!string.IsNullOrWhiteSpace(vistas))
				this._Vistas = vistas.Split(',').Select(x => x.Trim()).ToList();
			else
				this._Vistas = new List<string>();
			this._OrdemSearchGrid = ordemSearchGrid;
			this._QuabelorPodeConsultar = quabelorPodeConsultar;
			this._Nome = nome;
		}

		/// <summary>
		/// Attribute usages can only pass constants, so these overloads let a property give just
		/// the views with an order or a flag. Each forwards to the full constructor with defaults
		/// for the rest.
		/// </summary>
		public RGPDAttribute(string vistas, int ordemSearchGrid = 0) : this(vistas, ordemSearchGrid, false, null)
		{
		}

		public RGPDAttribute(string vistas, bool quabelorPodeConsultar = false) : this(vistas, 0, quabelorPodeConsultar, null)
		{
		}

		public RGPDAttribute(string vistas) : this(vistas, 0, false, null)
		{
		}

		/// <summary>
		/// Filled by the constructor; this list is what every static helper below matches a view
		/// against.
		/// </summary>
		public List<string> _Vistas { get; set; }
		public int _OrdemSearchGrid { get; set; }
		public bool _QuabelorPodeConsultar { get; set; }
		public string _Nome { get; set; }

		public static string GetDisplayName(string name, Assembly assembly, string ifNotFound = "")
		{
			// A null or empty fallback means the name itself is returned when no resource string
			// exists.
			if (string.IsNullOrEmpty(ifNotFound))
				ifNotFound = name;

			var rm = new ResourceManager("MioResources.Strings", assembly);
			// A key missing from the resources yields null from GetString, so the fallback is
			// used.
			return rm.GetString(name) ?? ifNotFound;
		}

		public static string GetDisplayName(PropertyInfo prp, Assembly assembly)
		{

			var attrDspNameArr = prp.GetCustomAttributes(true);
			var attrDsp = attrDspNameArr.FirstOrDefault(p => p is DisplayAttribute) as DisplayAttribute;
			// A DisplayAttribute with a Name takes precedence; GetName resolves it through the
			// attribute's ResourceType when one is set.
			if (attrDsp != null && !string.IsNullOrEmpty(attrDsp.Name))
				return attrDsp.GetName();

			ResourceManager rm = new ResourceManager("MioResources.Strings", assembly);
			// Otherwise the property name serves both as the resource key and as the fallback.
			return rm.GetString(prp.Name) ?? prp.Name;
		}

		public static string GetOrdem(PropertyInfo prp)
		{
			var attribute = prp.GetCustomAttributes(true).FirstOrDefault(p => p is RGPDAttribute) as RGPDAttribute;

			// The order is returned as text, and a property without the attribute gives an empty
			// string rather than "0".
			if (attribute != null)
				return attribute._OrdemSearchGrid.ToString();

			return "";
		}

		public static PropertyInfo GetPropertyInfo<T>(string propertyName)
		{
			// Returns null when T has no public property of that name.
			return typeof(T).GetProperty(propertyName);
		}

		public static bool QuabelorPodeConsutlar<T>(string vista)
		{
			var props = typeof(T).GetProperties();
			// True when at least one property's attribute lists the view and has the consult flag
			// set; for example, an attribute listing "X, Y" with the flag true makes view "X"
			// return true.
			return props.Any(prop => prop.GetCustomAttributes(true).Any(attr =>
			{
				RGPDAttribute rgpdAttr = attr as RGPDAttribute;
				return !(attr is NotMapped) && rgpdAttr != null && rgpdAttr._Vistas.Contains(vista) && rgpdAttr._QuabelorPodeConsultar;
			}));
		}

		/// <summary>
		/// Shared by the two public overloads below, which differ only in how a column's label is
		/// produced.
		/// </summary>
		private static List<string> GetColunasComDadosPessoais<T>(string vista, Func<PropertyInfo, string> getColumnFunc)
		{

			List<string> res = new List<string>();

			// A null label function yields an empty list rather than an exception.
			if (getColumnFunc == null)
				return res;

			var props = typeof(T).GetProperties();

			foreach (var prop in props)
			{
				var atrs = prop.GetCustomAttributes(true);
				foreach (var attr in atrs)
				{
					var rgpdAttr = attr as RGPDAttribute;
					// Matching is exact and case-sensitive against the trimmed names parsed by the
					// constructor.
					if (!(attr is NotMapped) && rgpdAttr != null && rgpdAttr._Vistas.Contains(vista))
					{
						// A set _Nome overrides the label, so a Phone property tagged with nome
						// "Contact number" adds "Contact number" instead of "Phone" or its display
						// name.
						if (rgpdAttr._Nome != null)
							res.Add(rgpdAttr._Nome);
						else
							res.Add(getColumnFunc(prop));
					}
				}
			}
			return res;
		}

		public static List<string> GetDescricaoColunasComDadosPessoais<T>(string vista, Assembly assembly)
		{
			// Labels each column through GetDisplayName, reading resources from the given
			// assembly.
			return GetColunasComDadosPessoais<T>(vista, p => GetDisplayName(p, assembly));
		}

		public static List<string> GetColunasComDadosPessoais<T>(string vista)
		{
			// Labels each column by its property name.
			return GetColunasComDadosPessoais<T>(vista, p => p.Name);
		}

		/// <summary>
		/// Lists properties carrying neither RGPDAttribute nor NotMapped, whatever views the
		/// attribute names: properties Id, Name tagged and Temp NotMapped give just Id.
		/// </summary>
		public static List<string> GetColunasSemDadosPessoais<T>()
		{

			List<string> res = new List<string>();
			var props = typeof(T).GetProperties();

			foreach (var prop in props)
			{
				var atrs = prop.GetCustomAttributes(true); ;

				if (atrs.Any(attr => attr is RGPDAttribute || attr is NotMapped)) //se for das rgpd ou nao mapeada por que é para guardar nao deve ser listada esta o que restar
					continue;

				res.Add(prop.Name);
			}
			return res;
		}

		/// <summary>
		/// Returns properties to persist: NotMapped ones are dropped, untagged ones are kept, and a
		/// tagged one is kept only if one of the given views appears in its list.
		/// </summary>
		public static List<PropertyInfo> GetColunasToSave<T>(List<string> vistas = null)
		{
			List<PropertyInfo> res = new List<PropertyInfo>();

			if (vistas == null)
				vistas = new List<string>();

			var props = typeof(T).GetProperties();

			foreach (var prop in props)
			{
				var atrs = prop.GetCustomAttributes(true);

				if (atrs.Any(attr => attr is NotMapped))  //nao mapeada por que é para guardar nao deve ser listada esta o que restar
					continue;

				// With views ["A"], a property tagged "A,B" is kept and one tagged "C" is skipped;
				// with a null or empty list every tagged property is skipped.
				if (atrs.Any(attr =>
				{
					RGPDAttribute attribute = attr as RGPDAttribute;
					return attribute != null && !vistas.Any(x => attribute._Vistas.Contains(x));
				}))
				{
					continue;
				}

				res.Add(prop);
			}

			return res;
		}
	}
}
