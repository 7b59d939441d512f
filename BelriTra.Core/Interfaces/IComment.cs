/*
 * Declares a comment contract: ids for the comment, its source and its reply target, the title and
 * body, and the author's name, email and IP. It also has submit and answer dates, display, admin
 * and answered flags, and nullable approval counters.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.Interfaces
{
    public interface IComment
    {
        Guid CommentId { get; set; }
        Guid SourceId { get; set; }
        /// <summary>
        /// Unlike IContactUI's ReplyToId, this one is not nullable.
        /// </summary>
        Guid ReplyToId { get; set; }
        string Title { get; set; }

        string Body { get; set; }
        string Author { get; set; }
        string Author_Email { get; set; }
        string Author_IP { get; set; }
        string Attribute { get; set; }
        DateTime DateSubmitted { get; set; }
        DateTime DateAnswered { get; set; }
        bool IsDisplayed { get; set; }
        bool IsAdminPost { get; set; }
        bool IsAnswered { get; set; }
        long? OkCount { get; set; }
        long? NotOkCount { get; set; }

    }
    
}
