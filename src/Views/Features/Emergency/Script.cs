/*
 * Queues read and write actions for the emergency level, the enabled flag and the dimming flag,
 * and leaves the device access to subclasses. The constructor registers one single-column
 * DataTable per feature name in FeatureData. Each Queue method clears its table before queueing,
 * and subclasses store results through the Add*Row helpers. Reads are queued with status Running
 * and writes with status Done.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;
using Utility.Types;

/// <summary>
/// Script for Simple requests for Emergency feature
/// </summary>
internal abstract class EmergencyScript : FeatureScript
{
    #region Abstract

    /// <summary>
    /// Subclasses implement these to talk to the node; read implementations can record their values
    /// with the matching Add*Row helper.
    /// </summary>
    protected abstract void ReadLevel(NetworkNode node);

    protected abstract void ReadEnabled(NetworkNode node);

    protected abstract void ReadDimming(NetworkNode node);

    protected abstract void ApplyLevel(int emergencyLevel, NetworkNode node);

    protected abstract void ApplyDimming(bool dimmingEnabled, NetworkNode node);

    protected abstract void WriteEnabled(bool featureEnabled, NetworkNode node);

    #endregion

    #region Constructor

    protected EmergencyScript(ICommunicationManager commManager) : base(commManager, null)
    {
        // The table name, the column name and the dictionary key are all the same feature name,
        // which is the key the Queue and Add methods look up.
        DataTable table = new DataTable(FeatureSet.Emergency.EmergencyLevel);
        table.Columns.Add(FeatureSet.Emergency.EmergencyLevel, typeof(int));
        FeatureData.Add(FeatureSet.Emergency.EmergencyLevel, table);

        table = new DataTable(FeatureSet.Emergency.EmergencyEnabled);
        table.Columns.Add(FeatureSet.Emergency.EmergencyEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.Emergency.EmergencyEnabled, table);

        table = new DataTable(FeatureSet.Emergency.EmergencyDimmingEnabled);
        table.Columns.Add(FeatureSet.Emergency.EmergencyDimmingEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.Emergency.EmergencyDimmingEnabled, table);
    }

    #endregion

    #region Read Simple

    internal void QueueLevelRead(NetworkNode node)
    {
        // Clearing first means the table holds only rows added after this request, so a reader of
        // row 0 does not see an earlier value.
        FeatureData[FeatureSet.Emergency.EmergencyLevel].Clear();
        QueueAction(() => ReadLevel(node), FeatureSet.Emergency.EmergencyLevel, ReadWriteStatus.Running, node);

    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.Emergency.EmergencyEnabled].Clear();
        QueueAction(() => ReadEnabled(node), FeatureSet.Emergency.EmergencyEnabled, ReadWriteStatus.Running, node);
    }

    internal void QueueDimmingRead(NetworkNode node)
    {
        FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Clear();
        QueueAction(() => ReadDimming(node), FeatureSet.Emergency.EmergencyDimmingEnabled, ReadWriteStatus.Running, node);
    }

    #endregion

    #region Write Simple

    internal void QueueLevelWrite(int emergencyLevel, NetworkNode node)
    {
        // The bounds are inclusive: Dali.EmergencyLevelAPMax itself passes, while a value one
        // above it throws before the table is cleared or anything is queued.
        if (emergencyLevel < Dali.EmergencyLevelAPMin || emergencyLevel > Dali.EmergencyLevelAPMax)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(emergencyLevel), nameof(emergencyLevel)));
        }

        FeatureData[FeatureSet.Emergency.EmergencyLevel].Clear();
        QueueAction(() => ApplyLevel(emergencyLevel, node), FeatureSet.Emergency.EmergencyLevel, ReadWriteStatus.Done, node);
    }

    internal void QueueEnabledWrite(bool featureEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Emergency.EmergencyEnabled].Clear();
        QueueAction(() => WriteEnabled(featureEnabled, node), FeatureSet.Emergency.EmergencyEnabled, ReadWriteStatus.Done, node);
    }

    internal void QueueDimmingWrite(bool dimmingEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Clear();
        QueueAction(() => ApplyDimming(dimmingEnabled, node), FeatureSet.Emergency.EmergencyDimmingEnabled, ReadWriteStatus.Done, node);
    }

    #endregion

    #region Data Received

    /// <summary>
    /// Rows.Add with one value fills the table's single column, so the value's type must match the
    /// column type set in the constructor: int here and bool for the other two.
    /// </summary>
    protected void AddLevelRow(int emergencyLevel)
    {
        FeatureData[FeatureSet.Emergency.EmergencyLevel].Rows.Add(emergencyLevel);
    }

    protected void AddEnabledRow(bool emergencyEnabled)
    {
        FeatureData[FeatureSet.Emergency.EmergencyEnabled].Rows.Add(emergencyEnabled);
    }

    protected void AddDimmingRow(bool emergencyDimmingEnabled)
    {
        FeatureData[FeatureSet.Emergency.EmergencyDimmingEnabled].Rows.Add(emergencyDimmingEnabled);
    }

    #endregion
}
