/*
 * Holds the one shared EmergencyFeature instance, used for its Id.
 */
using FeatureEmergency;

namespace Utility
{
    public static class FeatureSet
    {
        public static readonly EmergencyFeature Emergency = new EmergencyFeature();
    }
}
