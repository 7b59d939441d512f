/*
 * Declares a journal entry contract. It has a Guid id and a separate Base64Id string, an owner, a
 * title, a slug, short and full bodies, an author, and tags. It also has switches for comments,
 * pingbacks, author display, posting and disabling, plus long counters for views, unique views,
 * approvals and comments.
 */
using System;



namespace BelriTra.Core.Interfaces
{
    public interface IJournal
    {
        Guid JournalId { get; set; }
        string Base64Id { get; set; }
        Guid UserId { get; set; }
        string Title { get; set; }
        string Slug { get; set; }
        string BodyShort { get; set; }
        string Body { get; set; }
        string Author { get; set; }
        DateTime DateCreated { get; set; }
        DateTime DateUpdated { get; set; }
        /// <summary>
        /// Only the publish and expiry dates are nullable; the creation and update dates always
        /// hold a value.
        /// </summary>
        DateTime? DatePublished { get; set; }
        DateTime? DateExpire { get; set; }
        string Source { get; set; }
        string Tags { get; set; }
        bool IsCommentOn { get; set; }
        bool IsPingbackOn { get; set; }
        bool IsAuthorOn { get; set; }
        bool IsPosted { get; set; }
        bool IsDisabled { get; set; }
        /// <summary>
        /// Comments and Files are single strings here, not collections.
        /// </summary>
        string Comments { get; set; }
        string Files { get; set; }
        string Attribute { get; set; }
        long ViewCount { get; set; }
        long UniqueCount { get; set; }
        long OkCount { get; set; }
        long NotOkCount { get; set; }
        long CommentCount { get; set; }

    }


}
