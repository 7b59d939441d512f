/*
 * Entity Framework entity for a country, keyed by its two-character code. It carries display
 * labels for scaffolded views, currency details, a flag image URL, two nullable flags and the
 * country's states.
 */
namespace BelriTra.Core.GlobalData
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class Country
    {
        /// <summary>
        /// The string code is the primary key, so the database does not generate it and it must be
        /// set before saving.
        /// </summary>
        [Key]
        [Display(Name = "Country Code")]
        [StringLength(2)]        
        public string CtryCode { get; set; }

        [Display(Name = "Country")]
        [StringLength(80)]
        public string Ctry { get; set; }

        [StringLength(3)]
        [Display(Name = "Currency Code")]
        public string CurrCode { get; set; }

        [Display(Name = "Currency Number")]
        public int? CurrNum { get; set; }

        [Display(Name = "Currency Name")]
        public string CurrName { get; set; }

        [StringLength(2)]
        public string SortKey { get; set; }
        
        [StringLength(256)]
        public string FlagUrl { get; set; }
        /// <summary>
        /// IsEnabled and Isdisabled are separate nullable values, so either one may be null
        /// regardless of the other.
        /// </summary>
        public Nullable<bool> IsEnabled { get; set; }
        public Nullable<bool> Isdisabled { get; set; }
        public virtual ICollection<State> States { get; set; }

    }
}
