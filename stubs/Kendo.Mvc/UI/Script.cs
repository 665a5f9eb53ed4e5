// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): how a widget's
// settings become its init script. Event handlers and template functions are written as raw
// JavaScript, dates as new Date(...), everything else as JSON.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Kendo.Mvc.UI.Fluent.Infrastructure
{
    /// <summary>A piece of JavaScript written as it is (a handler name, a function, a template call).
    /// The Func form is the Razor inline-template form: it is called with null and its text used.</summary>
    public class ClientHandler
    {
        private readonly string code;
        private readonly Func<object, object> template;

        public ClientHandler(string code) { this.code = code; }
        public ClientHandler(Func<object, object> template) { this.template = template; }

        public string Code
        {
            get { return template != null ? Convert.ToString(template(null)) : code; }
        }

        public static ClientHandler TemplateFromElement(string elementId)
        {
            return new ClientHandler("kendo.template(jQuery('#" + elementId + "').html())");
        }
    }

    public static class ScriptSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new RawConverter() }
        };

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        private class RawConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(ClientHandler) || objectType == typeof(DateTime) || objectType == typeof(DateTime?);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (value is DateTime d)
                    writer.WriteRawValue(string.Format("new Date({0},{1},{2},{3},{4},{5},{6})", d.Year, d.Month - 1, d.Day, d.Hour, d.Minute, d.Second, d.Millisecond));
                else
                    writer.WriteRawValue(((ClientHandler)value).Code);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
