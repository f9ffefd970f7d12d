/*
 * Console driver for the emergency feature: it builds a handler around the device stub and then
 * reads commands from standard input until input ends. The read and write commands run the
 * handler's enabled and configuration steps. The enabled, level and dimming commands edit the view
 * model, and load copies values from a name=value file into it. After every line, even an unknown
 * one, it prints the model and its save validity.
 */
using CommLayer;
using FeatureEmergency;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Data;
using System.IO;
using Utility;

internal static class Program
{
    private static void Main(string[] args)
    {
        // args[0] picks the script (default command) and args[1] the feature version (default 1);
        // int.Parse throws on a non-number.
        EmergencyViewModel viewModel = new EmergencyViewModel(FeatureSet.Emergency.Id, "Emergency", args.Length > 1 ? int.Parse(args[1]) : 1);
        EmergencyDataHandler handler = CreateHandler(new DaliDeviceStub(), viewModel, args.Length > 0 ? args[0] : "command");
        handler.ErrorMessage += (error, caption) => Console.WriteLine("Error: " + error);
        Console.WriteLine("Memory banks used: " + string.Join(", ", handler.Script.UsedMemoryBanks()));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits at the first space only, so "load my file.txt" gives the command load and the
            // value "my file.txt".
            string[] words = line.Trim().Split(' ', 2);
            string value = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "read":
                    handler.ReadEnabled();
                    handler.ReadConfiguration();
                    break;
                case "write":
                    handler.WriteEnabled();
                    handler.WriteConfiguration();
                    break;
                case "enabled":
                    // Only the exact word on turns the flag on; any other value, or none, turns it
                    // off.
                    viewModel.FeatureEnabled = value == "on";
                    break;
                case "level":
                    viewModel.EmergencyLevel.Value = int.Parse(value);
                    break;
                case "dimming":
                    viewModel.DimmingEnabled.Value = value == "on";
                    break;
                case "load":
                    // A null result, as when the file lacks an item, leaves the view model
                    // unchanged.
                    FeatureViewModel loaded = handler.SetFeatureData(ReadFeatureFile(value), true, true);
                    if (loaded != null)
                    {
                        viewModel.Copy(loaded);
                    }
                    break;
            }
            Console.WriteLine($"enabled: {viewModel.FeatureEnabled}, level: {viewModel.EmergencyLevel.Value}, dimming: {viewModel.DimmingEnabled.Value}, valid for saving: {handler.IsDataValidForSaving()}");
        }
    }

    internal static EmergencyDataHandler CreateHandler(ICommunicationManager device, EmergencyViewModel viewModel, string scriptName)
    {
        NetworkNode node = new NetworkNode();
        // Any name other than bank or bankreset, including the default command, picks
        // CommandController.
        EmergencyScript script = scriptName == "bank" ? new BankControlWriter(device)
            : scriptName == "bankreset" ? new BankResetWriter(device)
            : new CommandController(device);
        // Script is set in the initializer, after the constructor, so its setter wires the
        // script's callback to this handler; reads and writes go to the same node.
        return new EmergencyDataHandler(viewModel) { Script = script, ReadNode = node, WriteNode = node };
    }

    internal static FeatureData ReadFeatureFile(string path)
    {
        FeatureData data = new FeatureData();
        // Each name=value line becomes an item keyed by name, holding a one-row DataTable with a
        // single column of that name: EmergencyLevel=200 gives an int 200, EmergencyEnabled=true a
        // bool. Lines without = are skipped, a later duplicate name replaces an earlier one, and a
        // value that is neither bool nor int makes int.Parse throw.
        foreach (string line in File.ReadAllLines(path))
        {
            string[] pair = line.Split('=', 2);
            if (pair.Length == 2)
            {
                bool isBool = bool.TryParse(pair[1], out bool flag);
                DataTable table = new DataTable(pair[0]);
                table.Columns.Add(pair[0], isBool ? typeof(bool) : typeof(int));
                table.Rows.Add(isBool ? flag : int.Parse(pair[1]));
                data.ItemData[pair[0]] = new FeatureItemData { FeatureData = table };
            }
        }
        return data;
    }
}
