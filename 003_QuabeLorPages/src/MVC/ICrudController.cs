/*
 * Partial interface; this part adds only a read-only MainController flag.
 */
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    public partial interface ICrudController
    {
        bool MainController { get; }
    }
}
