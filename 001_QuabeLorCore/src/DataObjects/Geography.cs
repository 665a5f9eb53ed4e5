/*
 * Declares an empty Geography class in the data objects namespace.
 */
using QuabeLor.Core.Utils;
using Newtonsoft.Json;
using System.Drawing.Imaging;
using System.Web;

namespace QuabeLor.Core.DataObjects
{
    public class Geography
    {
    }
}
