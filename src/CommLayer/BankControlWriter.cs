/*
 * Stores the emergency level, dimming flag and enabled flag by writing one byte straight into the
 * memory bank from ConfigValues.cg(5) instead of sending a command entry, while reads are
 * inherited from CommandController. Each write unlocks the bank, writes at offset cg(4), cg(6) or
 * cg(7), then locks it again.
 */
using System;

internal class BankControlWriter : CommandController
{
	// Methods
	internal BankControlWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void ApplyLevel(int emergencyLevel, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[1];
		// Convert.ToByte throws OverflowException for levels outside 0 to 255, so no write or
		// unlock happens then.
		data[0] = Convert.ToByte(emergencyLevel);
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(4), data, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}

	protected override void ApplyDimming(bool dimmingEnabled, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[1];
		data[0] = (byte)(dimmingEnabled ? 1 : 0);
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(6), data, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}

	protected override void WriteEnabled(bool featureEnabled, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[1];
		data[0] = (byte)(featureEnabled ? 1 : 0);
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(7), data, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}
}
