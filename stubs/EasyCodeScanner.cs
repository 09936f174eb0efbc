// Stand-in for the EasyCodeScanner plug-in (camera code scanner): the decoded text is one line read from standard input.
using System;

public static class EasyCodeScanner
{
    public static event Action<string> OnScannerMessage;
    public static event Action<string> OnScannerEvent;
    public static event Action<string> OnDecoderMessage;

    public static void Initialize()
    {
    }

    public static void launchScanner(bool showUI, string message, int symbols, bool forceLandscape)
    {
        string line = Console.In.ReadLine();
        if (line != null && OnScannerMessage != null)
            OnScannerMessage(line);
    }
}
