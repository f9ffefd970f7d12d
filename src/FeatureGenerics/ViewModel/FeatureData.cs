/*
 * Maps item names to the values loaded for one feature from a file.
 */
using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
    public class FeatureData
    {
        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }
}
