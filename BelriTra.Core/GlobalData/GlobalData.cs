using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.GlobalData
{
    /// <summary>
    /// Global storage of Countries and State Information
    /// </summary>
    public class State
    {
        /// <summary>
        /// will usualy be just a number
        /// </summary>
        [Key]
        [StringLength(8)]
        public string StateId { get; set; }


        /// <summary>
        /// two letter country code
        /// </summary>
        [Display(Name = "Country Code")]
        [StringLength(2)]
        public string CtryCode { get; set; }


        /// <summary>
        /// will usualy be just a number
        /// </summary>
        [Display(Name = "State Code")]
        [StringLength(4)]
        public string StateCode { get; set; }


        /// <summary>
        /// Name of the State or Province
        /// </summary>
        [Display(Name = "State or Province")]
        [StringLength(64)]
        public string StateName { get; set; }

        /// <summary>
        /// image of the flag
        /// </summary>
        [StringLength(256)]
        public string FlagUrl { get; set; }

        /// <summary>
        /// is state enabled by administration in the list
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// is the state disabled for selection by user
        /// </summary>
        public bool? Isdisabled { get; set; }

        /// <summary>
        /// Reference to country:
        /// each state only can be in 1 country
        /// </summary>
        public virtual Country Country { get; set; }
    }
}
