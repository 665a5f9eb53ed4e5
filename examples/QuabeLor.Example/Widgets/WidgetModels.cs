/*
 * Models for the widget example pages. WidgetRow supplies the rows that the Touch, BackOffice and
 * GridColumns actions show, built by its Sample method. WidgetForm is the model that the Forms
 * action fills. WidgetRelatorio is read from the widgets_relatorio table by the report lookup that
 * WidgetsApp registers. WidgetEvento types the Touch page's schedulers. Apart from
 * WidgetRow.Sample, the classes hold only properties.
 */
using Kendo.Mvc.UI;
using QuabeLor.Core.Data;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Enums;
using QuabeLor.Pages.MVC;
using QuabeLor.Pages.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace QuabeLor.Example.Widgets
{
    /// <summary>Uma linha das listas e grelhas das páginas.</summary>
    public class WidgetRow
    {
        /// <summary>
        /// The Touch page's list pager names ID as its ModelId, so this key is what identifies a
        /// row there.
        /// </summary>
        [PrimaryKey]
        public long ID { get; set; }
        public string Nome { get; set; }
        public decimal Preco { get; set; }
        public bool Activo { get; set; }
        public DateTime Data { get; set; }
        public DateTime Hora { get; set; }
        public int Cor { get; set; }
        public double Percentagem { get; set; }
        public YesOrNo Resposta { get; set; }
        /// <summary>
        /// Kept as an int while Resposta holds the enum itself; the attribute ties it to YesOrNo,
        /// and Sample sets it to 1 in every row.
        /// </summary>
        [CForeignKey(typeof(YesOrNo))]
        public int Escolha { get; set; }

        /// <summary>
        /// Builds three rows, for i = 1 to 3, so callers may index 0 to 2: BackOffice takes [1] and
        /// GridColumns takes [0]. The values follow i. For example, i = 2 gives ID 2, Nome "Produto
        /// 2", Preco 3.0, Percentagem 25, hour 10 in Hora, Activo false and Resposta Nao. An odd i
        /// gives Activo true and Sim.
        /// </summary>
        public static List<WidgetRow> Sample()
        {
            return Enumerable.Range(1, 3).Select(i => new WidgetRow
            {
                ID = i,
                Nome = "Produto " + i,
                Preco = 1.5m * i,
                Activo = i % 2 == 1,
                Data = new DateTime(2024, 3, i, 10, 30, 15),
                Hora = new DateTime(2024, 3, i, 8 + i, 0, 0),
                Cor = 0xFF0000,
                Percentagem = 12.5 * i,
                Resposta = i % 2 == 1 ? YesOrNo.Sim : YesOrNo.Nao,
                Escolha = 1
            }).ToList();
        }
    }

    /// <summary>Um evento das agendas.</summary>
    public class WidgetEvento : ISchedulerEvent
    {
        /// <summary>
        /// The Touch page uses this type for both of its schedulers, and the touch one is set to
        /// read from the Widgets controller's Eventos action.
        /// </summary>
        public long ID { get; set; }
        public string Title { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    /// <summary>O modelo da página dos helpers de formulário (Html.Micro&lt;T&gt;()).</summary>
    public class WidgetForm
    {
        [QuabeLor.Core.DataObjects.Key]
        public long ID { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [Display(Name = "Nome")]
        public string Nome { get; set; }

        public string Descricao { get; set; }

        public YesOrNo Resposta { get; set; }

        public bool Activo { get; set; }

        public long refGrupo { get; set; }

        [RGPD("Ficha", 0, true, null)]
        public string Telefone { get; set; }
    }

    /// <summary>Uma linha da grelha de entidades do formulário.</summary>
    public class WidgetLinha : IEntityWidthID
    {
        public long ID { get; set; }
        public string Nome { get; set; }
    }

    /// <summary>Um relatório de uma página (tabela widgets_relatorio).</summary>
    public class WidgetRelatorio : IReport
    {
        /// <summary>
        /// These properties have the same names as the columns that WidgetsApp's report query
        /// selects from widgets_relatorio. That query also orders the results by ID.
        /// </summary>
        public long ID { get; set; }
        public string SecurityKey { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public long refReportGroup { get; set; }
    }

    /// <summary>O modelo da página das colunas de grelha.</summary>
    public class WidgetColumnsPage
    {
        /// <summary>
        /// GridColumns fills Rows from Sample and sets Primeiro to rows[0], so Primeiro is the same
        /// object as the first entry of Rows, not a separate copy.
        /// </summary>
        public List<WidgetRow> Rows { get; set; }
        public WidgetRow Primeiro { get; set; }
    }

    /// <summary>Parâmetros editados com LinkAndEditor.</summary>
    public class WidgetParametros
    {
        [ParameterTooltip("Nome")]
        [NamedItemListAction("Codigos")]
        public string Codigo { get; set; }
    }
}
