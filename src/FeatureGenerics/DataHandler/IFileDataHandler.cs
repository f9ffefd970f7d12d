/*
 * Loads feature values from file data into a view model and checks them before saving.
 */
using FeatureGenerics.ViewModel;

namespace FeatureGenerics.DataHandler
{
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }
}
