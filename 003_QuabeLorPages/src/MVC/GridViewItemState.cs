/*
 * Extends the item view model base with one GIState property of type GridViewItemStateType, tagged
 * NotMapped.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using System.Web;

namespace QuabeLor.Pages.MVC
{
    public abstract class GridViewItemState<T, VMT> : ItemViewModelBase<T, VMT>
                        where T : class, new() where VMT : class
    {
        [NotMapped]
        public GridViewItemStateType GIState { get; set; }
    }
}
