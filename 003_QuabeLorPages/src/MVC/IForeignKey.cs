/*
 * Describes a foreign-key field: its target Type, display property and method name, plus an
 * optional "none" item with its own id and text. OnMetadataCreated receives the model metadata.
 */
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    public interface IForeignKey
    {
        string DisplayProperty { get; set; }

        string MethodName { get; set; }

        void OnMetadataCreated(ModelMetadata metadata);

        System.Type Type { get; set; }

        bool InsertItemNone { get; set; }

        object ItemNoneID { get; set; }

        string ItemNoneText { get; set;  }
    }
}
