/*
 * Holds one user's named screen layout: header and footer markup, a page meta title, details and
 * keywords, a last-update time and CSS. The properties are plain wrappers over their fields, and
 * the attributes only steer MVC validation and binding.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BelriTra.Core.Screen
{
  /// <summary>
  /// Layout - per-user screen layout stored as a file
  /// </summary>
  public class ScreenLayoutFileModel
  {

    public ScreenLayoutFileModel()
    {
    }

    private string _userName;
    [StringLength(50)]
    public string UserName
    {
      get { return _userName; }
      set { _userName = value; }
    }

    private string _layoutName;
    [StringLength(50)]
    public string LayoutName
    {
      get { return _layoutName; }
      set { _layoutName = value;}
    }

    private string _header;
    /// <summary>
    /// AllowHtml lets MVC model binding accept markup in this value instead of request validation
    /// rejecting it.
    /// </summary>
    [AllowHtml]
    public string Header
    {
      get { return _header; }
      set { _header = value; }
    }

    private string _footer;
    [AllowHtml]
    public string Footer
    {
      get { return _footer; }
      set { _footer = value; }
    }

    private string _metaTitle;
    [StringLength(256)]
    public string MetaTitle
    {
      get { return _metaTitle; }
      set { _metaTitle = value; }
    }

    private string _metaDetails;
    [StringLength(256)]
    public string MetaDetails
    {
      get { return _metaDetails; }
      set { _metaDetails = value; }
    }

    private string _metaKeywords;
    [StringLength(256)]
    public string MetaKeywords
    {
      get { return _metaKeywords; }
      set { _metaKeywords = value; }
    }

    /// <summary>
    /// The constructor does not set this, so it stays DateTime.MinValue until it is assigned.
    /// </summary>
    private DateTime _lastUpdate;
    public DateTime LastUpdate
    {
      get { return _lastUpdate; }
      set { _lastUpdate = value; }
    }

    private string _css;
    /// <summary>
    /// MaxLength with no size means the largest allowed length, so the CSS is not capped like the
    /// other strings.
    /// </summary>
    [MaxLength]
    [AllowHtml]
    public string Css
    {
      get { return _css; }
      set { _css = value; }
    }
  }
}
