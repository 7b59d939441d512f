/*
 * Names three bar code weights numbered from one, so a default of zero matches none.
 */
namespace BelriTra.Core.ECommerce
{
    public enum BarCodeWeight
    {
        Small = 1,
        Medium = 2,
        Large = 3
    }
}
