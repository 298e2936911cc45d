/*
 * Launches the built example host through dotnet on each Run and passes it a temporary data
 * folder. The folder stays the same across Runs of one instance, so a second Run is a new start
 * over the files the first one left. Commands go in on standard input, one per line. Standard
 * output and error are captured whole, and States splits the output into one key map per printed
 * state block. The exit hook deletes every data folder when the test process ends.
 */
using System.Diagnostics;

namespace ToeNail.Tests;

// Runs the built host (example/) as its own process on a data folder, feeding it a command script, and reads
// what it prints and writes.
public sealed class Host
{
    /// <summary>
    /// Made by replacing the tests/bin segment of this assembly's base directory with example/bin,
    /// so both projects need the same configuration and framework subfolders.
    /// </summary>
    static readonly string HostDll = Path.Combine(
        AppContext.BaseDirectory.Replace("/tests/bin/", "/example/bin/"), "ToeNailHost.dll");

    public string Data { get; }
    /// <summary>
    /// Output and Errors hold only the latest Run.
    /// </summary>
    public string Output { get; private set; } = "";
    public string Errors { get; private set; } = "";
    public string Culture { get; init; }   // the host's LC_ALL, where a test sets one

    static readonly List<string> folders = new();

    static Host()
    {
        AppDomain.CurrentDomain.ProcessExit += (_, _) =>
        {
            foreach (string folder in folders.Where(Directory.Exists)) Directory.Delete(folder, true);
        };
    }

    public Host()
    {
        Data = Path.Combine(Path.GetTempPath(), "toenail-" + Guid.NewGuid().ToString("N"));
        // Locked because xUnit can run test classes in parallel. The folder is not created here,
        // which is why the exit hook checks Directory.Exists.
        lock (folders) folders.Add(Data);
    }

    public Host Run(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", new[] { HostDll, Data })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        if (Culture != null) info.Environment["LC_ALL"] = Culture;
        using var process = Process.Start(info);
        // Both streams are drained before the script is written, so the host cannot block on a
        // full pipe while the test waits on the other one.
        var output = process.StandardOutput.ReadToEndAsync();
        var errors = process.StandardError.ReadToEndAsync();
        // Closing standard input after the final newline ends the script.
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(180_000))
        {
            process.Kill(true);
            throw new TimeoutException("the host did not end");
        }
        Output = output.Result;
        Errors = errors.Result;
        return this;
    }

    // The `state` blocks printed, each a key=value map; a nail's keys are "nail<i>.<key>".
    public List<Dictionary<string, string>> States
    {
        get
        {
            var states = new List<Dictionary<string, string>>();
            foreach (string line in Output.Split('\n').Select(l => l.TrimEnd('\r')))
            {
                // A menu= line opens a new block, and lines before the first one are skipped. A
                // later key in the same block overwrites an earlier one.
                if (line.StartsWith("menu=")) states.Add(new Dictionary<string, string>());
                if (states.Count == 0) continue;
                var state = states[^1];
                if (line.StartsWith("popup="))
                {
                    state["popup"] = line.Substring(6);
                    continue;
                }
                // A line such as "nail2 painted=4825 rgb=255,0,0" gives the keys nail2.painted and
                // nail2.rgb.
                string prefix = line.StartsWith("nail") && !line.StartsWith("nail=") ? line.Split(' ')[0] + "." : "";
                foreach (string word in line.Split(' ').Where(w => w.Contains('=')))
                    state[prefix + word.Substring(0, word.IndexOf('='))] = word.Substring(word.IndexOf('=') + 1);
            }
            return states;
        }
    }

    /// <summary>
    /// A negative index counts from the end: -1 is the last block and -2 the one before it.
    /// </summary>
    public Dictionary<string, string> State(int index = -1) => States[index < 0 ? States.Count + index : index];

    public int Int(string key, int index = -1) => int.Parse(State(index)[key]);

    public bool Printed(string text) => Output.Contains(text);

    public string PathOf(string relative) => Path.Combine(Data, relative);

    // Sets a PlayerPrefs entry in the data folder's file, as a test's own setting before a start.
    public void SetPref(string key, string type, string value)
    {
        string file = PathOf("PlayerPrefs.txt");
        // Earlier lines for the key are dropped, so setting a key twice leaves only the last
        // value.
        var lines = File.Exists(file) ? File.ReadAllLines(file).Where(l => !l.StartsWith(key + "\t")).ToList() : new List<string>();
        lines.Add(key + "\t" + type + "\t" + value);
        Directory.CreateDirectory(Data);
        File.WriteAllLines(file, lines);
    }
}
