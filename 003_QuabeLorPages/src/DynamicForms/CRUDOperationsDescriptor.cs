/*
 * Collects the routing for a form's operations. Read, create, update and delete each get a
 * controller, an action, route values and a data-handler name. The create, edit and visualizar
 * views each get a controller, an action and route values, and the edit view also gets a data
 * handler. DefaultController sits beside them, but nothing in this class falls back to it. Only
 * the action names have defaults; controllers, route values and handlers start as null.
 */
using System;

namespace QuabeLor.Pages.DynamicForms
{
    public class CRUDOperationsDescriptor
    {
        /// <summary>
        /// Create and Update both default to the action "Update", and CreateView and EditView both
        /// default to "EditView". A create request and an edit view therefore share actions with
        /// update and the create view until a caller sets them apart.
        /// </summary>
        public CRUDOperationsDescriptor()
        {
            ReadAction = "Read";
            CreateAction = "Update";
            UpdateAction = "Update";
            DeleteAction = "Delete";
            EditViewAction = "EditView";
            CreateViewAction = "EditView";
            VisualizarViewAction = "VisualizarView";
        }
        /// <summary>
        /// Stored only; the per-operation controller properties stay null even when this is set.
        /// </summary>
        public String DefaultController
        {
            get;
            set;
        }

        //Read Setup
        public String ReadController
        {
            get;
            set;
        }
        public String ReadAction
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as object, so any value fits here and no shape is enforced by this class; the same
        /// holds for the other route-value properties.
        /// </summary>
        public object ReadRouteValues
        {
            get;
            set;
        }

        public String ReadDataHandler
        {
            get;
            set;
        }

        //Create Setup
        public String CreateController
        {
            get;
            set;
        }
        public String CreateAction
        {
            get;
            set;
        }

        public object CreateRouteValues
        {
            get;
            set;
        }

        public String CreateDataHandler
        {
            get;
            set;
        }

        //Update Setup
        public String UpdateController
        {
            get;
            set;
        }
        public String UpdateAction
        {
            get;
            set;
        }

        public object UpdateRouteValues
        {
            get;
            set;
        }

        public String UpdateDataHandler
        {
            get;
            set;
        }

        //Delete Setup
        public String DeleteController
        {
            get;
            set;
        }
        public String DeleteAction
        {
            get;
            set;
        }
        public object DeleteRouteValues
        {
            get;
            set;
        }

        public String DeleteDataHandler
        {
            get;
            set;
        }

        //Create View Setup
        public String CreateViewController
        {
            get;
            set;
        }
        public String CreateViewAction
        {
            get;
            set;
        }

        public object CreateViewRouteValues
        {
            get;
            set;
        }

        //EDIT VIEW
        public String EditViewController
        {
            get;
            set;
        }
        public String EditViewAction
        {
            get;
            set;
        }

        public object EditRouteValues
        {
            get;
            set;
        }

        public String EditDataHandler
        {
            get;
            set;
        }

        //VISUALIZAR Setup
        public String VisualizarViewController
        {
            get;
            set;
        }
        public String VisualizarViewAction
        {
            get;
            set;
        }
    }
}
