using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BelriTra.Core.Resources
{
  /// <summary>
  /// Strongly-typed resource class for validation texts
  /// </summary>
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [DebuggerNonUserCode]
  internal class Validation
  {
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Validation()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("BelriTra.Core.Resources.Validation", typeof(Validation).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    internal static string Comment
    {
      get { return ResourceManager.GetString("Comment", resourceCulture); }
    }

    internal static string Email
    {
      get { return ResourceManager.GetString("Email", resourceCulture); }
    }

    internal static string Name
    {
      get { return ResourceManager.GetString("Name", resourceCulture); }
    }
  }
}
