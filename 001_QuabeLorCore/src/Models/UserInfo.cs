using System;
using System.Collections.Generic;
using System.Web;


namespace QuabeLor.Core.Models
{
    /// <summary>
    /// Class used for auth with external services.
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// Login name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// Class used as surrogate of the QuabeLor Status
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Groups starts as an empty list so callers can enumerate it without checking for null.
        /// </summary>
        public UserInfo()
        {
            Groups = new List<string>();
        }

        public string LoginQuabelor { get; set; }

        /// <summary>
        /// User primary key.
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Unique name of the user.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Full name of the user.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// User email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Email de utilizador.
        /// </summary>
        public string EmailUtilizador { get; set; }

        /// <summary>
        /// List of the groups to which the user belongs.
        /// </summary>
        public virtual IEnumerable<string> Groups { get; set; }

        /// <summary>
        /// Numero do Cartão
        /// </summary>
        public long CardNumber { get; set; }

        /// <summary>
        /// Tipo de Utilizador.
        /// </summary>
        public int Tipo { get; set; }

        /// <summary>
        /// Numero de Processo
        /// </summary>
        public long ProcessNumber { get; set; }

        /// <summary>
        /// Referência da imagem do utilizador.
        /// </summary>
        public long refImagem { get; set; }

        /// <summary>
        /// Primary key do Operador.
        /// </summary>
        public Nullable<long> OperadorId { get; set; }

        /// <summary>
        /// Primary key da Entidade.
        /// </summary>
        public Nullable<long> EntidadeID { get; set; }

        /// <summary>
        /// Nome da máquina da estação/utilizador.
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// LDAP Login
        /// </summary>
        public bool LDAPLogin { get; set; }

        /// <summary>
        /// Contribuinte da escola
        /// </summary>
        public string NContribuinte { get; set; }

        /// <summary>
        /// ID do ano letivo
        /// </summary>
        public long AnoLetivoID { get; set; }
        
        /// <summary>
        /// Virtual so derived user types can restrict this; the base type always allows it.
        /// </summary>
        public virtual bool PodeAnularRefeicoes()
        {
            return true;
        }

        /// <summary>
        /// The verbatim string keeps its line breaks and indentation and shows the \n marks
        /// literally; a null or empty Name appears as NULL/EMPTY.
        /// </summary>
        public override string ToString()
        {
            return $@"UserInfo: UserId={UserId}, \n
                                            Name={(string.IsNullOrEmpty(Name) ? "NULL/EMPTY" : Name)}, \n
                                            OperadorId={(!OperadorId.HasValue ? "NULL" : OperadorId.GetValueOrDefault().ToString())} \n";
        }
    }
}
