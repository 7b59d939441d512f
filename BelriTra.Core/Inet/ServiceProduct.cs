/*
 * Describes a service product: an id, a name and a description with length limits, the id of its
 * service category, and a collection of checklist entries. Each property only reads and writes its
 * own backing field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Inet
{
  /// <summary>
  /// Service Products
  /// </summary>
  public class ServiceProduct
  {
    private Guid _ServiceProductId;
    /// <summary>
    /// Service Id
    /// </summary>
    public Guid ServiceProductId
    {
      get { return _ServiceProductId; }
      set { _ServiceProductId = value; }
    }

    private string _name;
    [StringLength(128)]
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _desc;
    [StringLength(500)]
    public string Description
    {
      get { return _desc; }
      set { _desc = value; }
    }

    private Guid _ServiceCategoryId;
    public Guid ServiceCategoryId
    {
      get { return _ServiceCategoryId; }
      set { _ServiceCategoryId = value; }
    }

    private ICollection<ServiceChecklist> _Checklist;
    /// <summary>
    /// The property is virtual, so a subclass can override access to the collection. It stays null
    /// until it is set.
    /// </summary>
    public virtual ICollection<ServiceChecklist> Checklist
    {
      get { return _Checklist; }
      set { _Checklist = value; }
    }
  }
}
