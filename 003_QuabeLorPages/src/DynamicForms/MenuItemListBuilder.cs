/*
 * Pairs a menu title with its items; the constructor creates an empty MenuItemBuilder, so Items is
 * never null unless a caller assigns null.
 */
using System;

namespace QuabeLor.Pages.DynamicForms
{
    public class MenuItemListBuilder
    {
        public String Title
        {
            get;
            set;
        }
        public MenuItemBuilder Items
        {
            get;
            set;
        }

        public MenuItemListBuilder(String title)
        {
            Title = title;
            Items = new MenuItemBuilder();
        }
    }
}
