/*
 * Attribute that has MVC edit the marked property with the ComboBoxAjax template. It passes the
 * read action, controller and data callback to that template through metadata. It also holds
 * foreign-key settings: the related Type, the display property, the method name and the options
 * for a "none" item. Those settings are not written to metadata here.
 */
using QuabeLor.Core.DataObjects;
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC {
	public class CComboBoxAjax : Attribute, IMetadataAware, IForeignKey {
		private string _displayProperty;


		public CComboBoxAjax() { }

		public CComboBoxAjax(Type type, string readAction, string readController, string readDataHandlerCallback = null, string displayProperty = null, string placeholder = null, string methodName = null, bool insertItemNone = true, object itemNoneID = null) {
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
		/// An explicitly set, non-empty value wins. Otherwise the getter uses the DisplayName
		/// attribute declared directly on Type, or an empty string when there is none. Type must be
		/// non-null for that fallback.
		/// </summary>
		public string DisplayProperty {
			get {
                if (!string.IsNullOrEmpty(_displayProperty)) return _displayProperty;
                else
                {
                    DisplayNameAttribute dAttr = (DisplayNameAttribute)this.Type.GetCustomAttributes(typeof(DisplayNameAttribute), false).FirstOrDefault();
                    return dAttr != null ? dAttr.DisplayName : "";
                }
            }
			set {
				_displayProperty = value;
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
		/// AdditionalValues.Add throws on a duplicate key, so this must run only once for a given
		/// metadata object.
		/// </summary>
		public void OnMetadataCreated(ModelMetadata metadata) {
			metadata.TemplateHint = "ComboBoxAjax";
			metadata.AdditionalValues.Add("ReadAction", ReadAction);
			metadata.AdditionalValues.Add("ReadController", ReadController);
			metadata.AdditionalValues.Add("ReadDataHandlerCallback", ReadDataHandlerCallback);
		}
	}
}
