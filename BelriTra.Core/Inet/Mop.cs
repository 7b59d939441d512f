/*
 * Entity model for a titled item tied to a user id and a module id. It has a length-limited title
 * and description, an HTML body and a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Inet
{
    public class Mop
    {
        [System.ComponentModel.DataAnnotations.KeyAttribute()]
        public long MopId { get; set; }
        
        public System.Guid MoModuleId { get; set; }
        
        public System.Guid UserId { get; set; }
        
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(256)]
        public string Title { get; set; }
        
        [System.ComponentModel.DataAnnotations.StringLengthAttribute(500)]
        public string Description { get; set; }
        
        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in Body. MaxLength with no argument
        /// requests the largest size the store allows.
        /// </summary>
        [System.Web.Mvc.AllowHtmlAttribute()]
        [System.ComponentModel.DataAnnotations.MaxLengthAttribute()]
        public string Body { get; set; }
        
        public System.DateTime DateCreated { get; set; }
    }

}
