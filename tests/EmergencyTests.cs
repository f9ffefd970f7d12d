/*
 * xUnit tests that drive the handler against the device stub, whose bank 2 holds the level at
 * offset 3, dimming at 4 and enabled at 5. They cover a read filling the model, and
 * write-then-read round trips for each of the three scripts. They also cover range errors, dimming
 * being skipped while disabled, and loading name=value files with unit conversion. Save validity
 * and the ends of the DALI curve are checked too. xUnit builds a new instance per test, so each
 * test gets a fresh device and error list.
 */
using FeatureEmergency;
using System.Collections.Generic;
using System.IO;
using Utility;
using Xunit;

public class EmergencyTests
{
    private readonly DaliDeviceStub device = new DaliDeviceStub();
    private readonly List<string> errors = new List<string>();

    private static EmergencyViewModel NewModel(int featureVersion = 1)
    {
        return new EmergencyViewModel(FeatureSet.Emergency.Id, "Emergency", featureVersion);
    }

    private EmergencyDataHandler Start(EmergencyViewModel viewModel, string scriptName = "command")
    {
        EmergencyDataHandler handler = Program.CreateHandler(device, viewModel, scriptName);
        handler.ErrorMessage += (error, caption) => errors.Add(error);
        return handler;
    }

    private void SetDevice(byte level, byte dimming, byte enabled)
    {
        // The stub drops writes to a locked bank, so unlocking first is needed; the three bytes
        // land at offsets 3, 4 and 5.
        device.UnlockMemoryBank((ushort)ConfigValues.cg(5), null);
        device.WriteMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(4), new byte[] { level, dimming, enabled }, null);
    }

    private byte DeviceByte(int offsetKey)
    {
        return device.ReadMemoryBank((ushort)ConfigValues.cg(5), (byte)ConfigValues.cg(offsetKey), 1, null).Data[0];
    }

    private static EmergencyViewModelData Load(EmergencyDataHandler handler, string file, bool allowLoadingEnabled = true)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, file);
        // Parses through Program.ReadFeatureFile; a null result passes the cast, so a failed load
        // returns null.
        return (EmergencyViewModelData)handler.SetFeatureData(Program.ReadFeatureFile(path), allowLoadingEnabled, true);
    }

    [Fact]
    public void ReadFillsTheViewModelAndNotifiesTheView()
    {
        SetDevice(120, 1, 1);
        EmergencyViewModel model = NewModel();
        List<bool> changes = new List<bool>();
        model.ViewModelChanged += changes.Add;
        EmergencyDataHandler handler = Start(model);

        handler.ReadEnabled();
        handler.ReadConfiguration();

        Assert.True(model.FeatureEnabled);
        Assert.Equal(120, model.EmergencyLevel.Value);
        Assert.True(model.DimmingEnabled.Value);
        // Three notifications, each with true, are expected from the two reads.
        Assert.Equal(new[] { true, true, true }, changes);
    }

    [Theory]
    [InlineData("command")]
    [InlineData("bank")]
    [InlineData("bankreset")]
    public void WriteReachesTheDeviceThroughEachScript(string scriptName)
    {
        EmergencyViewModel written = NewModel();
        written.FeatureEnabled = true;
        written.EmergencyLevel.Value = 200;
        written.DimmingEnabled.Value = true;
        EmergencyDataHandler writer = Start(written, scriptName);
        writer.WriteEnabled();
        writer.WriteConfiguration();

        EmergencyViewModel read = NewModel();
        EmergencyDataHandler reader = Start(read, scriptName);
        reader.ReadEnabled();
        reader.ReadConfiguration();

        Assert.Empty(errors);
        Assert.True(read.FeatureEnabled);
        Assert.Equal(200, read.EmergencyLevel.Value);
        Assert.True(read.DimmingEnabled.Value);
    }

    [Fact]
    public void LevelOutOfRangeIsReportedAndNotWritten()
    {
        SetDevice(120, 0, 1);
        EmergencyViewModel model = NewModel();
        model.FeatureEnabled = true;
        model.EmergencyLevel.Value = 300;

        // 300 exceeds the version 1 maximum of 254, so one error is reported and the level byte
        // keeps 120.
        Start(model).WriteConfiguration();

        Assert.Single(errors);
        Assert.Equal(120, DeviceByte(4));
    }

    [Fact]
    public void DimmingIsNeitherReadNorWrittenWhileTheFeatureIsDisabled()
    {
        EmergencyViewModel model = NewModel();
        model.EmergencyLevel.Value = 100;
        model.DimmingEnabled.Value = true;
        EmergencyDataHandler handler = Start(model);
        // The model is disabled by default, so the level is written but the dimming byte stays 0
        // in the fresh bank.
        handler.WriteConfiguration();
        Assert.Equal(100, DeviceByte(4));
        Assert.Equal(0, DeviceByte(6));

        SetDevice(120, 1, 0);
        model.DimmingEnabled.Value = false;
        handler.ReadEnabled();
        // The device says dimming is on but the feature is off, so DimmingEnabled keeps false.
        handler.ReadConfiguration();
        Assert.Equal(120, model.EmergencyLevel.Value);
        Assert.False(model.DimmingEnabled.Value);
    }

    [Theory]
    [InlineData(1, 50, false, 229)]
    [InlineData(2, 254, true, 100)]
    [InlineData(2, 50, false, 50)]
    public void LoadTurnsTheLevelIntoTheModelsUnit(int featureVersion, int level, bool levelInArcPower, int expected)
    {
        EmergencyViewModelData loaded = Load(Start(NewModel(featureVersion)),
            $"EmergencyLevel={level}\nEmergencyEnabled=true\nEmergencyDimmingEnabled=true\nEmergencyLevelInArcPower={levelInArcPower}\n");

        // Version 1 wants arc power, so 50 % becomes round((log10 50 + 1) * 253 / 3 + 1) =
        // round(228.6) = 229; version 2 wants percent, so arc power 254 becomes 100, while 50 %
        // stays 50.
        Assert.Equal(expected, loaded.EmergencyLevel.Value);
        Assert.True(loaded.IsValid);
    }

    [Fact]
    public void LoadTakesEnabledOnlyWhenAllowedAndDimmingOnlyWhenEnabled()
    {
        EmergencyDataHandler handler = Start(NewModel());
        string file = "EmergencyLevel=200\nEmergencyEnabled=true\nEmergencyDimmingEnabled=true\nEmergencyLevelInArcPower=true\n";

        // Without permission to load enabled, the model keeps its default false, and dimming is
        // then not taken either.
        EmergencyViewModelData kept = Load(handler, file, false);
        EmergencyViewModelData taken = Load(handler, file);

        Assert.False(kept.FeatureEnabled);
        Assert.False(kept.DimmingEnabled.Value);
        Assert.True(taken.FeatureEnabled);
        Assert.True(taken.DimmingEnabled.Value);
    }

    [Fact]
    public void LoadOfAFileLackingAnItemIsReported()
    {
        // The file lacks the dimming and arc power items.
        Assert.Null(Load(Start(NewModel()), "EmergencyLevel=200\nEmergencyEnabled=true\n"));
        Assert.Equal(new[] { "Error while loading the feature values of Emergency: an item is missing." }, errors);
    }

    [Theory]
    [InlineData(1, 254, true)]
    [InlineData(1, 255, false)]
    [InlineData(2, 100, true)]
    [InlineData(2, 101, false)]
    public void ValidForSavingWhenTheLevelIsInRange(int featureVersion, int level, bool valid)
    {
        EmergencyViewModel model = NewModel(featureVersion);
        EmergencyDataHandler handler = Start(model);

        // Version 1 accepts 1..254, version 2 accepts 0..100.
        model.EmergencyLevel.Value = level;

        Assert.Equal(valid, handler.IsDataValidForSaving());
    }

    [Fact]
    public void UsedMemoryBanksNamesTheFeaturesBank()
    {
        // Only bank 2, the one cg(5) names.
        Assert.Equal(new List<ushort> { (ushort)ConfigValues.cg(5) }, Start(NewModel(), "bank").Script.UsedMemoryBanks());
    }

    [Fact]
    public void DaliCurveAtItsEnds()
    {
        // Arc power 1 gives 10^-1 = 0.1 %, which rounds to 0; 1 % maps back to arc power 85, not
        // 1.
        Assert.Equal(0, Dali.ArcPowerToLightLevel(0));
        Assert.Equal(0, Dali.ArcPowerToLightLevel(1));
        Assert.Equal(100, Dali.ArcPowerToLightLevel(254));
        Assert.Equal(0, Dali.LightLevelToArcPower(0));
        Assert.Equal(85, Dali.LightLevelToArcPower(1));
        Assert.Equal(254, Dali.LightLevelToArcPower(100));
    }
}
