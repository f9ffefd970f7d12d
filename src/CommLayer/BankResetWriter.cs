/// <summary>
/// Writes the same single bytes to the same bank offsets as BankControlWriter, each between an
/// unlock and a lock of the bank from ConfigValues.cg(5). The level is narrowed with a plain byte
/// cast, which does not throw but keeps only the low eight bits, so a level of 300 is stored as 44.
/// </summary>
internal class BankResetWriter : CommandController
{
	// Methods
	internal BankResetWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void ApplyLevel(int emergencyLevel, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(4), new byte[]{ (byte)emergencyLevel }, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}

	protected override void ApplyDimming(bool dimmingEnabled, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(6), new byte[]{ Utility.Conversion.ToByte(dimmingEnabled) }, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}

	protected override void WriteEnabled(bool featureEnabled, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConfigValues.cg(5), node);
		WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(7), new byte[]{ Utility.Conversion.ToByte(featureEnabled) }, node);
		LockMemoryBank((ushort)ConfigValues.cg(5), node);
	}
}
