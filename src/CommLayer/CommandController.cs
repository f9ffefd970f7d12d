/*
 * Reads and writes an emergency level, a dimming flag and an enabled flag for a network node.
 * Reads fetch one byte each from the bank from ConfigValues.cg(5) and hand it to a callback that
 * adds a row, while writes send a command entry instead, unless a subclass overrides them to write
 * the bank directly.
 */
using System;

internal class CommandController : EmergencyScript
{
	// Methods
	internal CommandController(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
	{
		// Only this one bank is reported, since every read and every subclass write targets it.
		return new System.Collections.Generic.List<ushort> { (ushort)ConfigValues.cg(5) };
	}

	protected override void ReadLevel(NetworkLayout.NetworkNode node)
	{
		// Reads a single byte at offset cg(4); the reply arrives later in OnLevelRead, not as a
		// return value.
		ReadMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(4), 1, OnLevelRead, node);
	}

	protected override void ReadEnabled(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(7), 1, OnEnabledRead, node);
	}

	protected override void ReadDimming(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(6), 1, OnDimmingRead, node);
	}

	protected override void ApplyLevel(int emergencyLevel, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[2];
		data[1] = (byte)ConfigValues.cg(4);
		// Byte 0 carries the level and byte 1 the bank offset; Convert.ToByte throws for a level
		// outside 0 to 255.
		data[0] = Convert.ToByte(emergencyLevel);
		WriteCommandEntry((ushort)ConfigValues.cg(8), (byte)ConfigValues.cg(9), data, node, true);
	}

	protected override void ApplyDimming(bool dimmingEnabled, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[1];
		// Enabled sends 2, disabled sends whatever cg(10) yields.
		data[0] = (byte)(dimmingEnabled ? 2 : ConfigValues.cg(10));
		WriteCommandEntry((ushort)ConfigValues.cg(8), (byte)ConfigValues.cg(9), data, node, true);
	}

	protected override void WriteEnabled(bool featureEnabled, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[1];
		// The written value is inverted: enabled sends 0 and disabled sends 1.
		data[0] = (byte)(featureEnabled ? 0 : 1);
		WriteCommandEntry((ushort)ConfigValues.cg(8), (byte)ConfigValues.cg(9), data, node, true);
	}

	private void OnLevelRead(CommLayerInterface.CommunicationMessage message)
	{
		byte intensity = message.Data[0];
		AddLevelRow(intensity);
	}

	private void OnDimmingRead(CommLayerInterface.CommunicationMessage message)
	{
		byte dimmingEnabled = message.Data[0];
		// Only a stored value of exactly 1 counts as enabled; any other byte, such as 2, gives
		// false.
		AddDimmingRow(dimmingEnabled == 1);
	}

	private void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
	{
		byte featureEnabled = message.Data[0];
		AddEnabledRow(featureEnabled == 1);
	}
}
