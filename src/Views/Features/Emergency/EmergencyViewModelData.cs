/*
 * Emergency view model holding a level and a dimming flag as notifying values. IsValid says
 * whether the level lies in the range for the feature version's unit. Validate runs on
 * construction and after each Copy. Once SubscribeEvents has hooked both values, it also runs on
 * every value change, which then raises ViewModelChanged with false. Clone returns a copy with no
 * subscriptions to work on.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureEmergency
{
    public class EmergencyViewModelData : FeatureViewModel
    {
        #region Constructor

        public EmergencyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Auto-property initializers run before the base constructor, so EmergencyLevel
            // already exists here; at level 0 a version 1 model starts invalid.
            Validate();
        }

        #endregion

        #region Values

        public ViewModelValue<int> EmergencyLevel { get; } = new ViewModelValue<int>();

        public ViewModelValue<bool> DimmingEnabled { get; } = new ViewModelValue<bool>();

        // GW1 (version 1) holds the level in arc power, GW2 in light level %
        public bool LevelInArcPower => FeatureVersion == 1;

        public bool HasDimmingOption => FeatureEnabled;

        public bool IsValid { get; private set; }

        public void Validate()
        {
            // Version 1 allows 1..254; otherwise ArcPowerToLightLevel gives 0..100, so a level of
            // 100 is valid and 101 is not.
            int min = LevelInArcPower ? Dali.EmergencyLevelAPMin : Dali.ArcPowerToLightLevel(Dali.EmergencyLevelAPMin);
            int max = LevelInArcPower ? Dali.EmergencyLevelAPMax : Dali.ArcPowerToLightLevel(Dali.EmergencyLevelAPMax);
            IsValid = EmergencyLevel.Value >= min && EmergencyLevel.Value <= max;
        }

        #endregion

        #region Copy

        public override FeatureViewModel Clone()
        {
            EmergencyViewModelData model = new EmergencyViewModelData(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            model.Copy(this);
            return model;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Throws InvalidCastException when model is not an EmergencyViewModelData.
            EmergencyViewModelData data = (EmergencyViewModelData)model;
            base.Copy(model);
            EmergencyLevel.Value = data.EmergencyLevel.Value;
            DimmingEnabled.Value = data.DimmingEnabled.Value;
            Validate();
        }

        #endregion

        #region Events

        protected void SubscribeEvents()
        {
            EmergencyLevel.ValueChanged += OnValueChanged;
            DimmingEnabled.ValueChanged += OnValueChanged;
        }

        protected void UnsubscribeEvents()
        {
            EmergencyLevel.ValueChanged -= OnValueChanged;
            DimmingEnabled.ValueChanged -= OnValueChanged;
        }

        private void OnValueChanged()
        {
            Validate();
            InvokeViewModelChanged(false);
        }

        #endregion
    }
}
