/*
 * Serializable sanitization record that ties a company, a box and a user by integer ids to a date,
 * and keeps cleaning products and remarks as plain strings.
 */
using System;

namespace Ellenia.Shelter.Services.Model.Sanitizations
{
    [Serializable]
    public class Sanitization
    {
        public int Id { get; set; }
        public int IdCompany { get; set; }
        public int IdBox { get; set; }
        public int IdUser { get; set; }
        public DateTime Date { get; set; }
        public string CleaningProducts { get; set; }
        public string Remarks { get; set; }
    }
}
