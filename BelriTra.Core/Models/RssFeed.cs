using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Models
{
    public class RssFeed
    {
        [Key]
        public Guid RssFeedId { get; set; }
        public Guid UserId { get; set; }
        [StringLength(255)]
        public string Title { get; set; }
        /// <summary>
        /// AllowHtml on Link and Description lets MVC model binding accept values containing markup
        /// without a request-validation error.
        /// </summary>
        [StringLength(255)]
        [AllowHtml]
        public string Link { get; set; }
        [AllowHtml]
        public string Description { get; set; }
        [StringLength(255)]
        public string Author { get; set; }
        [StringLength(255)]
        public string Category { get; set; }
        [StringLength(255)]
        public string Language { get; set; }
        public DateTime PubDate { get; set; }
        [StringLength(255)]
        public string ManagingEditor { get; set; }
        [StringLength(255)]
        public string Copyright { get; set; }
        /// <summary>
        /// Unlike the other strings except Description, Image has no length limit.
        /// </summary>
        public string Image { get; set; }
    }
}
