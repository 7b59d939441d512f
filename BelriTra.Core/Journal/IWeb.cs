/*
 * Declares a web content contract close to IPage. It drops Base64Id and adds Menu and ParentMenu
 * as plain strings, whereas IMenu links parents by a nullable Guid.
 */
using System;


namespace BelriTra.Core.Journal
{
    public interface IWeb
    {
        Guid WebId { get; set; }
        Guid UserId { get; set; }
        string Group { get; set; }
        string Menu { get; set; } 
        string ParentMenu { get; set; } 
        string Title { get; set; } 
        string Slug { get; set; } 
        string BodyShort { get; set; } 
        string Body { get; set; } 
        DateTime DateCreated { get; set; }
        DateTime DateUpdated { get; set; } 
        DateTime? DatePublished { get; set; } 
        DateTime? DateExpire { get; set; } 
        bool IsPosted { get; set; } 
        bool IsDisabled { get; set; } 
        /// <summary>
        /// These counters are non-nullable longs, so they start at zero rather than null.
        /// </summary>
        long ViewCount { get; set; }
        long UniqueCount { get; set; } 
        long LikeItCount { get; set; } 
        long CommentCount { get;set; } 

    }
}
