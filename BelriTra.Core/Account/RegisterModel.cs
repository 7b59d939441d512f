/*
 * Plain models for a registration flow: personal details, a chosen theme, and key/value default
 * settings. Data-annotation attributes mark the required fields and length limits. The theme step
 * counts as complete as soon as a theme string is set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    public class RegisterPersonalModel
    {
        [Display(Name = "First Name"), StringLength(64),Required(ErrorMessage = "First Name is required")]
        public string FirstName { get; set; }
        [Required(ErrorMessage = "Last Name is required"), StringLength(64), Display(Name = "Last Name")]
        public string LastName { get; set; }
        [Display(Name = "Gender")]
        [StringLength(1)]
        public string Gender { get; set; }
        
        public string Slogan { get; set; }
        
        [Display(Name = "Short Bio")]
        public string ShortBio { get; set; }

        [Display(Name = "Country"), Required]
        public string Country { get; set; }

        /// <summary>
        /// This is a stored flag set by callers, unlike IsThemeComplete, which is computed from
        /// Theme.
        /// </summary>
        public bool IsPersonalComplete { get; set; }

    }


    public class RegisterThemeModel
    {
        public string Theme { get; set; }
        
        public bool IsThemeComplete {
            // Null and "" both count as incomplete, but a whitespace-only theme such as " " counts
            // as complete.
            get { return !String.IsNullOrEmpty(Theme); }
        }
    }
    public class DefaultSetting
    {
        [Key]
        public Guid DefaultSettingId { get; set; }
        [Required, StringLength(256)]
        public string Key { get; set; }
        public string Value { get; set; }
        [StringLength(256)]
        public string Type { get; set; }
        public string Usage { get; set; }
    }
}
