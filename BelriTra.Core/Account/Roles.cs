using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    /// <summary>
    /// Entidad para definición de Roles
    /// </summary>
    public class Roles
    {
        private Guid _ApplicationId;
        private Guid _RoleId;
        private string _RoleName;
        private string _Description;
        private ICollection<Users> _Users;

        /// <summary>
        /// Llave a aplicación
        /// </summary>
        public Guid ApplicationId
        {
            // ApplicationId carries no [Key], so a role is identified by RoleId alone, not by the
            // pair.
            get { return _ApplicationId; }
            set { _ApplicationId = value; }
        }
        /// <summary>
        /// Identificador del Rol
        /// </summary>
        [Key]
        public Guid RoleId
        {
            get { return _RoleId; }
            set { _RoleId = value; }
        }
        /// <summary>
        /// Nombre del Rol
        /// </summary>
        [StringLength(256)]
        public string RoleName
        {
            // RoleName and Description both allow at most 256 characters.
            get { return _RoleName; }
            set { _RoleName = value; }
        }
        /// <summary>
        /// Descripción del Rol
        /// </summary>
        [StringLength(256)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        /// <summary>
        /// Coleccion de Usuarios asignados a este rol
        /// </summary>
        public virtual ICollection<Users> Users
        {
            // Users stays null until assigned, because no collection is created here, so check for
            // null before adding.
            get { return _Users; }
            set { _Users = value; }
        }
    }
}
