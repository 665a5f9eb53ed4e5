/*
 * Holds the outcome of a card access request: mode, direction, time, free-text value, and an
 * access or canteen result. It turns that outcome into the data part of reply frames. Tipo decides
 * which layout the frame methods produce, and it defaults to Access unless a constructor sets it
 * otherwise. The frame methods hand back the command letter through a ref parameter and return the
 * data string.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.CAN;
using QuabeLor.Core.Hardware.CAN.Enums;
using QuabeLor.Core.Hardware.CAN.Models;
using System;

namespace QuabeLor.Core.Hardware.CAN.Results
{
    public class CanAccessRequestResult
    {
        #region Construtores
        /// <summary>
        /// The other private constructors chain here so Tipo starts as Access before they set their
        /// own fields.
        /// </summary>
        private CanAccessRequestResult() 
        {
            Tipo = CanCardModes.Access;
        }
        public CanAccessRequestResult(AccessResults result)
        {
            Tipo = CanCardModes.Access;
            AccessResult = result;
            Valor = "";
        }
        /// <summary>
        /// Tipo follows the card's mode when the request and its card are present, and falls back
        /// to Access otherwise. With a null req, Sentido keeps its default.
        /// </summary>
        public CanAccessRequestResult(CanAccessRequest req, AccessResults result, string valor, DateTime hora) : this()
        {
            if (req != null)
            {
                Sentido = req.Sentido;
            }
            if (req != null && req.CanCard != null)
                Tipo = req.CanCard.Mode;
            else
                Tipo = CanCardModes.Access;
            AccessResult = result;
            Valor = valor;
            Hora = hora;
        }
        /// <summary>
        /// Sentido is copied from req and then overwritten by the sentido argument, so the argument
        /// always wins.
        /// </summary>
        private CanAccessRequestResult(CanAccessRequest req, AccessResults result, string valor, DateTime hora, AcessoTipos sentido ) : this()
        {
            if (req != null)
            {
                Sentido = req.Sentido;
            }
            if (req != null && req.CanCard != null)
                Tipo = req.CanCard.Mode;
            else
                Tipo = CanCardModes.Access;
            Sentido = sentido;
            AccessResult = result;
            Valor = valor;
            Hora = hora;
        }

        private CanAccessRequestResult(AcessoTipos sentido, DateTime hora) : this()
        {
            Tipo = CanCardModes.Rpnt;
            Sentido = sentido;
            Hora = hora;
        }
        private CanAccessRequestResult(RefeitorioResults result, DateTime hora) : this()
        {
            Tipo = CanCardModes.Refeitorio;
            RefeitorioResult = result;
            Hora = hora;
        }
        #endregion
        #region Propriedades
        public CanCardModes Tipo
        {
            get;
            private set;
        }

        public AcessoTipos Sentido { get; set; }
        private string SentidoToFrame(bool num)
        {
            if (num)
                return ((char)Sentido).ToString() ?? "";
            else
                return ((int)Sentido).ToString();
        }
        public DateTime Hora { get; private set; }
        /// <summary>
        /// Produces three characters whose codes are the hour, minute and second. For example,
        /// 09:30:00 gives codes 9, 30 and 0.
        /// </summary>
        private string HoraToFrame()
        {
            string hora = "";
            hora += ((char)Hora.Hour).ToString();
            hora += ((char)Hora.Minute).ToString();
            hora += ((char)Hora.Second).ToString();
            return hora;
        }

        public string Valor { get; private set; }
        public AccessResults AccessResult { get; private set; }

        private string AccessResultToFrame(bool num)
        {
            if (num)
                return ((char)AccessResult).ToString() ?? "";
            else
                return ((int)AccessResult).ToString();
        }

        /// <summary>
        /// Depends only on RefeitorioResult and ignores AccessResult. JaFezRefeicao still counts as
        /// permitted, and any value outside the listed cases gives false.
        /// </summary>
        public bool Permit
        {
            get
            {
                switch (RefeitorioResult)
                {
                    case RefeitorioResults.Autorizado:
                    case RefeitorioResults.AutorizadoComAlerta:
                    case RefeitorioResults.JaFezRefeicao:
                    case RefeitorioResults.AutorizadoExtra:
                        return true;
                    case RefeitorioResults.NaoAutorizado:
                        return false;
                }
                return false;
            }
        }
        public RefeitorioResults RefeitorioResult { get; set; }
        private string RefeitorioResultToFrame()
        {
            return ((int)RefeitorioResult).ToString();
        }
        #endregion
        #region ToString()
        public override string ToString()
        {
            string str = "CanAccessRequestResult:";
            str += " Tipo:" + Tipo.ToString();
            str += " Sentido:" + Sentido.ToString();
            str += " Hora:" + Hora.ToString();
            str += " AccRes:" + AccessResult.ToString();
            str += " RefRes:" + RefeitorioResult.ToString();
            return str;
        }
        #endregion



        #region Create methods
        public static CanAccessRequestResult Access(AccessResults result)
        {
            return new CanAccessRequestResult(result);
        }
        /// <summary>
        /// Maps the flag to Autorizado or Negado. The private constructor then makes the sentido
        /// argument override the request's direction.
        /// </summary>
        public static CanAccessRequestResult Access(CanAccessRequest req, bool permit, string valor, DateTime hora, AcessoTipos sentido)
        {
            AccessResults res;

            if (permit)
                res = AccessResults.Autorizado;
            else
                res = AccessResults.Negado;

            return new CanAccessRequestResult(req, res, valor, hora, sentido);
        }
        #endregion

        #region Frames
        /// <summary>
        /// Command and data are set together from Tipo. For example, Access with result value 1 and
        /// Valor "X" gives cmd "a" and data "1X", and Rpnt gives "r" with direction digits and
        /// three time characters. Modes not listed give two empty strings.
        /// </summary>
        public string ToFrameMxsM20AndMxsV(ref string cmd)
        {
            switch (Tipo)
            {
                case CanCardModes.Access:
                    cmd = "a";
                    return ToMxsVAccessFrame();
                case CanCardModes.Rpnt:
                case CanCardModes.RpntCartao:
                    cmd = "r";
                    return ToMxsVRpntFrame();
                case CanCardModes.Refeitorio:
                case CanCardModes.RefeitorioCartao:
                    cmd = "n";
                    return ToMxsVRefeitorioFrame();
                default:
                    cmd = "";
                    return "";
            }
        }

        /// <summary>
        /// All five listed modes share command "A" and a single raw result character, so direction,
        /// time and Valor are not sent in this layout.
        /// </summary>
        public string ToFrameMxs4K(ref string cmd)
        {
            switch (Tipo)
            {
                case CanCardModes.Rpnt:
                case CanCardModes.Access:
                case CanCardModes.Refeitorio:
                case CanCardModes.RefeitorioCartao:
                case CanCardModes.RpntCartao:
                    cmd = "A";
                    return ToMxs4KAccessFrame();
                default:
                    cmd = "";
                    return "";
            }
        }

        private string ToMxs4KAccessFrame()
        {
            string strFrame = "";
            strFrame += AccessResultToFrame(true);
            return strFrame;
        }

        private string ToMxsVAccessFrame()
        {
            string strFrame = "";
            strFrame += AccessResultToFrame(false);
            strFrame += Valor;
            return strFrame;
        }
        private string ToMxsVRpntFrame()
        {
            string strFrame = "";
            strFrame += SentidoToFrame(false);
            strFrame += HoraToFrame();
            return strFrame;
        }
        /// <summary>
        /// The canteen result is sent as decimal digits, followed by the three raw time characters.
        /// </summary>
        private string ToMxsVRefeitorioFrame()
        {
            string strFrame = "";
            strFrame += RefeitorioResultToFrame();
            strFrame += HoraToFrame();
            return strFrame;
        }
        #endregion
    }
}
