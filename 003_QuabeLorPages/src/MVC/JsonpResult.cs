/*
 * Writes Data as a JSONP script: the request's "callback" parameter, then the object serialized by
 * Json.NET inside parentheses.
 */
using Newtonsoft.Json;
using System;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    public class JsonpResult : ActionResult
    {
        public object Data { get; set; }

        public JsonpResult(object data)
        {
            Data = data;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            var response = context.HttpContext.Response;
            var callback = context.HttpContext.Request.Params["callback"];

            response.ContentType = "application/javascript";
            // A missing callback concatenates as empty, leaving only the parenthesized JSON.
            response.Write(callback + "(" + JsonConvert.SerializeObject(Data) + ")");
        }
    }
}
