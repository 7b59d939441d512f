using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    /// <summary>
    /// Entidad para definición de Aplicaciones
    /// </summary>
    public class Application
    {
        private Guid _ApplicationId;
        private string _ApplicationName;
        private string _Description;

        /// <summary>
        /// Identificador en BD de la aplicación
        /// </summary>
        [Key]
        public Guid ApplicationId
        {
            // ApplicationId is the [Key], so it alone identifies an application; nothing here
            // requires names to be unique.
            get { return _ApplicationId; }
            set { _ApplicationId = value; }
        }
        /// <summary>
        /// Nombre de la Aplicación
        /// </summary>
        [StringLength(235)]
        public string ApplicationName
        {
            // The name is capped at 235 characters and the description at 255; validation rejects
            // longer values.
            get { return _ApplicationName; }
            set { _ApplicationName = value; }
        }
        /// <summary>
        /// Descripción de la Aplicación
        /// </summary>
        [StringLength(255)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }
}
