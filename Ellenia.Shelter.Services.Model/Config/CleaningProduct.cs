/*
 * Serializable IDictionaryItem holding an integer id, an integer sequence and a text description.
 */
using System;

namespace Ellenia.Shelter.Services.Model.Config
{
    [Serializable]
    public class CleaningProduct : IDictionaryItem
    {
        public int Id { get; set; }
        public int Sequence { get; set; }
        public string Description { get; set; }
    }
}
