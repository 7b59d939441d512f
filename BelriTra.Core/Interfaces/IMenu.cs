/*
 * Declares a menu item contract with a nullable parent id, an owner, text, action, controller and
 * area names, a URL, and a nullable sort order and new-window flag.
 */
using System;


namespace BelriTra.Core.Interfaces
{

    public interface IMenu
    {
        Guid MenuId { get; set; }
        Guid? ParentId { get; set; }
        Guid UserId { get; set; }
        string Text { get; set; }
        string ActionName { get; set; }
        string ControllerName { get; set; }
        string AreaName { get; set; }
        string Url { get; set; }
        int? SortOrder { get; set; }
        bool? IsNewWindow { get; set; }
    }
}
