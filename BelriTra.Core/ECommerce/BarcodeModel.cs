/*
 * Holds one barcode's text, whether to show it, its thickness and its image URL.
 */
namespace BelriTra.Core.ECommerce
{
    public class BarcodeModel
    {
        public string BarcodeText { get; set; }

        public bool ShowBarcodeText { get; set; }

        public int BarcodeThickness { get; set; }

        public string BarcodeImageUrl { get; set; }
    }
}
