using System;

namespace QuabeLor.Core.Extensions
{

    /// <summary>
    /// Contém métodos extensão para facilitar o uso de <see cref="TimeSpan"/>.
    /// </summary>
    public static class TimeSpanExtensions
    {

        /// <summary>
        /// Escreve o TimeSpan como uma string expressando as menores unidades do
        /// TimeSpan que sejam maiores que 0.
        /// 
        /// Ex.:
        /// TimeSpan.FromSeconds(30).ToHumanTimeString() => "30 segundos"
        /// TimeSpan.FromSeconds((30*60 + 5.123)).ToHumanTimeString() => "30 minutos"
        /// </summary>
        /// <returns>Timespan formatado em string.</returns>
        /// <param name="span">Timespan.</param>
        /// <param name="significantDigits">Digitios signitificantes que deveriam manter.</param>
        public static string ToHumanTimeString(this TimeSpan span, int significantDigits = 3)
        {
            // With the default of 3 the format is "G3", so at most three significant digits are
            // shown.
            var format = "G" + significantDigits;

            // Only the largest unit is shown and its component is used, not the total: 1h59m gives
            // "1 hora".
            return span.TotalMilliseconds < 1000 ? GetValorFormatado(span.Milliseconds, format, "milisegundo")
                : span.TotalSeconds < 60 ? GetValorFormatado(span.Seconds, format, "segundo")
                : span.TotalMinutes < 60 ? GetValorFormatado(span.Minutes, format, "minuto")
                : span.TotalHours < 24 ? GetValorFormatado(span.Hours, format, "hora")
                : GetValorFormatado(span.Days, format, "dia");
        }

        private static string GetValorFormatado(double valor, string format, string tipo)
        {
            // Adds "s" to every value other than 1, including 0, e.g. "0 milisegundos".
            return string.Format("{0} {1}{2}", valor.ToString(format), tipo, valor == 1 ? "" : "s");
        }
    }
}
