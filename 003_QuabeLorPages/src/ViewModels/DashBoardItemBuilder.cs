using System.Collections.Generic;
using QuabeLor.Core;


namespace QuabeLor.Pages.ViewModels
{
    /// <summary>
    /// Class DashBoardItemBuilder.
    /// Implements the <see cref="System.Collections.Generic.List{QuabeLor.Pages.ViewModels.DashBoardItem}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{QuabeLor.Pages.ViewModels.DashBoardItem}" />
    public class DashBoardItemBuilder: List<DashBoardItem>
    {

        /// <summary>
        /// Adds the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="viewUrl">The view URL.</param>
        /// <param name="refDashBoardWidget">The ref dash board widget.</param>
        /// <param name="securityKey">The security key.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The column.</param>
        /// <param name="sizeX">The size x (number of columns)</param>
        /// <param name="sizeY">The size y (number of rows)</param>
        /// <param name="shownByDefault">if set to <c>true</c> [shown by default].</param>
        /// <returns>DashBoardItemBuilder.</returns>
        public DashBoardItemBuilder Add(string id, string name, string viewUrl, long refDashBoardWidget , string securityKey,  int row = 1, int col = 1, int sizeX = 2, int sizeY = 2, bool shownByDefault = false)
        {
            // SemSeguranca skips the permission check; any other key is wrapped in a one-element
            // array and checked, and a widget that fails the check is left out while the builder
            // is still returned. The defaults place a widget at row 1, column 1, two columns wide
            // and two rows tall, hidden by default.
            if (securityKey == "SemSeguranca" || CommonServices.CanExecuteMethod(new[] { securityKey }))
            {
                
                var item = new DashBoardItem { ID = id, Name = name, ViewUrl = viewUrl, refDashBoardWidget = refDashBoardWidget, Row = row, Col = col, SizeX = sizeX, SizeY = sizeY, SecurityKey = securityKey, ShownByDefault = shownByDefault };
                this.Add(item);
            }
            return this;
        }


    }

}
