/*
 * Serializable Scheme variant that fixes its type code and description at construction and turns
 * off duplication.
 */
using System;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Shelter.Services.Model.Config
{
    [Serializable]
    public class SaleScheme : Scheme
    {
        public SaleScheme()
        {
            Type = 7;
            TypeDesc = "Sprzedaż";
        }

        public override bool CanDuplicate
        {
            get { return false; }
        }

        public override int DefaultSortBy
        {
            // Equals the type code 7 times 1000.
            get { return 7000; }
        }
    }
}
