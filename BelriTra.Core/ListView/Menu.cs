/*
 * Menu node. Nodes form a tree through SubMenu children, and ParentId holds the parent's Id. The
 * constructor starts SubMenu as an empty list, so IsLeaf works on a new node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;



namespace BelriTra.Core.ListView
{
    public class Menu
    {
        public Menu() {
            SubMenu = new List<Menu>();
        }
        [Key()]public Guid Id { get; set; }

        public Guid ParentId { get; set; }
        
        [StringLength(255)] public string Name { get; set; }

        [StringLength(255)] public string Description { get; set; }
        
        [StringLength(255)] public string Group { get; set; }
        
        [StringLength(255)] public string Url { get; set; }

        public IList<Menu> SubMenu { get; set; }

        public bool IsLeaf
        {
            // If SubMenu is set to null, this throws.
            get { return SubMenu.Count == 0; }
        }
    }
}
