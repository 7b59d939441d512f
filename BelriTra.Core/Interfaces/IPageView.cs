/*
 * Declares a page view contract whose content is split into separate regions: feature top and
 * bottom, body, and left and right asides. It also holds a menu string, a meta title, a sort
 * order, an enabled flag, and a nullable parent and publish date.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.Interfaces
{
    public interface IPageView
    {
        Guid PageId { get; set; }
        Guid UserId { get; set; }
        Guid? ParentId { get; set; }
        string Menu { get; set; }
        string Title { get; set; }
        string FeatureTop { get; set; }
        string FeatureBottom { get; set; }
        string Body { get; set; }
        string AsideLeft { get; set; }
        string AsideRight { get; set; }
        string MetaTitle { get; set; }
        string Attribute { get; set; }
        int SortOrder { get; set; }
        bool IsEnabled { get; set; }
        DateTime DateCreated { get; set; }
        DateTime DateUpdated { get; set; }
        DateTime? DatePublished { get; set; }
    }
}
