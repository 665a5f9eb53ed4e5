/*
 * Plain data holder for an available application: name, ID, folder name and a flag for local
 * extraction.
 */
using System;

namespace QuabeLor.Core.Updates
{
    public class WSAplicacaoDisponivel
    {
        public String ApplicationName { get; set; }
        public String ApplicationID { get; set; }
        public String FolderName { get; set; }
        public Boolean ExtractedLocaly { get; set; }
    }
}
