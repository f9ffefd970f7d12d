/*
 * Base for device scripts that read and write a feature's values through an ICommunicationManager.
 * The device methods forward straight to the manager. ReadMemoryBank hands the reply to its
 * callback before it returns, so a read finishes synchronously. QueueAction runs its action at
 * once and, when the status is Running, tells the owner through DataReceived which feature's data
 * is ready. Results are kept per feature name as DataTables in FeatureData and are fetched with
 * GetData.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility.Types;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        #region Members

        private readonly ICommunicationManager commManager;

        /// <summary>
        /// FeatureDataHandlerBase.Script overwrites this with the handler's own callback, replacing
        /// the one passed to the constructor.
        /// </summary>
        public Action<string> DataReceived { get; set; }

        protected Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        #endregion

        protected FeatureScript(ICommunicationManager commManager, Action<string> dataReceived)
        {
            this.commManager = commManager;
            DataReceived = dataReceived;
        }

        public abstract List<ushort> UsedMemoryBanks();

        public DataTable GetData(string featureName)
        {
            // Throws KeyNotFoundException when no table was stored under featureName.
            return FeatureData[featureName];
        }

        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            action();
            if (status == ReadWriteStatus.Running)
            {
                DataReceived?.Invoke(featureName);
            }
        }

        #region Device

        protected void ReadMemoryBank(ushort bank, byte offset, byte length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(commManager.ReadMemoryBank(bank, offset, length, node));
        }

        protected void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node)
        {
            commManager.WriteMemoryBank(bank, offset, data, node);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            commManager.UnlockMemoryBank(bank, node);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            commManager.LockMemoryBank(bank, node);
        }

        protected void WriteCommandEntry(ushort entry, byte index, byte[] data, NetworkNode node, bool sendTwice)
        {
            commManager.WriteCommandEntry(entry, index, data, node, sendTwice);
        }

        #endregion
    }
}
