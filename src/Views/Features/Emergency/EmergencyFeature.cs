/*
 * Names the emergency feature and its items; each item name is its property name, which is the key
 * used in feature files.
 */
namespace FeatureEmergency
{
    public sealed class EmergencyFeature
    {
        public string Id => "Emergency";

        public string EmergencyLevel => nameof(EmergencyLevel);

        public string EmergencyEnabled => nameof(EmergencyEnabled);

        public string EmergencyDimmingEnabled => nameof(EmergencyDimmingEnabled);

        public string EmergencyLevelInArcPower => nameof(EmergencyLevelInArcPower);
    }
}
