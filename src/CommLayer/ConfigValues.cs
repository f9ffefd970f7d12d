using System;

internal static class ConfigValues
{
	// 4 level offset, 5 memory bank, 6 dimming offset, 7 enabled offset, 8 command entry, 9 command index, 10 dimming off code
	internal static int cg(int key)
	{
		// Unknown keys throw. Offsets 3, 4 and 5 are adjacent, with the level first.
		return key switch
		{
			4 => 3,
			5 => 2,
			6 => 4,
			7 => 5,
			8 => 1,
			9 => 0,
			10 => 3,
			_ => throw new ArgumentOutOfRangeException(nameof(key))
		};
	}
}
