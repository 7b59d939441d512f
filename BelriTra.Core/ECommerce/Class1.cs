/*
 * Declares an empty class in the ECommerce namespace that has no members.
 */
namespace BelriTra.Core.ECommerce
{
    public class Class1
    {
    }
}
