using QuabeLor.Core;
using MioResources;
using System;
using System.Collections.Generic;

namespace QuabeLor.Pages.ViewModels
{
#pragma warning disable CS0436

    /// <summary>
    /// Class ButtonBuilder.
    /// Implements the <see cref="System.Collections.Generic.List{QuabeLor.Pages.ViewModels.Button}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{QuabeLor.Pages.ViewModels.Button}" />
    public class ButtonBuilder : List<Button>
    {
        /// <summary>
        /// Adds if.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="name">The name.</param>
        /// <param name="url">The URL.</param>
        /// <param name="securityKey">The security key.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <param name="imageUrl">The image URL.</param>
        /// <param name="imageOnTop">if set to <c>true</c> [image on top].</param>
        /// <param name="content">The content.</param>
        /// <param name="extraClass">The extra class.</param>
        /// <param name="itemCommand">if set to <c>true</c> [item command].</param>
        /// <param name="itemCommandConfirmBefore">if set to <c>true</c> [item command confirm before].</param>
        /// <param name="itemCommandConfirmMessage">The item command confirm message.</param>
        /// <param name="extraContent">Content of the extra.</param>
        /// <returns>ButtonBuilder.</returns>
        public ButtonBuilder AddIf(bool condition, string name, string url, string securityKey, string clickHandler = "", string imageUrl = "", bool imageOnTop = true, string content = "", string extraClass = "", bool itemCommand = true,
            bool itemCommandConfirmBefore = false, string itemCommandConfirmMessage = "", string extraContent = "")
        {
            // Only a true condition adds the button; either way the builder is returned so calls
            // can be chained.
            if(condition == true) Add(name, url, securityKey, clickHandler, imageUrl, imageOnTop, content, extraClass, itemCommand, itemCommandConfirmBefore, itemCommandConfirmMessage, extraContent);

            return this;
        }

        /// <summary>
        /// Adds the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="url">The URL.</param>
        /// <param name="securityKeys">The security keys.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <param name="imageUrl">The image URL.</param>
        /// <param name="imageOnTop">if set to <c>true</c> [image on top].</param>
        /// <param name="content">The content.</param>
        /// <param name="extraClass">The extra class.</param>
        /// <param name="itemCommand">if set to <c>true</c> [item command].</param>
        /// <param name="itemCommandConfirmBefore">if set to <c>true</c> [item command confirm before].</param>
        /// <param name="itemCommandConfirmMessage">The item command confirm message.</param>
        /// <param name="extraContent">Content of the extra.</param>
        /// <returns>ButtonBuilder.</returns>
        public ButtonBuilder Add(string name, string url, string[] securityKeys, string clickHandler = "", string imageUrl = "", bool imageOnTop = true, string content = "", string extraClass = "",bool itemCommand= true,
            bool itemCommandConfirmBefore = false, string itemCommandConfirmMessage = "", string extraContent = "")
        {
            // An empty or blank content falls back to the name, so every added button shows a
            // label. A null content throws here, because Trim is called on it.
            if (content.Trim() == "") content = name;

            // The first key equal to SemSeguranca skips the permission check; otherwise the whole
            // array goes to CanExecute. An empty array throws on the index, and a button that
            // fails the check is silently left out while the builder is still returned.
            if (securityKeys[0] == "SemSeguranca" || CommonServices.CanExecute(securityKeys))
            {
                var item = new Button { Name = name, Url = url, ImageUrl = imageUrl, ImageOnTop = imageOnTop, Content = content, ClickHandler = clickHandler, ItemCommand = itemCommand, ItemCommandConfirmBefore = itemCommandConfirmBefore, ItemCommandConfirmMessage = itemCommandConfirmMessage,ExtraClass = extraClass, SecurityKeysArray = securityKeys , ExtraContent=extraContent };
                this.Add(item);
            }
            return this;
        }
        /// <summary>
        /// Adds the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="url">The URL.</param>
        /// <param name="securityKey">The security key.</param>
        /// <param name="clickHandler">The click handler.</param>
        /// <param name="imageUrl">The image URL.</param>
        /// <param name="imageOnTop">if set to <c>true</c> [image on top].</param>
        /// <param name="content">The content.</param>
        /// <param name="extraClass">The extra class.</param>
        /// <param name="itemCommand">if set to <c>true</c> [item command].</param>
        /// <param name="itemCommandConfirmBefore">if set to <c>true</c> [item command confirm before].</param>
        /// <param name="itemCommandConfirmMessage">The item command confirm message.</param>
        /// <param name="extraContent">Content of the extra.</param>
        /// <returns>ButtonBuilder.</returns>
        public ButtonBuilder Add(string name, string url, string securityKey, string clickHandler = "", string imageUrl = "", bool imageOnTop = true, string content = "", string extraClass = "", bool itemCommand = true,
            bool itemCommandConfirmBefore = false, string itemCommandConfirmMessage = "", string extraContent = "")
        {
            // The single key is wrapped in a one-element array so it takes the same permission
            // rule as the array overload, including the SemSeguranca bypass.
            var securityArr = new string[] { securityKey };
            Add(name, url, securityArr, clickHandler, imageUrl, imageOnTop, content, extraClass, itemCommand, itemCommandConfirmBefore, itemCommandConfirmMessage, extraContent);
            return this;
        }

    }
#pragma warning restore CS0436
}
