/*
 * Entity for a journal page owned by a user and grouped by a short label. It holds title, slug,
 * short and full body, publish and expiry dates, tags, feature switches, and view, like and
 * comment counters. The full constructor sets up a new unposted, enabled page with author,
 * comments and pingbacks on, and a Base64 id derived from the current time that ShortLink turns
 * into a /p/ link. ParsedTags splits the stored comma-separated Tags each time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BelriTra.Core.Extensions;

namespace BelriTra.Core.Journal
{
    public class Page : IPage

    {
        /// <summary>
        /// Leaves every property at its default; Entity Framework and MVC model binding can create
        /// instances through it.
        /// </summary>
        public Page()
        {
        }

        public Page(Guid userId, string group, Guid pageId)
        {
            PageId = pageId;
            UserId = userId;
            Group = group;
            // Base64Id comes from the ticks of the local clock through TickBased and ToBase64,
            // while the stored dates below use UTC.
            Base64Id = DateTime.Now.TickBased().ToBase64();
            DateCreated = DateTime.UtcNow;
            DateUpdated = DateTime.UtcNow;
            IsPosted = false;
            IsDisabled = false;
            IsAuthorOn = true;
            IsCommentOn = true;
            IsPingbackOn = true;
        }


        [Key]
        public Guid PageId { get; set; }

        [StringLength(128)]
        public string Base64Id { get; set; }

        public Guid UserId { get; set; }

        [StringLength(30)]
        public string Group { get; set; }

        [Required(ErrorMessage = "Page Title is required!")]
        [StringLength(255)]
        public string Title { get; set; }

        [StringLength(255)]
        [AllowHtml]
        public string Slug { get; set; }

        [StringLength(4000)]
        [AllowHtml]
        public string BodyShort { get; set; }

        /// <summary>
        /// MaxLength with no value lets the column hold the largest size the store allows.
        /// </summary>
        [MaxLength]
        [AllowHtml]
        public string Body { get; set; }

        public string Author { get; set; }

        [Display(Name = "Date Created")]
        public DateTime DateCreated { get; set; }

        [Display(Name = "Date Updated")]
        public DateTime DateUpdated { get; set; }

        [Display(Name = "Publish Date")]
        public DateTime? DatePublished { get; set; }

        [Display(Name = "Expire On")]
        public DateTime? DateExpire { get; set; }

        [StringLength(255)]
        public string Tags { get; set; }

        /// <summary>
        /// Has no setter, so Entity Framework does not map it as a column; change the tags through
        /// Tags.
        /// </summary>
        public List<string> ParsedTags 
        { 
            get
            {
                return Tags.ToListFromDelimited(',');
            }
        }

        [Display(Name = "Comments On")]
        public bool IsCommentOn { get; set; }

        [Display(Name = "Pingback On")]
        public bool IsPingbackOn { get; set; }

        [Display(Name = "Author On")]
        public bool IsAuthorOn { get; set; }

        [Display(Name = "Posted")]
        public bool IsPosted { get; set; }

        [Display(Name = "Disabled")]
        public bool IsDisabled { get; set; }

        [AllowHtml]
        [MaxLength]
        public string Attribute { get; set; }

        [Display(Name = "Views")]
        public long ViewCount { get; set; }

        [Display(Name = "Unique")]
        public long UniqueCount { get; set; }

        [Display(Name = "Like It")]
        public long LikeItCount { get; set; }

        [Display(Name = "Comments")]
        public long CommentCount { get; set; }

        public string ShortLink
        {
            get
            {
                // Returns null when Base64Id is unset, as after the parameterless constructor.
                // Otherwise a Base64Id of "abc" gives "/p/abc", passed through AddRootDomain.
                if (!string.IsNullOrEmpty(Base64Id))
                {
                    return string.Format("/p/{0}", Base64Id).AddRootDomain();
                }
                else
                    return null;
            }
        }

    }
}
