/*
 * Describes a named keyboard shortcut with an optional title and its key codes.
 */
namespace QuabeLor.Pages.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class ShortcutKey
    {
        public ShortcutKey(string name, params int[] keyCode)
            : this(name, null, keyCode)
        {
        }

        public ShortcutKey(string name, string title, params int[] keyCodeList)
        {
            Name = name;
            Title = title;
            List<int> listOfKeys = new List<int>();
            // With no key codes passed, the list falls back to the single code 49; otherwise the
            // given codes are copied in order.
            if(keyCodeList.Count() == 0)
                listOfKeys.Add(49);
            else
                listOfKeys.AddRange(keyCodeList);
            KeyCodes = listOfKeys;
        }

        public string Name { get; set; }

        public List<int> KeyCodes { get; set; }

        public string Title { get; set; }

    }
}
