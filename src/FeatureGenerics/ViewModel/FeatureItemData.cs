/*
 * Holds one loaded item's value as a DataTable.
 */
using System.Data;

namespace FeatureGenerics.ViewModel
{
    public class FeatureItemData
    {
        public DataTable FeatureData { get; set; }
    }
}
