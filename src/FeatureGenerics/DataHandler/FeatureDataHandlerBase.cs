/*
 * Base for per-feature handlers that move values between a view model and a device script. Setting
 * Script points the script's DataReceived callback at this handler. On each callback, Model is
 * cloned into TempModel, the subclass override runs, and the clone is copied back into Model in
 * one Copy call. Subclasses can wrap read and write work in ExecuteReadWriteFunction, which turns
 * an ArgumentException into an ErrorMessage event.
 */
using FeatureEmergency;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

namespace FeatureGenerics.DataHandler
{
    public abstract class FeatureDataHandlerBase
    {
        #region Members

        private FeatureScript script;

        public event Action<string, string> ErrorMessage;

        protected FeatureViewModel Model { get; }

        protected FeatureViewModel TempModel { get; private set; }

        public string FeatureId { get; }

        public NetworkNode ReadNode { get; set; }

        public NetworkNode WriteNode { get; set; }

        public FeatureScript Script
        {
            get => script;
            set
            {
                script = value;
                // This replaces whatever callback the script was constructed with, and assigning
                // null throws because the script is dereferenced.
                script.DataReceived = OnDataReceived;
            }
        }

        #endregion

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, EmergencyFeature feature)
        {
            Model = viewModel;
            FeatureId = feature.Id;
        }

        #region Read Write

        public abstract void ReadConfiguration();

        public abstract void ReadEnabled();

        public abstract void WriteConfiguration();

        public abstract void WriteEnabled();

        public abstract void HandleFeatureDataReceived(string featureName);

        /// <summary>
        /// Only ArgumentException and its derived types are caught, with featureName as the caption
        /// of the error event; other exceptions reach the caller.
        /// </summary>
        protected void ExecuteReadWriteFunction(Action action, string featureName)
        {
            try
            {
                action();
            }
            catch (ArgumentException exception)
            {
                InvokeErrorMessage(exception.Message, featureName);
            }
        }

        private void OnDataReceived(string featureName)
        {
            TempModel = Model.Clone();
            HandleFeatureDataReceived(featureName);
            // Any value set straight on Model during the override is overwritten here by
            // TempModel's value.
            Model.Copy(TempModel);
        }

        #endregion

        protected void InvokeErrorMessage(string error, string caption)
        {
            ErrorMessage?.Invoke(error, caption);
        }
    }
}
