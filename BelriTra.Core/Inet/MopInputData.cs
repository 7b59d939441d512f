/*
 * Stores one titled piece of data that is tied to a user id and a module id through plain Guid
 * columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations.Schema;

namespace BelriTra.Core.Inet
{
    public class MopInputData
    {
        #region Properties
        [Key]
        public Guid MopInputDataId { get; set; }
        public Guid UserId { get; set; }
        public Guid MopModuleId { get; set; }

        [StringLength(256)]
        public String Title { get; set; }

        /// <summary>
        /// AllowHtml lets MVC binding accept markup here, and a MaxLength with no size maps to the
        /// largest column size.
        /// </summary>
        [AllowHtml]
        [MaxLength]
        public String Data { get; set; }

        public DateTime DateCreated { get; set; }

        #endregion Properties
    }
}
