/*
 * Error message templates whose {0} and {1} placeholders the caller fills in, for example with the
 * feature's name.
 */
namespace FeatureGenerics
{
    public static class FeatureGenericStrings
    {
        public const string Script_FeatureValueNotWithinRange = "The value of {0} is not within its range: {1} was not written.";

        public const string DataHandler_Error_WhileLoadingFeatureValues = "Error while loading the feature values of {0}: an item is missing.";
    }
}
