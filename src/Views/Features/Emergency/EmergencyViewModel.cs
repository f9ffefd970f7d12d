/*
 * Emergency view model that subscribes its events on construction. When copying another model, it
 * detaches them during the base copy, reattaches them and then raises a single change
 * notification.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureEmergency
{
    public sealed class EmergencyViewModel : EmergencyViewModelData
    {
        public EmergencyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();

            base.Copy(model);

            this.SubscribeEvents();

            base.InvokeViewModelChanged(true);
        }
    }
}
