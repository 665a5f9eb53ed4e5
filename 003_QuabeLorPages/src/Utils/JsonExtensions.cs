/*
 * Adds JSON helpers for MVC results that serialize and deserialize with embedded type names, so
 * objects come back as their concrete types.
 */
using System.Web.Mvc;
using Newtonsoft.Json;

namespace QuabeLor.Pages.Utils
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The receiver is not used; a new JsonResult is returned whose Data is already a
        /// serialized JSON string.
        /// </summary>
        public static JsonResult WithSerializedData(this JsonResult jsonResult, object data)
        {
            return new JsonResult()
            {
                Data = JsonConvert.SerializeObject(data, new JsonSerializerSettings {
                    TypeNameHandling = TypeNameHandling.All
                })
            };
        }

        /// <summary>
        /// Expects Data to hold a JSON string such as WithSerializedData produces, read with the
        /// same type-name settings.
        /// </summary>
        public static T DeserializeJson<T>(this JsonResult result)
        {
            return JsonConvert.DeserializeObject<T>(result.Data.ToString(), new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            });
        }
    }
}
