using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BelriTra.Core.Screen
{
    /// <summary>
    /// Entidad para definición de LayOut
    /// </summary>
    public class ScreenData
    {
        /// <summary>
        /// Llave a los dotos del usuario
        /// </summary>
        [Key]
        public Guid UserId { get; set; }

        /// <summary>
        /// Descripción de la pantalla
        /// </summary>
        [StringLength(128)]
        public string ScreenName { get; set; }

        /// <summary>
        /// Código del País
        /// </summary>
        [StringLength(2)]
        public string CountryCode { get; set; }

        /// <summary>
        /// LayOut a utilizar
        /// </summary>
        [StringLength(30)]
        public string LayOut { get; set; }

        /// <summary>
        /// Estilo CSS a utilizar
        /// </summary>
        [AllowHtml]
        public string Css { get; set; }

        /// <summary>
        /// Json del Menú para esta pantalla
        /// </summary>
        [StringLength(2000)]
        public string Menu { get; set; }

        /// <summary>
        /// Json del Submenú para esta pantalla
        /// </summary>
        [StringLength(2000)]
        public string SubMenu { get; set; }

        /// <summary>
        /// Nombre a mostrar como título de la aplicación
        /// </summary>
        [StringLength(64)]
        public string SiteName { get; set; }

        /// <summary>
        /// Html para el Header de la página
        /// </summary>
        [StringLength(4000)]
        public string Header { get; set; }

        /// <summary>
        /// Json para el Footer de la página
        /// </summary>
        [StringLength(2000)]
        public string Footer { get; set; }

        /// <summary>
        /// URL del Logo
        /// </summary>
        [StringLength(256)]
        public string LogoUrl { get; set; }

        /// <summary>
        /// Indica si el elemento esta activo
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Indica si el elemento es prioridad
        /// </summary>
        public bool IsPriority { get; set; }
    }
}
