/*
 * Moves the emergency feature's values between the view model, the device and stored feature data.
 * SetFeatureData builds a validated copy of the current model from stored tables. The Read and
 * Write methods pass lambdas over the EmergencyScript to the base class's
 * ExecuteReadWriteFunction, keyed by the feature name. Values the script reports come back through
 * HandleFeatureDataReceived and are written to TempModel rather than Model. The dimming value is
 * read or written only when Model.HasDimmingOption holds.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureEmergency;
using CommLayer;
using Utility;
using System.Data;
using FeatureGenerics;

internal class EmergencyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Members
    
    /// <summary>
    /// Model and TempModel recast the base-class models, so the cast throws if the base holds a
    /// model of another type.
    /// </summary>
    private EmergencyViewModelData Model => (EmergencyViewModelData)base.Model;
    private EmergencyViewModelData TempModel => (EmergencyViewModelData)base.TempModel;

    #endregion

    public EmergencyDataHandler(EmergencyViewModel viewModel) : base(viewModel, FeatureSet.Emergency) { }

    /// <summary>
    /// Saving is allowed exactly when the current model reports itself valid; no other check is
    /// made here.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Returns a view model built on the object from Model.Clone() rather than writing to Model. If
    /// any of the four tables is missing, it shows an error message and returns null. All four keys
    /// are required even when both flags are false; in that case the clone is only validated and
    /// returned with no values loaded.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        FeatureItemData item = null;
        bool levelInArcPower = true;
       
        if (data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevel)
            && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyEnabled)
            && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyDimmingEnabled)
            && data.ItemData.ContainsKey(FeatureSet.Emergency.EmergencyLevelInArcPower))
        {
            // for GW1 the level is ARC power, for GW2 its in light level %
            EmergencyViewModelData viewModel = (EmergencyViewModelData)Model.Clone();

            if (allowLoadingEnabled)
            {
                item = data.ItemData[FeatureSet.Emergency.EmergencyEnabled];
                // Each value is read from the first row of its table and cast directly, so an
                // empty table or a value of another type throws instead of falling back to a
                // default.
                viewModel.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyEnabled];
            }

            // order is important: enabled must be read before dim enabled
            // in scenario when allowLoadingEnabled is false and allowLoadingConfiguration is true 
            // in dataHandler.ReadConfiguration() Model.HasDimmingOption will read Model.FeatureEnabled and return incorrect result
            // therefore viewModel.FeatureEnabled must be set before calling it - DALI-7447
            if (allowLoadingConfiguration)
            {
                item = data.ItemData[FeatureSet.Emergency.EmergencyLevelInArcPower];
                // levelInArcPower starts as true but is only used inside this block, after it has
                // been read from the stored data.
                levelInArcPower = (bool)item.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevelInArcPower];

                item = data.ItemData[FeatureSet.Emergency.EmergencyLevel];
                viewModel.EmergencyLevel.Value = (int)item.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyLevel];

                if (viewModel.HasDimmingOption)
                {
                    item = data.ItemData[FeatureSet.Emergency.EmergencyDimmingEnabled];
                    viewModel.DimmingEnabled.Value = (bool)item.FeatureData.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];
                }

                // level in appropriate format
                if (Model.LevelInArcPower != levelInArcPower)
                {
                    if (levelInArcPower)
                    {
                        viewModel.EmergencyLevel.Value = Dali.ArcPowerToLightLevel(viewModel.EmergencyLevel.Value);
                    }
                    else
                    {
                        viewModel.EmergencyLevel.Value = Dali.LightLevelToArcPower(viewModel.EmergencyLevel.Value);
                    }
                }
            }

            // Validation runs on the returned copy in every success path, so the caller can check
            // its IsValid before using it.
            viewModel.Validate();
            return viewModel;
        }
        else
        {
            // FeatureId fills the message's placeholder, and the caption is left null.
            string error = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string caption = null;
            InvokeErrorMessage(error, caption);
        }

        return null;
    }

    public override void ReadConfiguration()
    {
        EmergencyScript emergencyScript = (EmergencyScript)base.Script;
        base.ExecuteReadWriteFunction(() => emergencyScript.QueueLevelRead(base.ReadNode), FeatureSet.Emergency.EmergencyLevel);
        // When the model has no dimming option, only the level read is queued.
        if (Model.HasDimmingOption)
            base.ExecuteReadWriteFunction(() => emergencyScript.QueueDimmingRead(base.ReadNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
    }

    public override void ReadEnabled()
    {
        EmergencyScript emergencyScript = (EmergencyScript)base.Script;
        base.ExecuteReadWriteFunction(() => emergencyScript.QueueEnabledRead(base.ReadNode), FeatureSet.Emergency.EmergencyEnabled);
    }

    public override void WriteConfiguration()
    {
        EmergencyScript emergencyScript = (EmergencyScript)base.Script;
        // Writes send Model's current values, and the script rejects a level outside its allowed
        // range.
        base.ExecuteReadWriteFunction(() => emergencyScript.QueueLevelWrite(Model.EmergencyLevel.Value, base.WriteNode), FeatureSet.Emergency.EmergencyLevel);
        if (Model.HasDimmingOption)
            base.ExecuteReadWriteFunction(() => emergencyScript.QueueDimmingWrite(Model.DimmingEnabled.Value, base.WriteNode), FeatureSet.Emergency.EmergencyDimmingEnabled);
    }

    public override void WriteEnabled()
    {
        EmergencyScript emergencyScript = (EmergencyScript)base.Script;
        base.ExecuteReadWriteFunction(() => emergencyScript.QueueEnabledWrite(Model.FeatureEnabled, base.WriteNode), FeatureSet.Emergency.EmergencyEnabled);
    }

    /// <summary>
    /// Copies the first row of the table the script holds for featureName into TempModel, matching
    /// on the three emergency names. Any other name is ignored, and an empty table throws at
    /// Rows[0].
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = base.Script.GetData(featureName);

        if (featureName == FeatureSet.Emergency.EmergencyLevel)
        {
            TempModel.EmergencyLevel.Value = (int)data.Rows[0][FeatureSet.Emergency.EmergencyLevel];
        }
        else if (featureName == FeatureSet.Emergency.EmergencyEnabled)
        {
            TempModel.FeatureEnabled = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyEnabled];
        }
        else if (featureName == FeatureSet.Emergency.EmergencyDimmingEnabled)
        {
            TempModel.DimmingEnabled.Value = (bool)data.Rows[0][FeatureSet.Emergency.EmergencyDimmingEnabled];
        }
    }
}
