/*
 * Declares an empty class with no members in this namespace.
 */
namespace BelriTra.Web.Models.Inet
{
    public class Class1
    {

    }
}
