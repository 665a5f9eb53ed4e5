/*
 * JsonResult that writes Data with JavaScriptSerializer and registers ExtensionJsonConverter. The
 * length limit is raised to Int32.MaxValue unless MaxJsonLength is set.
 */
using System;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace QuabeLor.Pages.MVC
{
    public class CustomJsonResult : JsonResult
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Local
        };

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var response = context.HttpContext.Response;

            // The content type is always application/json, whatever ContentType holds.
            response.ContentType = "application/json";

            if (ContentEncoding != null)
            {
                response.ContentEncoding = ContentEncoding;
            }

            // Null Data leaves the response body empty.
            if (Data != null)
            {
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                serializer.MaxJsonLength = MaxJsonLength.GetValueOrDefault(Int32.MaxValue);
                serializer.RegisterConverters(new[] { new ExtensionJsonConverter() });
                response.Write(serializer.Serialize(Data));
            }
        }

    }
}
