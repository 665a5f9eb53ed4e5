/*
 * Attribute that has MVC edit the marked property with the MultiSelectAjax template. It passes the
 * read action, controller and data callback to that template through metadata. It also carries
 * foreign-key settings: the related Type, the display property, the method name and the options
 * for a "none" item. Those settings are not written into metadata here.
 */
using QuabeLor.Core.DataObjects;
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CMultiSelectAjax : Attribute, IMetadataAware, IForeignKey {
		private string _DisplayProperty;

		public CMultiSelectAjax() { }

		public CMultiSelectAjax(Type type, string readAction, string readController, string readDataHandlerCallback = null, string displayProperty = null, string placeholder = null, string methodName = null, bool insertItemNone = true, object itemNoneID = null) {
			this.ReadAction = readAction;
			this.ReadController = readController;
			this.ReadDataHandlerCallback = readDataHandlerCallback;
			this.Type = type;
			this.DisplayProperty = displayProperty;
			this.MethodName = methodName;
			this.InsertItemNone = insertItemNone;
			this.ItemNoneID = itemNoneID;
		}
		public Type Type { get; set; }
		/// <summary>
		/// When the stored value is null or empty, the getter returns the DisplayName attribute
		/// declared on Type itself, or an empty string. Type must be set for this fallback.
		/// </summary>
		public string DisplayProperty {
			get {
				if (string.IsNullOrEmpty(_DisplayProperty)) {
					DisplayNameAttribute dAttr = this.Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault() as DisplayNameAttribute;
					return dAttr != null ? dAttr.DisplayName : "";
				}
				else return _DisplayProperty;
			}
			set {
				_DisplayProperty = value;
			}
		}
		public string MethodName { get; set; }
		public bool InsertItemNone { get; set; }
		public string ReadAction { get; set; }
		public string ReadController { get; set; }
		public string ReadDataHandlerCallback { get; set; }
		public object ItemNoneID { get; set; }
		public string ItemNoneText { get; set; }

		/// <summary>
		/// AdditionalValues.Add throws if a key already exists, so each metadata object must pass
		/// through here once.
		/// </summary>
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "MultiSelectAjax";
			metadata.AdditionalValues.Add("ReadAction", ReadAction);
			metadata.AdditionalValues.Add("ReadController", ReadController);
			metadata.AdditionalValues.Add("ReadDataHandlerCallback", ReadDataHandlerCallback);
		}
	}
}
