/*
 * Base view model for a feature: identity values fixed at construction, an enabled flag, and a
 * ViewModelChanged event that subclasses raise. Clone and Copy let a working copy be edited and
 * then written back.
 */
using System;

namespace FeatureGenerics.ViewModel
{
    public abstract class FeatureViewModel
    {
        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        public event Action<bool> ViewModelChanged;

        public string FeatureId { get; }

        public string ReadableName { get; }

        public int FeatureVersion { get; }

        public int? FeatureIdExtension { get; }

        public bool FeatureEnabled { get; set; }

        public abstract FeatureViewModel Clone();

        public virtual void Copy(FeatureViewModel model)
        {
            // FeatureEnabled is a plain property, so copying it raises no ViewModelChanged.
            FeatureEnabled = model.FeatureEnabled;
        }

        protected void InvokeViewModelChanged(bool wholeModel)
        {
            ViewModelChanged?.Invoke(wholeModel);
        }
    }
}
