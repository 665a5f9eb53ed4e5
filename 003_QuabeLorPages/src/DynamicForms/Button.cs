/*
 * Plain data holder for a button: display text, tooltip, target, a ButtonType and a security key,
 * with no behavior of its own.
 */
using System;
using QuabeLor.Core;
namespace QuabeLor.Pages.DynamicForms
{
    public class Button
    {
        public String Text
        {
            get;
            set;
        }
        public String ToolTip
        {
            get;
            set;
        }
        public String SecurityKey
        {
            get;
            set;
        }
        public String Target
        {
            get;
            set;
        }

        public ButtonType Type
        {
            get;
            set;
        }
    }
}
