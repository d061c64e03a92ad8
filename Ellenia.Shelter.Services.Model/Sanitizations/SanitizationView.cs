/*
 * Serializable read model that repeats every Sanitization field and adds display text beside three
 * of them: Box beside IdBox, UserName beside IdUser and CleaningProductsDesc beside
 * CleaningProducts.
 */
using System;

namespace Ellenia.Shelter.Services.Model.Sanitizations
{
    [Serializable]
    public class SanitizationView
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public int IdBox { get; set; }
        public string Box { get; set; }
        public int IdUser { get; set; }
        public string UserName { get; set; }
        public DateTime Date { get; set; }
        public string CleaningProducts { get; set; }
        public string CleaningProductsDesc { get; set; }
        public string Remarks { get; set; }
    }
}
