/*
 * Serializable Scheme variant with type code 8, no duplication, and a settable DocType that starts
 * at zero.
 */
using System;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Shelter.Services.Model.Config
{
    [Serializable]
    public class StoreScheme : Scheme
    {
        public StoreScheme()
        {
            Type = 8;
            TypeDesc = "Magazyn";
        }

        public int DocType { get; set; }

        public override bool CanDuplicate
        {
            get { return false; }
        }

        public override int DefaultSortBy
        {
            // Equals the type code 8 times 1000.
            get { return 8000; }
        }
    }
}
