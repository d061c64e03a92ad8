namespace Ellenia.Shelter.Services.Model
{
    /// <summary>
    /// Zero is the default, so an unset value means sales and payments.
    /// </summary>
    public enum FiscalPrinterOperationType
    {
        /// <summary>
        /// Оплаты и продажи
        /// </summary>
        SalesAndPayments =0x0,

        /// <summary>
        /// Только продажи
        /// </summary>
        OnlySales = 0x1
    }
}
