/*
 * Three fiscal printer document choices, with values 0 to 2.
 */
namespace Ellenia.Shelter.Services.Model
{
    public enum FiscalPrinterDocType
    {
        ReceiptOnly = 0x0,
        ReceiptAndInvoice = 0x1,
        ReceiptAndInvoiceForPerson = 0x2
    }
}
